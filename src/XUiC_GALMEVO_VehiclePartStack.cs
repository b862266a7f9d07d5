using UnityEngine;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_VehiclePartStack : XUiC_VehiclePartStack
    {
        private XUiV_Sprite background2;

        public override void Init()
        {
            base.Init();
            XUiController childById = GetChildById("hoverSpriteOne");
            if (childById != null)
            {
                background2 = (childById.ViewComponent as XUiV_Sprite);
            }
        }

        public override void SelectedChanged(bool isSelected)
        {
            if (background2 != null)
            {
                if (isSelected)
                {
                    Color color = new Color32((byte)140, (byte)131, (byte)100, byte.MaxValue);
                    background2.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", color);
                }
                else
                {
                    background2.Color = new Color32((byte)0, (byte)0, (byte)0, (byte)0);
                }
            }
        }
        public override void OnHovered(bool _isOver)
        {
            base.OnHovered(_isOver);
            if (background2 != null && !base.Selected)
            {
                if (_isOver)
                {
                    Color color = new Color32((byte)128, (byte)128, (byte)128, byte.MaxValue);
                    background2.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", color);
                }
                else
                {
                    background2.Color = new Color32((byte)0, (byte)0, (byte)0, (byte)0);
                }
            }
        }
    }
}
