/*
 * Drives a HUD window that shows the focused toolbelt item's icon, name and ammo counts, plus
 * player level, XP to next level, currency, world time and a blood moon flag. Update finds the
 * local player once the game runs and hides the view while the HUD is fully disabled, or partially
 * hidden outside a menu. It rebuilds only when the focused slot moves, an inventory event sets
 * IsDirty, or a held editing tool reports a stat change. A rebuild runs SetupActiveItemEntry,
 * which refills itemClass, attackAction and activeAmmoItemValue and moves the collected-item list,
 * then updateActiveItemAmmo, which totals matching ammo; GetBindingValue reads those fields.
 */
using Platform;
using UnityEngine;

// Custom Windows

namespace IxvaVan
{
    // Active Item Window
    internal class XUiC_ActiveItem : XUiController
    {
        // LocalPlayer
        public EntityPlayer LocalPlayer { get; internal set; }

        // Active Item
        private int currentSlotIndex = -1;

        // Active Item Ammo
        private int currentAmmoCount;
        /// <summary>
        /// Ammo item of the current ranged weapon's selected magazine type, reset to a clone of
        /// ItemValue.None on every rebuild; updateActiveItemAmmo counts it only when its type is
        /// non-zero.
        /// </summary>
        private ItemValue activeAmmoItemValue;
        /// <summary>
        /// Magazine name picked from the weapon's MagazineItemNames by the item's
        /// SelectedAmmoTypeIndex; rebuilds do not clear it, so it keeps the last ranged weapon's
        /// ammo name.
        /// </summary>
        private string lastAmmoName = "";
        /// <summary>
        /// Set only for an editing tool or a ranged gun with a positive magazine size, and null for
        /// every other item.
        /// </summary>
        private ItemActionAttack attackAction;
        /// <summary>
        /// Class of the item in the focused slot, swapped for the ammo's class when a ranged weapon
        /// has magazine names; the icon and name bindings only test it for null and read the held
        /// item's class themselves.
        /// </summary>
        private ItemClass itemClass;

        // Formatters
        private readonly CachedStringFormatterInt statcurrentFormatterInt = new CachedStringFormatterInt();
        private readonly CachedStringFormatterInt currentPaintAmmoFormatter = new CachedStringFormatterInt();
        private readonly CachedStringFormatter<int> playerLevelFormatter =
                           new CachedStringFormatter<int>(_i => _i.ToString());
        private readonly CachedStringFormatter<int> playerXpToNextLevelFormatter =
                           new CachedStringFormatter<int>(_i => _i.ToString());
        private readonly CachedStringFormatterInt currencyFormatter = new CachedStringFormatterInt();
        /// <summary>
        /// The pattern joins three values as first/second:third, padding the last two to two
        /// digits.
        /// </summary>
        private readonly CachedStringFormatter<ulong> mapdaytimeFormatter =
            new CachedStringFormatter<ulong>(_worldTime => ValueDisplayFormatters.WorldTime(_worldTime, "{0}/{1:00}:{2:00}"));

        public override void Init()
        {
            // IsDirty starts true so the first Update that gets past the visibility checks
            // rebuilds even when nothing has changed.
            base.Init();

            // Event triggers to update the UI
            this.IsDirty = true;

            // Update the client's information.
            this.activeAmmoItemValue = ItemValue.None.Clone();
        }

        public override void Update(float _dt)
        {
            // LocalPlayer is filled in here rather than in Init, and the lookup is retried every
            // frame while it is still null and the game is running.
            base.Update(_dt);

            // If no local player was defined attempt to define it.
            if (this.LocalPlayer == null && XUi.IsGameRunning())
                this.LocalPlayer = base.xui.playerUI.entityPlayer;

            // Both hide checks return before the change test, so nothing is rebuilt while hidden
            // and a pending IsDirty is kept until a frame gets past them.
            var windowManager = xui.playerUI.windowManager;
            if (windowManager.IsFullHUDDisabled())
            {
                this.viewComponent.IsVisible = false;
                return;
            }

            // A partially hidden HUD hides this window only when the drag-and-drop state is not in
            // a menu.
            if (!base.xui.dragAndDrop.InMenu && windowManager.IsHUDPartialHidden())
            {
                this.viewComponent.IsVisible = false;
                return;
            }

            // Check for changes to the hotbar index.
            if (currentSlotIndex != base.xui.PlayerInventory.Toolbelt.GetFocusedItemIdx())
            {
                // Set the current focused index and mark the hotbar as dirty and needing an update.
                currentSlotIndex = base.xui.PlayerInventory.Toolbelt.GetFocusedItemIdx();
                // currentSlotIndex starts at -1, so the first frame that reads a focused index
                // also lands here and forces a rebuild.
                this.IsDirty = true;
            }

            // A rebuild needs either the held editing tool's stat change or a dirty flag from
            // Init, OnOpen, a slot change or an inventory event.
            if (!this.HasChanged() && !this.IsDirty) return;

            // Update the entry data
            this.SetupActiveItemEntry();
            // SetupActiveItemEntry must run first because it resets and fills activeAmmoItemValue,
            // which updateActiveItemAmmo reads to decide whether to count; the IsDirty set inside
            // updateActiveItemAmmo is cleared again below.
            this.updateActiveItemAmmo();

            // Rerender the window bindings.
            this.RefreshBindings(true);

            // Flag the window component as up to date.
            this.IsDirty = false;
        }

