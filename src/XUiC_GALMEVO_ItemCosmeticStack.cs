/*
 * Extends the cosmetic item stack controller to tint an optional child sprite named
 * "hoverSpriteOne". The sprite uses a selected colour while the stack is selected, a hover colour
 * while the pointer is over an unselected stack, and full transparency otherwise. Both colours can
 * be overridden by XUi attributes and fall back to built-in values.
 */
using UnityEngine;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_ItemCosmeticStack : XUiC_ItemCosmeticStack
    {
        private XUiV_Sprite hoverSprite;

        public override void Init()
        {
            base.Init();
            XUiController childById = GetChildById("hoverSpriteOne");
            if (childById != null)
            {
                // The as cast leaves hoverSprite null if the child is not a sprite view. Every
                // later colour update is then skipped.
                hoverSprite = (childById.ViewComponent as XUiV_Sprite);
            }
        }

        public override void SelectedChanged(bool isSelected)
        {
            if (hoverSprite != null)
            {
                if (isSelected)
                {
                    Color selectedColor = new Color32(140, 131, 100, 255);
                    hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", selectedColor);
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
            // Hover is ignored while the stack is selected, so moving the pointer in or out never
            // replaces the selection tint set in SelectedChanged.
            if (hoverSprite != null && !Selected)
            {
                if (_isOver)
                {
                    Color darkgrey = new Color32(128, 128, 128, 255);
                    hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", darkgrey);
                }
                else
                {
                    hoverSprite.Color = new Color32(0, 0, 0, 0);
                }
            }
        }
    }
}
