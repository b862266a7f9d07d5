/*
 * Fills a recipe-tracker ingredient row, hiding the name, counts and icon behind placeholders
 * while the parent recipe is locked for the local player. Every count binding takes "have" from
 * the player inventory, and "need" as the per-craft ingredient count times the tracked craft
 * count. The ctonly bindings show a value only once have reaches need. The parent list's recipe is
 * looked up on each use, and Update applies pending refreshes and makes the row visible.
 */
using System;
using System.Linq;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_RecipeTrackerIngredientEntry : XUiC_RecipeTrackerIngredientEntry
    {
        /// <summary>
        /// Casts Parent to XUiC_RecipeTrackerIngredientsList, so the entry must sit under that list
        /// type or the cast throws.
        /// </summary>
        private Recipe ParentRecipe => ((XUiC_RecipeTrackerIngredientsList)base.Parent).Recipe;
        public override bool GetBindingValue(ref string value, string bindingName)
        {
            // With no ingredient, every binding here gives an empty or default value.
            bool hasIngredient = base.Ingredient != null;
            switch (bindingName)
            {
                case "itemname":
                    if (hasIngredient)
                    {
                        if (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            value = base.Ingredient.itemValue.ItemClass.GetLocalizedItemName();
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "itemicon":
                    if (hasIngredient)
                    {
                        if (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            // Locked recipes show the unknown-ingredient icon instead of the real
                            // one.
                            value = "ui_game_symbol_ingredient_unknown";
                        }
                        else
                        {
                            value = base.Ingredient.itemValue.ItemClass.GetIconName();
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "unlocked":
                    // Defaults to true when there is no ingredient or recipe, and "locked"
                    // defaults to false, so empty rows read as unlocked.
                    value = "true";
                    if (hasIngredient && ParentRecipe != null)
                    {
                        value = ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer).ToString();
                    }
                    return true;
                case "cthashaveneedcount":
                    if (hasIngredient)
                    {
                        if (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int haveCount = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            // Need scales with the craft count: 3 per craft with Owner.Count 4
                            // gives 12.
                            int needCount = base.Ingredient.count * base.Owner.Count;
                            // The localized xuiYouNeed text is used as the format string and
                            // receives need as {0}. The result starts on a new line and is
                            // followed by ", " and the formatted have text.
                            string needText = string.Format("\n" + Localization.Get("xuiYouNeed", false), needCount.ToString());
                            string haveText = string.Format(", " + Localization.Get("xuiYouHave", false), haveCount.ToString());
                            value = needText + haveText;
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "locked":
                    value = "false";
                    if (hasIngredient && ParentRecipe != null)
                    {
                        value = (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer)).ToString();
                    }
                    return true;
                case "itemcount":
                    if (hasIngredient)
                    {
                        if (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int haveCount = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            int needCount = base.Ingredient.count * base.Owner.Count;
                            // countFormatter comes from the base entry and formats have against
                            // need.
                            value = countFormatter.Format(haveCount, needCount);
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "ctonlyrecipecount":
                    if (hasIngredient)
                    {
                        if (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int haveCount = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            // Shown only when have covers need: have 15 against need 12 gives the
                            // tracker count, while have 10 gives an empty value.
                            if (haveCount >= base.Ingredient.count * base.Owner.Count)
                            {
                                value = YourEndGlobalSettings.GetTrackerCount(this, haveCount, base.Ingredient.count, base.Owner.Count);
                            }
                            else
                            {
                                value = "";
                            }
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "ctonlyhovercount":
                    if (hasIngredient)
                    {
                        if (!ParentRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int haveCount = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            if (haveCount >= base.Ingredient.count * base.Owner.Count)
                            {
                                string resultCount = YourEndGlobalSettings.GetTrackerCount(this, haveCount, base.Ingredient.count, base.Owner.Count);
                                // Same threshold as ctonlyrecipecount, with the count placed in
                                // the localized xuiReachfor text on a new line.
                                value = string.Format("\n" + Localization.Get("xuiReachfor", false), resultCount);
                            }
                            else
                            {
                                value = "";
                            }
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                default:
                    return base.GetBindingValue(ref value, bindingName);
            }
        }
        /// <summary>
        /// Forces a refresh of every binding when the tracked count changes.
        /// </summary>
        public void HandleOnCountChanged(XUiController _sender, OnCountChangedEventArgs _e)
    {
            RefreshBindings(true);
    }

        public override void Update(float _dt)
        {
            // Pending changes are refreshed before base.Update runs, and the view is set visible
            // in the same step.
            if (isDirty)
            {
                RefreshBindings(false);
                base.ViewComponent.IsVisible = true;
                isDirty = false;
            }
            base.Update(_dt);
        }
    }
    }
