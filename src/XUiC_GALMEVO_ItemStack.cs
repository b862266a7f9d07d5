using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_ItemStack : XUiC_ItemStack
    {
        #region Override

        private XUiV_Sprite background2;

        public override void Init()
        {
            base.Init();

            XUiController childById2 = base.GetChildById("lockSpriteOne");
            if (childById2 != null)
            {
                this.background2 = (childById2.ViewComponent as XUiV_Sprite);
            }
        }

        public override void Update(float _dt)
        {
            this.LockColor();
            base.Update(_dt);
        }

        protected virtual void LockColor()
        {
            if (this.background2 != null)
            {
                if (this.userLockedSlot)
                {
                    this.background2.Color = YE_Attributes.ShowColorAttributes(this, "locked_sprite_color", new Color32(0xFF, 0x00, 0x00, 0xFF));
                }
                else
                {
                    this.background2.Color = new Color32(0x00, 0x00, 0x00, 0x00);
                }
            }
        }

        #endregion
    }
}
