using System;
using System.Collections.Generic;

namespace IxvaVan
{
    internal class YE_TextForDescriptions
    {
        public static string GetItemIcon(string text)
        {
            text = text.Replace(":", "");
            string itemText = GetItemName(text.Replace(":", ""));
            if (!string.IsNullOrEmpty(itemText))
            {
                List<String> itemNames = ItemClass.itemNames;
                if (itemNames.Count > 0)
                {
                    foreach (string item in itemNames)
                    {
                        string itemLocalization = Localization.Get(item, false);
                        if (itemLocalization == itemText)
                        {
                            return item.Replace(":", "");
                        }
                        else if (Localization.Get("xuiMagazine", false) == itemText.Trim())
                        {
                            return "YE_ChReadMagazines";
                        }
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(GetChallengeIcon(text)))
                {
                    return GetChallengeIcon(text);
                }
            }
            return "";
        }

        public static string GetChallengeIcon(string text)
        {
            text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);

            string input2 = Localization.Get("challengeObjectiveRedeem", false);
            string input21 = string.Format(Localization.Get("ObjectiveSpendSkillPoints_keyword", false), Localization.Get("goAnyValue", false));
            string input4 = Localization.Get("challengeObjectiveKill", false);
            string input5 = Localization.Get("xuiAnimals", false);
            string input6 = Localization.Get("xuiZombies", false);
            string input7 = Localization.Get("xuiChObjKillIn", false);
            string input42 = Localization.Get("challengeStatDrinkWaterFromLake", false);
            string input45 = Localization.Get("challengeObjectiveScrap", false);
            string input8 = Localization.Get("challengeObjectiveMeet", false);
            string input9 = Localization.Get("challengeObjectiveMeetAnyTrader", false);
            string b4 = Localization.Get("npcTraderJen", false);
            string b8 = Localization.Get("npcTraderBob", false);
            string b5 = Localization.Get("npcTraderRekt", false);
            string b6 = Localization.Get("npcTraderHugh", false);
            string b7 = Localization.Get("npcTraderJoel", false);
            string input26 = Localization.Get("challengeObjectiveSellItems", false).Replace(":", "");
            string input27 = Localization.Get("challengeObjectiveBuyItems", false).Replace(":", "");
            string input28 = Localization.Get("challengeTargetAnyQuest", false);
            string input29 = Localization.Get("challengeTargetTierCompleteQuest", false);
            string input30 = Localization.Get("quest_next_trader", false);
            string input31 = Localization.Get("challengeObjectiveEnter", false);
            string input33 = Localization.Get("challengeObjectiveSurvive", false);
            string input32 = Localization.Get("challengeObjectiveBloodMoonCompleted", false);
            string input39 = Localization.Get("challengeObjectiveCure", false);
            if (text.Contains(input2))
            {
                if (text.Contains(Localization.Get("challengeGroupBasics", false)))
                {
                    return "YE_ChObjectiveComplete";
                }
                return "YE_ChObjectiveRedeem";
            }
            if (text.Contains(input21))
            {
                return "YE_ChSpendSkillPoint";
            }
            if (text.Contains(input4) || text.Contains(input7))
            {
                if (text.Contains(input5))
                {
                    return "YE_ChHuntAnimals";
                }
                if (text.Contains(input6))
                {
                    return "YE_ChKillZombies";
                }
                if (text.Contains(Localization.Get("animalRabbit", false)))
                {
                    return "YE_ChRabbit";
                }
                if (text.Contains(Localization.Get("animalChicken", false)))
                {
                    return "YE_ChChicken";
                }
                if (text.Contains(Localization.Get("animalCoyote", false)))
                {
                    return "YE_ChCoyote";
                }
                if (text.Contains(Localization.Get("animalDoe", false)))
                {
                    return "YE_ChDeer";
                }
                if (text.Contains(Localization.Get("animalSnake", false)))
                {
                    return "YE_ChSnake";
                }
                if (text.Contains(Localization.Get("animalBoar", false)))
                {
                    return "YE_ChPig";
                }
                if (text.Contains(Localization.Get("animalWolf", false)))
                {
                    return "YE_ChWolf";
                }
                if (text.Contains(Localization.Get("animalMountainLion", false)))
                {
                    return "YE_ChLion";
                }
                if (text.Contains(Localization.Get("animalBear", false)))
                {
                    return "YE_ChBear";
                }
                return "YE_ChZombieUnknow";
            }
            if (text.Contains(input42))
            {
                return "YE_ChWaterSource";
            }
            if (text.Contains(input45))
            {
                return "YE_ChScrapItems";
            }
            if (text.Contains(input8) || text.Contains(input9))
            {
                if (text.Contains(b8))
                {
                    return "npc_bob";
                }
                if (text.Contains(b4))
                {
                    return "npc_jen";
                }
                if (text.Contains(b6))
                {
                    return "npc_hugh";
                }
                if (text.Contains(b7))
                {
                    return "npc_joel";
                }
                if (text.Contains(b5))
                {
                    return "npc_rekt";
                }
                return "";
            }
            else
            {
                if (text.Contains(input26))
                {
                    return "YE_ChSell";
                }
                if (text.Contains(input27))
                {
                    return "YE_ChBuy";
                }
                if (text.Contains(input28))
                {
                    return "YE_ChQuest";
                }
                if (text.Contains(input29))
                {
                    return "YE_ChQuest";
                }
                if (text.Contains(input30))
                {
                    return "YE_ChNext";
                }
                if (text.Contains(input39))
                {
                    text = text.Replace(input39, "").Trim();
                    if (text == Localization.Get("buffInjuryBleedingName", false))
                    {
                        return "YE_ChInjuryBleeding";
                    }
                    if (text == Localization.Get("buffInfection01UntreatedName", false))
                    {
                        return "YE_ChInfection";
                    }
                    if (text == Localization.Get("buffDysentery01UntreatedName", false))
                    {
                        return "YE_ChDysentery";
                    }
                    if (text == Localization.Get("buffLegBrokenName", false))
                    {
                        return "YE_ChBrokenbone";
                    }
                    if (text == Localization.Get("buffArmBrokenName", false))
                    {
                        return "YE_ChBroken_arm";
                    }
                    if (text == Localization.Get("buffInjuryConcussionName", false))
                    {
                        return "YE_ChConcussion";
                    }
                    if (text == Localization.Get("buffFatiguedName", false))
                    {
                        return "YE_ChFatigued";
                    }
                    if (text == Localization.Get("buffLacerationName", false))
                    {
                        return "YE_ChLaceration";
                    }
                    return "YE_ChDefaultMedical";
                }
                else if (text.Contains(input31))
                {
                    if (text.Contains(Localization.Get("biome_burnt_forest", false)))
                    {
                        return "YE_ChBurnt_forest";
                    }
                    if (text.Contains(Localization.Get("biome_desert", false)))
                    {
                        return "YE_ChDesert";
                    }
                    if (text.Contains(Localization.Get("biome_snow", false)))
                    {
                        return "YE_ChCold";
                    }
                    if (text.Contains(Localization.Get("biome_wasteland", false)))
                    {
                        return "YE_ChWasteland";
                    }
                    return "";
                }
                else if (text.Contains(input33))
                {
                    return "YE_ChSurvive";
                }
                else if (text.Contains(input32))
                {
                    return "YE_ChBloodMoon";
                }
                else
                {
                    return "";
                }
            }
        }

