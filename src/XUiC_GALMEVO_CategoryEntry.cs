/*
 * Restyles a category tab with a background sprite whose color, and optionally whose sprite name,
 * follow hover and selection states. The values come from XUi attributes, with built-in defaults.
 * The tab's rect is hidden when the tab has no display name. Init finds the sibling sprite and
 * rect in the parent. OnHovered switches between the hover, selected and normal looks, and
 * baseSelected applies the selected or normal look directly.
 */
using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_CategoryEntry : XUiC_CategoryEntry
    {
        #region Override XUiC_CategoryEntry

        public override void Init()
        {
            base.Init();

            // The sprite is looked up in the parent, not in this controller; if it is missing,
            // spriteBackground stays null and every styling path below does nothing.
            XUiController hoverSpriteChild = base.Parent.GetChildById("hoverSpriteOne");

            if (hoverSpriteChild != null)
            {            
                // hasSprite decides whether sprite names are swapped as well as colors; when
                // false, only the color changes.
                this.hasSprite = YE_Attributes.ShowBoolAttributes(this, "hover_with_sprite");
                this.spriteBackground = (hoverSpriteChild.ViewComponent as XUiV_Sprite);
                this.spriteBackground.Color = YE_Attributes.ShowColorAttributes(this, "background_sprite_color", this.backgroundColor);

                if (this.hasSprite)
                {
                    this.spriteBackground.SpriteName = YE_Attributes.ShowStringAttributes(this, "background_sprite_name", "menu_empty");
                }
            }

            //Hide category
            XUiController categoryRectChild = base.Parent.GetChildById("categoryRect");
            if (categoryRectChild != null)
            {
                this.categoryRect = (categoryRectChild.ViewComponent as XUiV_Rect);
            }
        }

        public override void Update(float _dt)
        {
            if (this.IsDirty && this.categoryRect != null)
            {
                // An empty or null display name hides the rect, so unused category slots show
                // nothing. Bindings are refreshed and the dirty flag cleared here, before
                // base.Update runs.
                this.categoryRect.IsVisible = this.CategoryDisplayName != null && this.CategoryDisplayName.Length > 0;
                this.RefreshBindings(false);
                this.IsDirty = false;
            }
            base.Update(_dt);
        }
        public override void OnHovered(bool _isOver)
        {
            if (this.spriteBackground != null)
            {
                // Hover wins over selection; when the pointer leaves, the look returns to the
                // selected style if this entry is selected, else to the normal background.
                if (_isOver)
                {
                    // The last argument of each color lookup is the value passed as default: mid
                    // gray for hover, a tan tone for selected, and backgroundColor for the normal
                    // look.
                    spriteBackground.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", new Color32(0x80, 0x80, 0x80, 0xff)); //80 80 80 255

                    if (this.hasSprite)
                    {
                        this.spriteBackground.SpriteName = YE_Attributes.ShowStringAttributes(this, "hover_sprite_name", "menu_empty");
                    }
                }
                else if (this.Selected)
                {
                    spriteBackground.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", new Color32(0x8c, 0x83, 0x64, 0xff)); //8C 83 64 FF

                    if (this.hasSprite)
                    {
                        this.spriteBackground.SpriteName = YE_Attributes.ShowStringAttributes(this, "selected_sprite_name", "ui_game_select_row");
                    }
                }
                else
                {
                    spriteBackground.Color = YE_Attributes.ShowColorAttributes(this, "background_sprite_color", this.backgroundColor);
                    if (this.hasSprite)
                    {
                        this.spriteBackground.SpriteName = YE_Attributes.ShowStringAttributes(this, "background_sprite_name", "menu_empty");
                    }
                }
            }
            base.OnHovered(_isOver);
        }
        /// <summary>
        /// Sets the selected or normal look without going through hover, so a caller can restyle
        /// the entry when its selection changes; it does not call into the base class.
        /// </summary>
        public void baseSelected(bool _isSelected)
        {
            if (this.spriteBackground != null)
            {
                if (_isSelected)
                {
                    spriteBackground.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", new Color32(0x8c, 0x83, 0x64, 0xff)); //8C 83 64 FF
                    if (this.hasSprite)
                    {
                        this.spriteBackground.SpriteName = YE_Attributes.ShowStringAttributes(this, "selected_sprite_name", "ui_game_select_row");
                    }
                }
                else
                {
                    spriteBackground.Color = YE_Attributes.ShowColorAttributes(this, "background_sprite_color", this.backgroundColor);
                    if (this.hasSprite)
                    {
                        this.spriteBackground.SpriteName = YE_Attributes.ShowStringAttributes(this, "background_sprite_name", "menu_empty");
                    }
                }
            }
        }

        #endregion

        private XUiV_Sprite spriteBackground;

        private XUiV_Rect categoryRect;

        /// <summary>
        /// Color passed as the default to the background_sprite_color lookups.
        /// </summary>
        private Color32 backgroundColor = Color.blue;

        private bool hasSprite = false;
    }
}
