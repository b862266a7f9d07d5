/*
 * Tints a slot's lock sprite from the slot's lock flag, which the backpack controller sets for
 * locked slots. A locked slot takes the locked_sprite_color attribute color, opaque red by
 * default. Any other slot is made fully transparent.
 */
using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_ItemStack : XUiC_ItemStack
    {
        #region Override

        private XUiV_Sprite lockSprite;

        public override void Init()
        {
            base.Init();

            XUiController childById = base.GetChildById("lockSpriteOne");
            if (childById != null)
            {
                this.lockSprite = (childById.ViewComponent as XUiV_Sprite);
            }
        }

        public override void Update(float _dt)
        {
            // The tint is set before base.Update on every frame, so it follows the lock flag
            // without any separate refresh call.
            this.LockColor();
            base.Update(_dt);
        }

        protected virtual void LockColor()
        {
            if (this.lockSprite != null)
            {
                if (this.userLockedSlot)
                {
                    this.lockSprite.Color = YE_Attributes.ShowColorAttributes(this, "locked_sprite_color", new Color32(0xFF, 0x00, 0x00, 0xFF));
                }
                else
                {
                    this.lockSprite.Color = new Color32(0x00, 0x00, 0x00, 0x00);
                }
            }
        }

        #endregion
    }
}