        public static string GetItemName(string text)
        {
            text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);

            string input1 = Localization.Get("lblContextActionCraft", false);
            string input3 = Localization.Get("xuiWorldPrefabsPlace", false);
            string input13 = Localization.Get("challengeObjectiveUpgrade", false);
            string input14 = Localization.Get("challengeObjectiveGather", false);
            string input15 = Localization.Get("challengeObjectiveGather", false);
            string input16 = Localization.Get("challengeObjectiveHarvest", false);
            string input17 = Localization.Get("challengeObjectiveHold", false);
            string input18 = Localization.Get("challengeObjectiveUse", false);
            string input19 = Localization.Get("challengeObjectiveWear", false);
            if (text.Contains(input1))
            {
                return text.Replace(input1, string.Empty).Trim();
            }
            else if (text.Contains(input3))
            {
                return text.Replace(input3, string.Empty).Trim();
            }
            else if (text.Contains(input13))
            {
                return text.Replace(input13, string.Empty).Trim();
            }
            else if (text.Contains(input14))
            {
                return text.Replace(input14, string.Empty).Trim();
            }
            else if (text.Contains(input15))
            {
                return text.Replace(input15, string.Empty).Trim();
            }
            else if (text.Contains(input16))
            {
                return text.Replace(input16, string.Empty).Trim();
            }
            else if (text.Contains(input17))
            {
                return text.Replace(input17, string.Empty).Trim();
            }
            else if (text.Contains(input18))
            {
                return text.Replace(input18, string.Empty).Trim();
            }
            else if (text.Contains(input19))
            {
                return text.Replace(input19, string.Empty).Trim();
            }
            else
            {
                return "";
            }
        }

