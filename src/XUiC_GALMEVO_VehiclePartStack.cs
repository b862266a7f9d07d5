/*
 * Tints a hoverSpriteOne child to show selection and hover on a vehicle part slot, with colours
 * that attributes can override. Selection takes priority, because hover changes are ignored while
 * the slot is selected.
 */
using UnityEngine;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_VehiclePartStack : XUiC_VehiclePartStack
    {
        private XUiV_Sprite hoverSprite;

        public override void Init()
        {
            base.Init();
            XUiController childById = GetChildById("hoverSpriteOne");
            if (childById != null)
            {
                hoverSprite = (childById.ViewComponent as XUiV_Sprite);
            }
        }

        public override void SelectedChanged(bool isSelected)
        {
            if (hoverSprite != null)
            {
                if (isSelected)
                {
                    // Default selection tint is 140,131,100, fully opaque, replaced by
                    // selected_sprite_color when set. Deselecting clears the sprite to
                    // transparent.
                    Color color = new Color32(140, 131, 100, byte.MaxValue);
                    hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", color);
                }
                else
                {
                    hoverSprite.Color = new Color32(0, 0, 0, 0);
                }
            }
        }
        public override void OnHovered(bool _isOver)
        {
            base.OnHovered(_isOver);
            // Leaving hover while selected keeps the selection tint, because this branch is
            // skipped.
            if (hoverSprite != null && !base.Selected)
            {
                if (_isOver)
                {
                    // Default hover tint is mid grey, replaced by hover_sprite_color when set.
                    Color color = new Color32(128, 128, 128, byte.MaxValue);
                    hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", color);
                }
                else
                {
                    hoverSprite.Color = new Color32(0, 0, 0, 0);
                }
            }
        }
    }
}
