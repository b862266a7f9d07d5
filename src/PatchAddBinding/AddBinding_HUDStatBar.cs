using HarmonyLib;

namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// Prefix on the stat bar's binding lookup. Each handled name sets the value and returns false,
    /// which skips the original method; the default case returns true so the original still
    /// resolves every other name.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_HUDStatBar), "GetBindingValue")]
    class AddBinding_HUDStatBar
    {
        [HarmonyPrefix]
        public static bool GetBindingValue(XUiC_HUDStatBar __instance, ref bool __result, ref string value, ref string bindingName, ref int ___currentAmmoCount, ref CachedStringFormatter<int> ___statcurrentFormatterInt, ref ItemClass ___itemClass)
        {
            string str = "";
            switch (bindingName)
            {
                case "daytime":
                    str = "";
                    // Returns an empty string when no game is running or the HUD has no player
                    // yet, so the world time is never read without a world.
                    if (XUi.IsGameRunning() && __instance.xui.playerUI.entityPlayer != null)
                        str = mapdaytimeFormatter.Format(GameManager.Instance.World.worldTime);
                    value = str;
                    __result = true;
                    return false;

                case "playerLevel":
                    str = "";
                    if (__instance.LocalPlayer != null)
                        str = playerLevelFormatter.Format(XUiM_Player.GetLevel(__instance.LocalPlayer));
                    value = str;
                    __result = true;
                    return false;

                case "daytimetitle":
                    value = Localization.Get("xuiDayTime", false);
                    __result = true;
                    return false;

                case "playerxpnext":
                    str = "";
                    if (__instance.LocalPlayer != null)
                        str = playerLevelFormatter.Format(XUiM_Player.GetXPToNextLevel(__instance.LocalPlayer));
                    value = str;
                    __result = true;
                    return false;

                case "activeitemicon":
                    str = "";
                    if (___itemClass != null)
                    {
                        ___itemClass = __instance.LocalPlayer.inventory.holdingItemItemValue.ItemClass;
                        str = ___itemClass.GetIconName();
                    }
                    value = str;
                    __result = true;
                    return false;

                case "currencyamount":
                    // Starts at "0" rather than empty so the currency label shows a number when
                    // the inventory is not available yet.
                    str = "0";
                    if (XUi.IsGameRunning() && __instance.xui != null && __instance.xui.PlayerInventory != null)
                        str = currencyFormatter.Format(__instance.xui.PlayerInventory.CurrencyAmount);
                    value = str;
                    __result = true;
                    return false;

                // The HUD reads this as a boolean string, so it must be exactly "true" or "false".
                // It is hidden when there is no local player or the player is dead.
                case "statnewvisible":
                    if (__instance.LocalPlayer == null)
                        str = "false";
                    else if (__instance.LocalPlayer.IsDead())
                        str = "false";
                    else
                        str = "true";
                    value = str;
                    __result = true;
                    return false;

                case "playerLevelname":
                    value = Localization.Get("YELEVEL", false);
                    __result = true;
                    return false;

                case "playerlevelfill":
                    str = "0";
                    if (__instance.LocalPlayer != null)
                        str = playerLevelFillFormatter.Format(XUiM_Player.GetLevelPercent(__instance.LocalPlayer));
                    value = str;
                    __result = true;
                    return false;

                case "statammocountmax":
                    str = ___statcurrentFormatterInt.Format(___currentAmmoCount);
                    value = str;
                    __result = true;
                    return false;

                case "playerxpnexttitle":
                    value = Localization.Get("xuiXPToNextLevel", false);
                    __result = true;
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// These are static, so all stat bar instances share them. Each formatter only rebuilds its
        /// string when the input changes.
        /// </summary>
        private static readonly CachedStringFormatter<int> playerLevelFormatter = new CachedStringFormatter<int>(_i => _i.ToString());
        private static readonly CachedStringFormatterInt currencyFormatter = new CachedStringFormatterInt();
        /// <summary>
        /// Formats world time as day/hours:minutes with two-digit hours and minutes.
        /// </summary>
        private static readonly CachedStringFormatter<ulong> mapdaytimeFormatter = new CachedStringFormatter<ulong>(_worldTime => ValueDisplayFormatters.WorldTime(_worldTime, "{0}/{1:00}:{2:00}"));
        /// <summary>
        /// Uses invariant culture so the fill value always has "." as its decimal separator,
        /// whatever the player's locale.
        /// </summary>
        private static readonly CachedStringFormatter<float> playerLevelFillFormatter = new CachedStringFormatter<float>(_i => _i.ToCultureInvariantString());
    }
}
