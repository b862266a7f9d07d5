using UnityEngine;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_ItemCosmeticStack : XUiC_ItemCosmeticStack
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
                    Color darkred = new Color32(140, 131, 100, 255);
                    background2.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", darkred);
                }
                else
                {
                    background2.Color = new Color32(0, 0, 0, 0);
                }
            }
        }
    
        public override void OnHovered(bool _isOver)
        {
            base.OnHovered(_isOver);
            if (background2 != null && !Selected)
            {
                if (_isOver)
                {
                    Color darkgrey = new Color32(128, 128, 128, 255);
                    background2.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", darkgrey);
                }
                else
                {
                    background2.Color = new Color32(0, 0, 0, 0);
                }
            }
        }
    }
}
