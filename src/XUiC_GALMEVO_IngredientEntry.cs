/*
 * Changes a recipe ingredient row so that, while the parent recipe is locked, its icon, name and
 * counts are masked. Otherwise, material-based recipes take the name and the have/need counts from
 * the material category. Counts are read from the workstation's material input grid when the
 * window has one, else from the player inventory, and the needed amount scales with the craft
 * count control. A count change marks the row dirty so the next Update refreshes its bindings.
 */
using Platform;

namespace IxvaVan
{
    class XUiC_GALMEVO_IngredientEntry : XUiC_IngredientEntry
    {
        #region IngredientEntry
        private Recipe ParentRecipe
        {
            // The cast throws InvalidCastException for any parent that is not an ingredient list.
            get { return ((XUiC_IngredientList)this.Parent).Recipe; }
        }

        public override void Init()
        {
            base.Init();
            // The craft count control is looked up across the whole window group, and its count
            // changes drive this row's refresh.
            this.craftCountControl = this.windowGroup.Controller.GetChildByType<XUiC_RecipeCraftCount>();
            this.craftCountControl.OnCountChanged += new XUiEvent_OnCountChanged(this.HandleOnCountChanged);
            this.isDirty = false;
        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            bool hasIngredient = this.Ingredient != null;
            if (bindingName != null)
            {
                if (bindingName == "itemicon")
                {
                    // A locked recipe shows the unknown-ingredient icon instead of the item's own
                    // icon.
                    value = (hasIngredient ?
                        (!this.ParentRecipe.IsUnlocked(this.xui.playerUI.entityPlayer) ?
                        "ui_game_symbol_ingredient_unknown" :
                        this.Ingredient.itemValue.ItemClass.GetIconName()) :
                    "");
                    return true;
                }
                if (bindingName == "itemname")
                {
                    bool isshow = hasIngredient && this.ParentRecipe != null;
                    value = ((isshow) ?
                        (!this.ParentRecipe.IsUnlocked(this.xui.playerUI.entityPlayer) ?
                        "" :
                        this.NewItemNameText(this.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory)) :
                    "");
                    return true;
                }
                if (bindingName == "cthashaveneedcount")
                {
                    bool isshow = hasIngredient && this.ParentRecipe != null;
                    value = ((isshow) ?
                        (!this.ParentRecipe.IsUnlocked(this.xui.playerUI.entityPlayer) ?
                        Localization.Get("xuiMaterialUnknown", false) :
                        this.NewShowCountText(this.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory)) :
                    "");
                    return true;
                }

                // locked and unlocked are opposites, defaulting to "false" and "true" when there
                // is no ingredient or recipe; otherwise the value is the bool's ToString, "True"
                // or "False".
                if (bindingName == "locked")
                {
                    value = "false";
                    if ((hasIngredient ? this.ParentRecipe != null : false))
                    {
                        value = (!this.ParentRecipe.IsUnlocked(this.xui.playerUI.entityPlayer)).ToString();
                    }
                    return true;
                }

                if (bindingName == "unlocked")
                {
                    value = "true";
                    if ((hasIngredient ? this.ParentRecipe != null : false))
                    {
                        value = this.ParentRecipe.IsUnlocked(this.xui.playerUI.entityPlayer).ToString();
                    }
                    return true;
                }

                // Fully transparent while the recipe is locked or the row is empty, so no count
                // color shows.
                if (bindingName == "ctenoughtextcolor")
                {
                    value = "0,0,0,0";
                    if ((hasIngredient ? this.ParentRecipe != null : false))
                    {
                        value = (!this.ParentRecipe.IsUnlocked(this.xui.playerUI.entityPlayer)) ?
                            "0,0,0,0" : this.NewCountColorCV(this.Ingredient.itemValue.ItemClass.MadeOfMaterial.ForgeCategory);
                    }
                    return true;
                }
            }
            return base.GetBindingValue(ref value, bindingName);
        }

        private string NewItemNameText(string forgeCategory)
        {
            // Material-based recipes show the material category, using the lbl-prefixed
            // localization key if it exists, else the category with its first letter uppercased;
            // other recipes use the item's localized name.
            bool materialBased = this.ParentRecipe.materialBasedRecipe;
            string materialName = "";
            if (materialBased)
            {
                materialName = Localization.Exists("lbl" + forgeCategory, false) ?
                    Localization.Get("lbl" + forgeCategory, false) :
                    XUi.UppercaseFirst(forgeCategory);
            }
            return materialBased ? materialName : this.Ingredient.itemValue.ItemClass.GetLocalizedItemName();
        }

        private string NewShowCountText(string forgeCategory)
        {
            int haveCount = this.NewHaveCount(forgeCategory);
            // The needed amount scales with the crafting count: 5 per craft at a count of 3 needs
            // 15.
            int needCount = this.Ingredient.count * this.craftCountControl.Count;
            // The need text starts on a new line, and the have text is appended after a comma.
            string needText = string.Format("\n" + Localization.Get("xuiYouNeed", false), needCount.ToString());
            string haveText = string.Format(", " + Localization.Get("xuiYouHave", false), haveCount.ToString());
            return needText + haveText;
        }

        private string NewCountColorCV(string forgeCategory)
        {
            int needCount = this.Ingredient.count * this.craftCountControl.Count;
            int haveCount = this.NewHaveCount(forgeCategory);
            // Having at least the needed amount picks the enough color: have 20 and need 15 leaves
            // 5, so enough_text_color is used, default green; have 10 gives notenough_text_color,
            // default red.
            if (haveCount - needCount >= 0)
            {
                return YE_Attributes.ShowStringAttributes(this, "enough_text_color", "54,255,0,255");
            }
            return YE_Attributes.ShowStringAttributes(this, "notenough_text_color", "255,28,17,255");
        }

        private int NewHaveCount(string forgeCategory)
        {
            // When the window has a material input grid, its weight for the forge category counts
            // as owned; only without that grid does the player's inventory count of the item
            // apply.
            return this.windowGroup.Controller.GetChildByType<XUiC_WorkstationMaterialInputGrid>()?.GetWeight(forgeCategory)
                ?? this.xui.PlayerInventory.GetItemCount(this.Ingredient.itemValue);
        }
        #endregion

        #region Count item recipe   
        public void HandleOnCountChanged(XUiController _sender, OnCountChangedEventArgs _e)
        {
            this.isDirty = true;
        }
        #endregion

        public override void Update(float _dt)
        {
            if (this.isDirty)
            {
                base.RefreshBindings(false);
                // After the bindings are refreshed, the row's view is forced visible.
                base.ViewComponent.IsVisible = true;
                this.isDirty = false;
            }
            base.Update(_dt);
        }
    }
}
