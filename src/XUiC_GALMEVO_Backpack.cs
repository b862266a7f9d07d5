/*
 * Adds a player-chosen count of locked backpack slots. A combo box in the backpack window's
 * standard controls sets how many leading slots are locked, and the count is kept in a player
 * cvar. Init finds the window, its controls and the combo box, then subscribes to value changes.
 * The first Update after the game is running reads the saved count back and pushes it into the
 * combo box. Each change flags the slots, stores the cvar and asks the window to refresh its
 * locked-slot state.
 */
using System.Collections.Generic;using System.Linq;
using UnityEngine;
using InControl;

namespace IxvaVan
{
    class XUiC_GALMEVO_Backpack : XUiC_Backpack
    {
        #region Override XUiC_Backpack
        public override void Init()
        {
            base.Init();
            // Without a parent backpack window none of the lock controls are looked up, so cbx
            // stays null and no handler is attached.
            this.backpackWindow = base.GetParentByType<XUiC_BackpackWindow>();
            if (this.backpackWindow == null)
            {
                return;
            }
            this.containerSControls = this.backpackWindow.GetChildByType<XUiC_ContainerStandardControls>();
            this.cbx = this.containerSControls.GetChildByType<XUiC_ComboBoxInt>();
            if (this.cbx != null)
            {
                this.cbx.OnValueChanged += this.LockedSlotsEventAction;
            }
        }

        public override void Update(float _dt)
        {
            base.Update(_dt);
            // Runs once: after entityPlayerLocal is set this block is skipped, so the saved count
            // is restored only on the first frame the game is running.
            if (this.entityPlayerLocal == null && XUi.IsGameRunning())
            {
                this.entityPlayerLocal = base.xui.playerUI.entityPlayer;
                this.OpenLockedSlots();
                if (this.containerSControls != null && this.cbx != null)
                {
                    this.cbx.Value = this.saveLockedSlots;
                }
            }
        }

        #endregion

        #region Base locked
        private void LockedSlotsEventAction(XUiController sender, long oldValue, long newValue)
        {
            // Locks a prefix of the grid: with newValue 3, slots 0, 1 and 2 get UserLockedSlot
            // true and every later slot gets false. Controllers of other types are left alone.
            for (int i = 0; i < this.itemControllers.Length; i++)
            {
                XUiC_GALMEVO_ItemStack itemStack = this.itemControllers[i] as XUiC_GALMEVO_ItemStack;
                if (itemStack != null)
                {
                    itemStack.UserLockedSlot = i < newValue;
                }
            }
            // Writing the cvar lets OpenLockedSlots read the same count back later.
            this.entityPlayerLocal.SetCVar("$varXCoreLockedSlots", newValue);
            this.saveLockedSlots = (int)newValue;
            this.backpackWindow.UpdateLockedSlots(this.containerSControls);
        }

        private void OpenLockedSlots()
        {
            if (this.entityPlayerLocal == null)
            {
                return;
            }
            this.saveLockedSlots = (int)this.entityPlayerLocal.GetCVar("$varXCoreLockedSlots");
        }
        #endregion

        private int saveLockedSlots;

        private XUiC_BackpackWindow backpackWindow;

        private XUiC_ContainerStandardControls containerSControls;

        private XUiC_ComboBoxInt cbx;

        private EntityPlayerLocal entityPlayerLocal;

    }
}