        // Determines if any update has been requested.
        public bool HasChanged()
        {
            // Only an editing tool as the held item's first action can report a change; any other
            // item, or no player yet, yields false.
            var changed = false;
            if (LocalPlayer == null)
                return changed;

            var action = LocalPlayer.inventory.holdingItemItemValue.ItemClass.Actions[0];
            if (action != null && action.IsEditingTool())
                changed = action.IsStatChanged();

            return changed;
        }

        // Gets the UI binding values
        public override bool GetBindingValue(ref string value, string bindingName)
        {
            // Returns true for every name it handles, even when the value stays empty, and false
            // for any other name.
            switch (bindingName)
            {
                case "ammocountfill":
                    value = "";
                    if (LocalPlayer != null)
                    {
                        // A texture-block tool shows the ammo total counted from inventory and
                        // bag; any other item shows the held item value's Meta.
                        if (attackAction is ItemActionTextureBlock)
                        {
                            value = this.currentPaintAmmoFormatter.Format(this.currentAmmoCount);
                        }
                        else
                        {
                            value = this.statcurrentFormatterInt.Format(LocalPlayer.inventory.holdingItemItemValue.Meta);
                        }
                    }
                    return true;

                case "ammocountmax":
                    // Shows currentAmmoCount, the total from updateActiveItemAmmo, or 0 after a
                    // rebuild for an item without counted ammo.
                    value = LocalPlayer == null ? "" : this.statcurrentFormatterInt.Format(this.currentAmmoCount);
                    return true;

                case "activeitemicon":
                    value = this.itemClass != null
                            ? LocalPlayer.inventory.holdingItemItemValue.ItemClass.GetIconName()
                            : "";
                    return true;

                case "activeitemname":
                    value = this.itemClass != null
                            ? LocalPlayer.inventory.holdingItemItemValue.ItemClass.GetLocalizedItemName()
                            : "";
                    return true;

                case "playerlevel":
                    // With no player the value is left as passed in, unlike the neighbouring cases
                    // that set an empty string.
                    if (LocalPlayer != null)
                        value = this.playerLevelFormatter.Format(XUiM_Player.GetLevel(LocalPlayer));
                    return true;

                case "playerxpnext":
                    // Adds the progression's ExpDeficit to the XP still needed, e.g. 300 needed
                    // plus a deficit of 50 shows "350".
                    value = LocalPlayer == null
                            ? ""
                            : this.playerXpToNextLevelFormatter.Format(XUiM_Player.GetXPToNextLevel(LocalPlayer)
                                                                       + LocalPlayer.Progression.ExpDeficit);
                    return true;

                case "currencyamount":
                    // Defaults to "0" rather than empty when the game or player inventory is not
                    // available.
                    value = "0";
                    if (XUi.IsGameRunning() && base.xui != null && base.xui.PlayerInventory != null)
                    {
                        value = this.currencyFormatter.Format(base.xui.PlayerInventory.CurrencyAmount);
                    }
                    return true;

                case "daytime":
                    value = "";
                    if (XUi.IsGameRunning() && base.xui.playerUI.entityPlayer != null)
                    {
                        value = this.mapdaytimeFormatter.Format(GameManager.Instance.World.worldTime);
                    }
                    return true;
                case "hasbloodmoonday":

                    // Check if world time indicates a blood moon.

                    value = "false";
                    if (XUi.IsGameRunning())
                    {
                        var worldTime = GameManager.Instance.World.worldTime;

                        int bloodmoonwarning = GameStats.GetInt(EnumGameStats.BloodMoonWarning);

                        var (day, hour, min) = GameUtils.WorldTimeToElements(worldTime);

                        // True when a warning hour is set (not -1), today equals BloodMoonDay and
                        // the hour has reached the warning hour; e.g. warning 8 with blood moon
                        // day 7 gives "true" at day 7, 10:00 and "false" at day 7, 6:00 or on day
                        // 6.
                        if (bloodmoonwarning != -1 && GameStats.GetInt(EnumGameStats.BloodMoonDay) == day && bloodmoonwarning <= hour)
                            value = "true";
                    }
                    return true;

                default:
                    return false;
            }
        }

        // Window Events: Window Open/Close
        public override void OnOpen()
        {
            base.OnOpen();

            // Inventory change events only mark the window dirty; OnClose removes the same two
            // handlers so a closed window keeps no subscription.
            base.xui.PlayerInventory.OnBackpackItemsChanged += PlayerInventory_OnBackpackItemsChanged;
            base.xui.PlayerInventory.OnToolbeltItemsChanged += PlayerInventory_OnToolbeltItemsChanged;
            this.IsDirty = true;
            this.RefreshBindings(true);
        }

