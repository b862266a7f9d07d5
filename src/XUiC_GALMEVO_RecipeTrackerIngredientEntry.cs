using System;
using System.Linq;

namespace IxvaVan
{
    internal class XUiC_GALMEVO_RecipeTrackerIngredientEntry : XUiC_RecipeTrackerIngredientEntry
    {
        private Recipe HasRecipe => ((XUiC_RecipeTrackerIngredientsList)base.Parent).Recipe;
        public override bool GetBindingValue(ref string value, string bindingName)
        {
            bool flag = base.Ingredient != null;
            switch (bindingName)
            {
                case "itemname":
                    if (flag)
                    {
                        if (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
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
                    if (flag)
                    {
                        if (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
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
                    value = "true";
                    if (flag && HasRecipe != null)
                    {
                        value = HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer).ToString();
                    }
                    return true;
                case "cthashaveneedcount":
                    if (flag)
                    {
                        if (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int val = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            int num = base.Ingredient.count * base.Owner.Count;
                            string text2 = string.Format("\n" + Localization.Get("xuiYouNeed", false), num.ToString());
                            string text3 = string.Format(", " + Localization.Get("xuiYouHave", false), val.ToString());
                            value = text2 + text3;
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "locked":
                    value = "false";
                    if (flag && HasRecipe != null)
                    {
                        value = (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer)).ToString();
                    }
                    return true;
                case "itemcount":
                    if (flag)
                    {
                        if (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int num2 = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            int count = base.Ingredient.count * base.Owner.Count;
                            value = countFormatter.Format(num2, count);
                        }
                    }
                    else
                    {
                        value = "";
                    }
                    return true;
                case "ctonlyrecipecount":
                    if (flag)
                    {
                        if (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int num3 = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            if (num3 >= base.Ingredient.count * base.Owner.Count)
                            {
                                value = YourEndGlobalSettings.GetTrackerCount(this, num3, base.Ingredient.count, base.Owner.Count);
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
                    if (flag)
                    {
                        if (!HasRecipe.IsUnlocked(base.xui.playerUI.entityPlayer))
                        {
                            value = "";
                        }
                        else
                        {
                            int num4 = base.xui.PlayerInventory.GetItemCount(base.Ingredient.itemValue);
                            if (num4 >= base.Ingredient.count * base.Owner.Count)
                            {
                                string arg = YourEndGlobalSettings.GetTrackerCount(this, num4, base.Ingredient.count, base.Owner.Count);
                                value = string.Format("\n" + Localization.Get("xuiReachfor", false), arg);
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
        public void HandleOnCountChanged(XUiController _sender, OnCountChangedEventArgs _e)
    {
            RefreshBindings(true);
    }

        public override void Update(float _dt)
        {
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