        public static string GetObjetive(string text)
        {
            text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);

            string input1 = Localization.Get("lblContextActionCraft", false);
            string input3 = Localization.Get("xuiWorldPrefabsPlace", false);
            string input13 = Localization.Get("challengeObjectiveUpgrade", false);
            string input14 = Localization.Get("challengeObjectiveCure", false);
            string input15 = Localization.Get("challengeObjectiveGather", false);
            string input16 = Localization.Get("challengeObjectiveGather", false);
            string input17 = Localization.Get("challengeObjectiveHarvest", false);
            string input18 = Localization.Get("challengeObjectiveHold", false);
            string input19 = Localization.Get("challengeObjectiveUse", false);
            string input20 = Localization.Get("challengeObjectiveWear", false);
            string input21 = Localization.Get("challengeTargetAnyChallenge", false);
            string input22 = Localization.Get("challengeObjectiveRedeem", false);
            string input23 = Localization.Get("challengeObjectiveComplete", false);
            string input24 = Localization.Get("challengeStatDrinkWaterFromLake", false);
            string input25 = Localization.Get("challengeStatHomerunDerby", false);
            string input26 = Localization.Get("challengeObjectiveEnter", false);
            string input27 = Localization.Get("challengeObjectiveKill", false);
            string input28 = Localization.Get("xuiChObjKillIn", false);
            string input29 = Localization.Get("challengeObjectiveMeet", false);
            string input30 = Localization.Get("challengeObjectiveMeetAnyTrader", false);
            string input31 = Localization.Get("npcTraderJen", false);
            string input32 = Localization.Get("npcTraderBob", false);
            string input33 = Localization.Get("npcTraderRekt", false);
            string input34 = Localization.Get("npcTraderHugh", false);
            string input35 = Localization.Get("npcTraderJoel", false);
            string input36 = Localization.Get("challengeTargetAnyQuest", false);
            string input37 = Localization.Get("challengeTargetTierCompleteQuest", false);
            string input38 = Localization.Get("quest_next_trader", false);
            string input39 = Localization.Get("challengeObjectiveScrap", false);
            string input40 = string.Format(Localization.Get("ObjectiveSpendSkillPoints_keyword", false), Localization.Get("goAnyValue", false));
            string input41 = Localization.Get("challengeObjectiveSurvive", false);
            string input42 = Localization.Get("challengeObjectiveSellItems", false);
            string input43 = Localization.Get("challengeObjectiveBuyItems", false);
            string input44 = string.Format(Localization.Get("ObjectiveOpenWindow_keyword", false), string.Format("{0}", Localization.Get("xuiChallenges", false)));
            string input45 = Localization.Get("challengeObjectiveBloodMoonCompleted", false);
            string input46 = Localization.Get("challengeObjectiveTwitchEnabled", false);
            string input47 = Localization.Get("challengeObjectiveTwitchEnableExtras", false);
            string input48 = Localization.Get("challengeObjectiveTwitchHelperRewards", false);
            string input49 = Localization.Get("challengeObjectiveTwitchChannelPointRedeems", false);
            string input50 = Localization.Get("challengeObjectiveTwitchVotesCompleted", false);
            string input51 = Localization.Get("challengeObjectiveTwitchPimpPotRewarded", false);
            string input52 = Localization.Get("challengeObjectiveTwitchBitPotRewarded", false);
            string input53 = Localization.Get("challengeObjectiveTwitchBossHordesDefeated", false);
            string input54 = Localization.Get("challengeObjectiveTwitchGoodActions", false);
            string input55 = Localization.Get("challengeObjectiveTwitchBadActions", false);
            if (text.Contains(input1))
            {
                return input1;
            }
            else if (text.Contains(input3))
            {
                return input3;
            }
            else if (text.Contains(input13))
            {
                return input13;
            }
            else if (text.Contains(input14))
            {
                return input14;
            }
            else if (text.Contains(input15))
            {
                return input15;
            }
            else if (text.Contains(input16))
            {
                return input16;
            }
            else if (text.Contains(input17))
            {
                return input17;
            }
            else if (text.Contains(input18))
            {
                return input18;
            }
            else if (text.Contains(input19))
            {
                return input19;
            }
            else if (text.Contains(input20))
            {
                return input20;
            }
            else if (text.Contains(input21))
            {
                return input21;
            }
            else if (text.Contains(input22))
            {
                return input22;
            }
            else if (text.Contains(input23))
            {
                return input23;
            }
            else if (text.Contains(input24))
            {
                return input24;
            }
            else if (text.Contains(input25))
            {
                return input25;
            }
            else if (text.Contains(input26))
            {
                if (text.Contains(Localization.Get("biome_burnt_forest", false)))
                {
                    return input26 + " " + Localization.Get("biome_burnt_forest", false);
                }
                else if (text.Contains(Localization.Get("biome_desert", false)))
                {
                    return input26 + " " + Localization.Get("biome_desert", false);
                }
                else if (text.Contains(Localization.Get("biome_pine_forest", false)))
                {
                    return input26 + " " + Localization.Get("biome_pine_forest", false);
                }
                else if (text.Contains(Localization.Get("biome_pineforest", false)))
                {
                    return input26 + " " + Localization.Get("biome_pineforest", false);
                }
                else if (text.Contains(Localization.Get("biome_snow", false)))
                {
                    return input26 + " " + Localization.Get("biome_snow", false);
                }
                else if (text.Contains(Localization.Get("biome_wasteland", false)))
                {
                    return input26 + " " + Localization.Get("biome_wasteland", false);
                }
                else
                {
                    return input26;
                }
            }
            else if (text.Contains(input27) || text.Contains(input28))
            {
                return input27;
            }
            else if (text.Contains(input29) || text.Contains(input30))
            {
                if (text.Contains(input32))
                {
                    return input32;
                }
                else if (text.Contains(input31))
                {
                    return input31;
                }
                else if (text.Contains(input34))
                {
                    return input34;
                }
                else if (text.Contains(input35))
                {
                    return input35;
                }
                else if (text.Contains(input33))
                {
                    return input33;
                }
                else
                {
                    return Localization.Get("xuiTrader", false);
                }
            }
            else if (text.Contains(input36))
            {
                return input36;
            }
            else if (text.Contains(input37))
            {
                return input37;
            }
            else if (text.Contains(input38))
            {
                return input38;
            }
            else if (text.Contains(input39))
            {
                return input39;
            }
            else if (text.Contains(input40))
            {
                return Localization.Get("xuiSkillPoints", false);
            }
            else if (text.Contains(input41))
            {
                return input41;
            }
            else if (text.Contains(input42))
            {
                return input42.Replace(":", "");
            }
            else if (text.Contains(input45))
            {
                return input45.Replace(":", "");
            }
            else if (text.Contains(input43))
            {
                return input43.Replace(":", "");
            }
            else if (text.Contains(input44))
            {
                return Localization.Get("xuiChallenges", false);
            }
            else if (text.Contains(input46))
            {
                return input46;
            }
            else if (text.Contains(input47))
            {
                return input47;
            }
            else if (text.Contains(input48))
            {
                return input48;
            }
            else if (text.Contains(input49))
            {
                return input49;
            }
            else if (text.Contains(input50))
            {
                return input50;
            }
            else if (text.Contains(input51))
            {
                return input51;
            }
            else if (text.Contains(input52))
            {
                return input52;
            }
            else if (text.Contains(input53))
            {
                return input53;
            }
            else if (text.Contains(input54))
            {
                return input54;
            }
            else if (text.Contains(input55))
            {
                return input55;
            }
            else
            {
                return "";
            }
        }

        public static string LimitCharacter(XUiController xUiController, string text)
        {
            string value = text;
            if (!string.IsNullOrEmpty(value))
            {
                int getMaxChar = YE_Attributes.ShowIntAttributes(xUiController, "stat_max_char", 20);
                if (value.Length > getMaxChar)
                {
                    text = value.Substring(0, getMaxChar) + "...";
                }
                else
                {
                    text = value;
                }
            }
            return text;
        }

        public static string GetTextureBackground(ItemClass itemClass)
        {
            string texture = "ui_sprite_empty";
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    texture = YE_DynamicProperties.Properties(itemClass.GetBlock().Properties, "ShapeTexture", "ui_sprite_empty");
                }
                else
                {
                    texture = YE_DynamicProperties.Properties(itemClass.Properties, "ShapeTexture", "ui_sprite_empty");
                }
            }
            return texture;
        }

        public static string ShowUnlockBackground(ItemClass itemClass)
        {
            string texture = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    texture = YE_DynamicProperties.PropertiesBookBackground(itemClass.GetBlock().Properties);
                }
                else
                {
                    texture = YE_DynamicProperties.PropertiesBookBackground(itemClass.Properties);
                }
            }
            return texture;
        }

        public static string ShowCraftingSkillBook(XUiC_ItemInfoWindow __instance)
        {
            string text = string.Empty;
            if (__instance.itemClass != null && __instance.itemClass.Unlocks != "")
            {
                ProgressionValue progressionValue = __instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.itemClass.Unlocks);
                if (progressionValue != null)
                {
                    if (progressionValue.Level >= progressionValue.ProgressionClass.MaxLevel)
                    {
                        text = Localization.Get("xuiMagazineLevelCompleted", false);
                    }
                    else
                    {
                        text = progressionValue.Level.ToString() + "/" + progressionValue.ProgressionClass.MaxLevel.ToString();
                    }
                }
            }
            return text;
        }

        public static string ShowRepairTools(ItemClass itemClass)
        {
            string result = string.Empty;
            if (itemClass != null && itemClass.RepairTools != null && itemClass.RepairTools.Length > 0)
            {
                result = itemClass.RepairTools[0].Value.ToString();
            }
            return result;
        }

        public static string ShowContainerSize(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass != null && itemClass.IsBlock())
            {
                string itemName = itemClass.GetItemName();
                if (itemClass.GetBlock().Properties.Values.ContainsKey("LootList"))
                {
                    string lootListName = itemClass.GetBlock().Properties.Values["LootList"];
                    LootContainer lootContainer = LootContainer.GetLootContainer(lootListName, true);
                    if (lootContainer != null)
                    {
                        text = (lootContainer.size.x * lootContainer.size.y).ToString();
                    }
                }
                else if (YE_ItemOthersReturn.GetLootContainerSize(itemName) != null)
                {
                    text = YE_ItemOthersReturn.GetLootContainerSize(itemName);
                }
            }
            return text;
        }

        public static string ShowRecipeItemType(ItemClass itemClass, Recipe recipe)
        {
            string text = string.Empty;
            if (itemClass != null && itemClass.Groups.Length != 0)
            {
                string groupName = itemClass.Groups[0];
                if (itemClass.IsBlock())
                {
                    groupName = Block.list[recipe.itemValueType].GroupNames[0];
                }
                text = Localization.Get("TypeName" + groupName.Replace("/", "").Replace(" ", ""), false);
            }
            return text;
        }

        public static string ShowItemType(ItemClass itemClass, ItemValue itemValue)
        {
            string text = string.Empty;
            if (itemClass != null && itemClass.Groups.Length != 0)
            {
                string groupName = itemClass.Groups[0];
                if (itemClass.IsBlock())
                {
                    groupName = Block.list[itemValue.type].GroupNames[0];
                }
                text = Localization.Get("TypeName" + groupName.Replace("/", "").Replace(" ", ""), false);
            }
            return text;
        }

        public static string ShowPropertyItemType(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    text = YE_DynamicProperties.PropertiesItemType(itemClass.GetBlock().Properties);
                }
                else
                {
                    text = YE_DynamicProperties.PropertiesItemType(itemClass.Properties);
                }
            }
            return text;
        }

        public static string ShowMaterial(ItemClass itemClass)
        {
            string text = Localization.Get("xuiMaterialUnknown", false);
            if (itemClass != null && itemClass.MadeOfMaterial != null)
            {
                string forgeCategory = itemClass.MadeOfMaterial.ForgeCategory;
                if (!string.IsNullOrEmpty(forgeCategory))
                {
                    text = Localization.Get(forgeCategory, false);
                }
            }
            return text;
        }

        public static string ShowCraftingTools(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.craftingToolType);
                if (itemClass != null)
                {
                    string toolName = itemClass.IsBlock() ? Block.list[itemClass.Id].GetLocalizedBlockName() : itemClass.GetLocalizedItemName();
                    string format = Localization.Get("xuiToolRequired", false);
                    text = string.Format(format, toolName);
                }
            }
            return text;
        }

        public static string ShowUnlockedBy(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    text = YE_DynamicProperties.PropertiesUnlockedBy(itemClass.GetBlock().Properties);
                }
                else
                {
                    text = YE_DynamicProperties.PropertiesUnlockedBy(itemClass.Properties);
                }
            }
            return text;
        }

        public static string ShowGroupName(ItemClass itemClass)
        {
            string name = string.Empty;
            if (itemClass != null)
            {
                string[] groupNames = (!itemClass.IsBlock()) ? itemClass.Groups : itemClass.GetBlock().GroupNames;
                for (int i = 0; i < groupNames.Length; i++)
                {
                    if (groupNames.Length != 0 && i == 0)
                    {
                        name = string.Format("\n{0}: {1}", YE_Localization.IsGroupName, "");
                    }
                    if (!string.IsNullOrEmpty(groupNames[i]))
                    {
                        name += YE_Localization.GroupName(groupNames[i]);
                    }
                    if (groupNames.Length > 1 && i < groupNames.Length - 1)
                    {
                        name += ", ";
                    }
                }
            }
            return name;
        }

        public static string ShowUnlockedBySkill(ItemClass itemClass)
        {
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    return YE_DynamicProperties.PropertiesUnlockedByLevel(itemClass.GetBlock().Properties);
                }
                return YE_DynamicProperties.PropertiesUnlockedByLevel(itemClass.Properties);
            }
            return null;
        }

        public static readonly CachedStringFormatter<int, int, int> groupLevelFormatter = new CachedStringFormatter<int, int, int>((int _i3, int _i1, int _i2) => _i1 < _i3 ? "[cc1111]" + _i1.ToString() + "[-]/" + _i2.ToString() : ((_i1 > _i3) ? "[11cc11]" + _i1.ToString() + "[-]/" + _i2.ToString() : _i1.ToString() + "/" + _i2.ToString()));

        public static string ShowQualityName(XUiC_CraftingInfoWindow __instance, Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null && recipe.GetOutputItemClass().ShowQualityBar)
            {
                int selectedCraftingTier = __instance.SelectedCraftingTier;
                if (selectedCraftingTier > 0)
                {
                    text = Localization.Get("QualityOrder_" + selectedCraftingTier, false);
                }
            }
            return text;
        }

        public static string ShowQualityName(ItemStack itemStack)
        {
            string text = string.Empty;
            if (itemStack != null && itemStack.itemValue.Quality > 0)
            {
                text = Localization.Get("QualityOrder_" + itemStack.itemValue.Quality, false);
            }
            return text;
        }

        public static string ShowModQualityName(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    int modQuality = YE_ItemModQuality.ModQualityValue(itemClass);
                    if (modQuality >= 1)
                    {
                        text = Localization.Get("QualityOrder_" + modQuality, false);
                    }
                }
            }
            return text;
        }

        public static string ShowModQualityName(ItemStack itemStack, ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemStack != null && !itemStack.IsEmpty())
            {
                int modQuality = YE_ItemModQuality.ModQualityValue(itemClass);
                if (modQuality >= 1)
                {
                    text = Localization.Get("QualityOrder_" + modQuality, false);
                }
            }
            return text;
        }

        public static string ShowItemInfoDescription(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass == null)
                return text;

            if (itemClass.IsBlock())
            {
                string key = Block.list[itemClass.Id].DescriptionKey;
                if (Localization.Exists(key, false))
                {
                    text = Localization.Get(key, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                }
                return text;
            }
            string descriptionKey = itemClass.DescriptionKey;
            if (Localization.Exists(descriptionKey, false))
            {
                text = Localization.Get(descriptionKey, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
            }
            if (itemClass.Unlocks != "")
            {
                ItemClass itemClassUnlock = ItemClass.GetItemClass(itemClass.Unlocks, false);
                if (itemClassUnlock != null)
                {
                  text = text + "\n\n" + Localization.Get(itemClassUnlock.DescriptionKey, false);
                }
            }

            return text;
        }

        public static string ShowTooltipItemInfoDescription(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    string key = Block.list[itemClass.Id].DescriptionKey;
                    if (Localization.Exists(key, false))
                    {
                        string heading = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil", false), Localization.Get("xuiItemDescription", false));
                        text = heading + Localization.Get(key, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                    }
                }
                else
                {
                    string descriptionKey = itemClass.DescriptionKey;
                    if (Localization.Exists(descriptionKey, false))
                    {
                        string heading = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil", false), Localization.Get("xuiItemDescription", false));
                        text = heading + Localization.Get(descriptionKey, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                    }
                    if (itemClass.Unlocks != "")
                    {
                        ItemClass itemClassUnlock = ItemClass.GetItemClass(itemClass.Unlocks, false);
                        if (itemClassUnlock != null)
                        {
                            text = text + "\n\n" + Localization.Get(itemClassUnlock.DescriptionKey, false);
                        }
                    }
                }
            }
            return text;
        }

        public static string ShowCraftingInfoDescription(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (itemClass.IsBlock())
                    {
                        string key = Block.list[recipe.itemValueType].DescriptionKey;
                        if (Localization.Exists(key, false))
                        {
                            text = Localization.Get(key, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                    else
                    {
                        string itemDescriptionKey = itemClass.GetItemDescriptionKey();
                        if (Localization.Exists(itemDescriptionKey, false))
                        {
                            text = Localization.Get(itemDescriptionKey, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                }
            }
            return text;
        }

        public static string ShowTooltipCraftingInfoDescription(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null)
                {
                    if (itemClass.IsBlock())
                    {
                        string key = Block.list[recipe.itemValueType].DescriptionKey;
                        if (Localization.Exists(key, false))
                        {
                            string heading = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil", false), Localization.Get("xuiItemDescription", false));
                            text = heading + Localization.Get(key, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                    else
                    {
                        string itemDescriptionKey = itemClass.GetItemDescriptionKey();
                        if (Localization.Exists(itemDescriptionKey, false))
                        {
                            string heading = string.Format("[18FF9B]{0}[-]\n[00DEFF]{1}[-]: ", Localization.Get("xuiHoverCouncil", false), Localization.Get("xuiItemDescription", false));
                            text = heading + Localization.Get(itemDescriptionKey, false).Replace("\n\n\n", "\n\n").Replace("\n\n", "\n");
                        }
                    }
                }
            }
            return text;
        }

        public static string ShowIsFoundIn(ItemClass itemClass, string itemname)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                string descriptionNew = YE_ItemOthersReturn.GetDescriptionNew(itemname);
                if (!string.IsNullOrEmpty(descriptionNew))
                {
                    text = descriptionNew;
                }
            }
            return text;
        }

        public static string ShowIsFoundIn(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    text = YE_DynamicProperties.PropertiesIsFoundIn(itemClass.GetBlock().Properties);
                }
                else
                {
                    text = YE_DynamicProperties.PropertiesIsFoundIn(itemClass.Properties);
                }
            }
            return text;
        }

        public static string ShowUseTools(ItemClass itemClass, string itemname)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                string usedTools = YE_ItemOthersReturn.GetUsedTools(itemname);
                if (!string.IsNullOrEmpty(usedTools))
                {
                    text = usedTools;
                }
            }
            return text;
        }

        public static string ShowFuelValue(ItemClass itemClass, ItemStack itemStack)
        {
            string text = "";
            if (itemClass != null)
            {
                ItemValue itemValue = new ItemValue(itemStack.itemValue.type, false);
                int fuelValue = ItemClass.GetFuelValue(itemValue);
                if (fuelValue > 0)
                {
                    float burnTime = fuelValue * itemStack.count;
                    string time = string.Format("{0}:{1}", ((int)(burnTime / 60f)).ToString("00"), ((int)(burnTime % 60f)).ToString("00"));
                    text = time + YE_Localization.IsTimeSecondsName;
                }
            }
            return text;
        }

        public static string ShowCraftingArea(string text, List<string> crafting)
        {
            for (int i = 0; i < crafting.Count; i++)
            {
                if (crafting.Count > 0 && i == 0)
                {
                    text = string.Format("{0}", "");
                }
                text += Localization.Get(crafting[i], false);
                if (crafting[i] == "")
                {
                    text += Localization.Get("Backpack", false);
                }
                if (crafting.Count > 1 && i < crafting.Count - 1)
                {
                    text += ", ";
                }
            }
            return text;
        }

        public static string ShowCraftingArea(ItemStack itemStack)
        {
            string text = string.Empty;
            if (itemStack == null || itemStack.itemValue == null || itemStack.IsEmpty())
            {
                return text;
            }

            List<string> craftingAreas = new List<string>();
            foreach (Recipe recipe in XUiM_Recipes.GetRecipes())
            {
                if (recipe.craftingArea != null && recipe.itemValueType == itemStack.itemValue.type && !recipe.craftingArea.EqualsCaseInsensitive("assembly") && !recipe.wildcardForgeCategory && !craftingAreas.Contains(recipe.craftingArea))
                {
                    craftingAreas.Add(recipe.craftingArea);
                }
            }
            text = ShowCraftingArea(craftingAreas);
            return text;
        }

        public static string ShowCraftingArea(List<string> crafting)
        {
            string text = string.Empty;
            for (int i = 0; i < crafting.Count; i++)
            {
                if (crafting.Count > 0 && i == 0)
                {
                    text = string.Format("{0}", "");
                }
                text += Localization.Get(crafting[i], false);
                if (crafting[i] == "")
                {
                    text += Localization.Get("Backpack", false);
                }
                if (crafting.Count > 1 && i < crafting.Count - 1)
                {
                    text += ", ";
                }
            }
            return text;
        }

        public static string ShowCraftingArea(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass != null && recipe.craftingArea != null)
                {
                    if (recipe.craftingArea.Length > 0)
                    {
                        text = Localization.Get(recipe.craftingArea, false);
                    }
                    else
                    {
                        text = Localization.Get("Backpack", false);
                    }
                }
            }
            return text;
        }

        public static string ShowItemModsCount(ItemStack itemStack)
        {
            string str = "";
            if (itemStack != null && itemStack.itemValue.Modifications.Length != 0)
            {
                str = itemStack.itemValue.Modifications.Length.ToString();
            }
            return str;
        }

        public static string ShowItemPropertyModsCount(ItemClass itemClass, int quality)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                if (itemClass.IsBlock())
                {
                    text = YE_DynamicProperties.PropertiesModSlotCount(itemClass.GetBlock().Properties, quality);
                }
                else
                {
                    text = YE_DynamicProperties.PropertiesModSlotCount(itemClass.Properties, quality);
                }
            }
            return text;
        }

        public static string ShowItemAmmo(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass.Actions.Length != 0)
                {
                    ItemValue itemValue = new ItemValue(recipe.itemValueType, false);
                    ItemActionRanged itemActionRanged = itemValue.ItemClass.Actions[0] as ItemActionRanged;
                    if (itemActionRanged != null)
                    {
                        if (itemActionRanged.MagazineItemNames != null && itemActionRanged.MagazineItemNames.Length != 0)
                        {
                            ItemClass ammoClass = ItemClass.GetItemClass(itemActionRanged.MagazineItemNames[itemValue.SelectedAmmoTypeIndex], false);
                            text = Localization.Get(ammoClass.GetItemName(), false);
                        }
                    }
                    else
                    {
                        ItemActionLauncher itemActionLauncher = itemValue.ItemClass.Actions[0] as ItemActionLauncher;
                        if (itemActionLauncher != null && itemActionLauncher.MagazineItemNames != null && itemActionLauncher.MagazineItemNames.Length != 0)
                        {
                            ItemClass ammoClass = ItemClass.GetItemClass(itemActionLauncher.MagazineItemNames[itemValue.SelectedAmmoTypeIndex], false);
                            text = Localization.Get(ammoClass.GetItemName(), false);
                        }
                    }
                }
            }
            return text;
        }

        public static string ShowItemAmmo(ItemClass itemClass, ItemStack itemStack)
        {
            string text = string.Empty;
            if (itemClass != null)
            {
                ItemActionRanged itemActionRanged = itemClass.Actions[0] as ItemActionRanged;
                if (itemActionRanged != null)
                {
                    if (itemActionRanged.MagazineItemNames != null && itemActionRanged.MagazineItemNames.Length != 0)
                    {
                        ItemClass ammoClass = ItemClass.GetItemClass(itemActionRanged.MagazineItemNames[itemStack.itemValue.SelectedAmmoTypeIndex], false);
                        text = Localization.Get(ammoClass.GetLocalizedItemName(), false);
                    }
                }
                else
                {
                    ItemActionLauncher itemActionLauncher = itemClass.Actions[0] as ItemActionLauncher;
                    if (itemActionLauncher != null && itemActionLauncher.MagazineItemNames != null && itemActionLauncher.MagazineItemNames.Length != 0)
                    {
                        ItemClass ammoClass = ItemClass.GetItemClass(itemActionLauncher.MagazineItemNames[itemStack.itemValue.SelectedAmmoTypeIndex], false);
                        text = Localization.Get(ammoClass.GetLocalizedItemName(), false);
                    }
                }
            }
            return text;
        }

        public static string ShowOutputCount(XUiController xUiController, Recipe recipe, int count)
        {
            string text = string.Empty;
            if (recipe != null && recipe.count > 1)
            {
                text = (XUiM_Recipes.GetRecipeCraftOutputCount(xUiController.xui, recipe) * count).ToString();
            }
            return text;
        }
    }
}