        public override void OnClose()
        {
            base.OnClose();
            base.xui.PlayerInventory.OnBackpackItemsChanged -= PlayerInventory_OnBackpackItemsChanged;
            base.xui.PlayerInventory.OnToolbeltItemsChanged -= PlayerInventory_OnToolbeltItemsChanged;
        }

        /// <summary>
        /// Both handlers just set IsDirty, leaving the rebuild to the next Update.
        /// </summary>
        private void PlayerInventory_OnToolbeltItemsChanged()
        {
            this.IsDirty = true;
        }

        private void PlayerInventory_OnBackpackItemsChanged()
        {
            this.IsDirty = true;
        }

        // ------------------------------------------------------
        // Custom methods go below this section
        // ------------------------------------------------------

        // Hotbar, Item Slot and Item Methods
        // ------------------------------------------------------

        private void SetupActiveItemEntry()
        {
            // Setup the entry item class and the ammo kit type.
            // We need to know the type of weapon in order to figure out what type of ammo to look for.
            this.itemClass = null;
            // All three fields are reset before any early return, so with no player or an empty
            // slot nothing from the previously focused item remains.
            this.attackAction = null;
            this.activeAmmoItemValue = ItemValue.None.Clone();
            EntityPlayer localPlayer = this.LocalPlayer;

            // If no local player exists simply dont run this method.
            if (!localPlayer)
                return;
            Inventory inventory = localPlayer.inventory;
            // The item comes from the toolbelt slot at currentSlotIndex.
            ItemValue itemValue = inventory.GetItem(this.currentSlotIndex).itemValue;
            this.itemClass = itemValue.ItemClass;

            // Update the active item and ammo for ranged weapons and tools.
            if (this.itemClass != null)
            {
                // Melee Weapon&Paint Gun 
                var weapon = this.itemClass.Actions[0] as ItemActionAttack;
                // Editing tools set the collected-item list's Y offset to 46 and no ammo item, so
                // updateActiveItemAmmo leaves currentAmmoCount as it was for them.
                if (weapon != null && weapon.IsEditingTool())
                {
                    this.attackAction = weapon;
                    base.xui.CollectedItemList.SetYOffset(46);
                }
                // Is Ranged Weapon
                else if (weapon != null && !(weapon is ItemActionMelee) && itemClass.IsGun() && weapon != null && (int)EffectManager.GetValue(PassiveEffects.MagazineSize, inventory.holdingItemItemValue, 0.0f, localPlayer) > 0)
                {
                    // Ranged branch: a non-melee gun whose magazine size from EffectManager is
                    // above zero.
                    this.attackAction = weapon;
                    if (weapon.MagazineItemNames != null && weapon.MagazineItemNames.Length != 0)
                    {
                        // SelectedAmmoTypeIndex picks which magazine name is counted, e.g. index 1
                        // selects the second name; itemClass then becomes the ammo's class.
                        this.lastAmmoName = weapon.MagazineItemNames[itemValue.SelectedAmmoTypeIndex];
                        this.activeAmmoItemValue = ItemClass.GetItem(this.lastAmmoName);
                        this.itemClass = ItemClass.GetItemClass(this.lastAmmoName);
                    }
                    base.xui.CollectedItemList.SetYOffset(46);
                }
                else
                {
                    // Items without counted ammo zero the count; the list offset is 100 while the
                    // player is attached to a vehicle and 0 otherwise, the same as the empty-slot
                    // branch below.
                    this.currentAmmoCount = 0;
                    if (localPlayer.AttachedToEntity is EntityVehicle)
                        base.xui.CollectedItemList.SetYOffset(100);
                    else
                        base.xui.CollectedItemList.SetYOffset(0);
                }

            }
            // Trigger that no active ammo should be viewed by the interface.
            else
            {
                this.currentAmmoCount = 0;
                if (localPlayer.AttachedToEntity is EntityVehicle)
                    base.xui.CollectedItemList.SetYOffset(100);
                else
                    base.xui.CollectedItemList.SetYOffset(0);
            }
        }

        /// <summary>
        /// Totals the ammo item across the player's inventory and bag, e.g. 30 and 120 make 150;
        /// with no ammo type the previous count is kept.
        /// </summary>
        private void updateActiveItemAmmo()
        {
            // Check if an ammo type was defined, otherwise it doesnt use it.
            if (this.activeAmmoItemValue.type != 0)
            {
                this.currentAmmoCount = this.LocalPlayer.inventory.GetItemCount(this.activeAmmoItemValue);
                this.currentAmmoCount += this.LocalPlayer.bag.GetItemCount(this.activeAmmoItemValue);
                this.IsDirty = true;
            }
        }
    }
}
