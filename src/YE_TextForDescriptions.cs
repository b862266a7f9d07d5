/*
 * Turns challenge-objective text and item, stack or recipe data into display strings and icon
 * names for the UI. The challenge helpers first strip a markup tag pair from the text. They then
 * test it against localized phrases with Contains, in a fixed order where the first match wins.
 * GetItemIcon tries GetItemName to pull out an item name and match it against ItemClass.itemNames,
 * and falls back to GetChallengeIcon when no name comes out. Each other method reads one
 * ItemClass, ItemStack, Recipe or window controller. It returns a localized label, count or
 * property value, and an empty string, a fixed default or null when the input or data is missing.
 * The only shared state is the static formatter field; no method changes it, so call order does
 * not matter.
 */
using System;
using System.Collections.Generic;

namespace IxvaVan
{
    /// <summary>
    /// Every member is static, and the class holds no per-instance state.
    /// </summary>
    internal class YE_TextForDescriptions
    {
        /// <summary>
        /// Returns an icon name for a challenge line, or an empty string when nothing matches. When
        /// GetItemName extracts an item name, the first entry of ItemClass.itemNames whose
        /// localized name equals it is returned, with colons removed. During that scan, an
        /// extracted name equal to the localized magazine label yields the magazine icon as soon as
        /// an entry fails to match. When no item name is extracted, GetChallengeIcon decides.
        /// </summary>
        public static string GetItemIcon(string text)
        {
            // Colons are removed before any matching, so the keyword tests in GetItemName and
            // GetChallengeIcon both work on colon-free text.
            text = text.Replace(":", "");
            string itemText = GetItemName(text.Replace(":", ""));
            // An empty result means none of GetItemName's action phrases matched, so the item scan
            // is skipped.
            if (!string.IsNullOrEmpty(itemText))
            {
                List<String> itemNames = ItemClass.itemNames;
                // An empty name list skips the scan and ends with an empty result.
                if (itemNames.Count > 0)
                {
                    foreach (string item in itemNames)
                    {
                        // The comparison is exact and case-sensitive. The extracted name, already
                        // trimmed by GetItemName, must equal the localized name character for
                        // character.
                        string itemLocalization = Localization.Get(item, false);
                        if (itemLocalization == itemText)
                        {
                            return item.Replace(":", "");
                        }
                        else if (Localization.Get("xuiMagazine", false) == itemText.Trim())
                        {
                            // This is reached when the current entry's localized name differed and
                            // the trimmed extracted name equals the localized magazine label. With
                            // a non-empty list, the first non-matching entry triggers it.
                            return "YE_ChReadMagazines";
                        }
                    }
                }
            }
            else
            {
                // This is only reached when no item phrase matched. GetChallengeIcon runs twice
                // here, once as the test and once for the returned value.
                if (!string.IsNullOrEmpty(GetChallengeIcon(text)))
                {
                    return GetChallengeIcon(text);
                }
            }
            // This is also reached when an item name was extracted but neither the item scan nor
            // the magazine check matched. The challenge fallback is not tried on that path.
            return "";
        }

        /// <summary>
        /// Maps challenge text to an icon name with ordered Contains tests. The order is redeem,
        /// spend skill points, kill, drink from water source, scrap, meet trader, then sell, buy,
        /// quests, next trader, cure, enter biome, survive and blood moon. The first phrase found
        /// decides, so reordering the tests changes the result for text that holds several phrases.
        /// Unmatched text, or a matched group with no known detail, returns an empty string. The
        /// kill and cure groups are the exception: they have their own fallback icons.
        /// </summary>
        public static string GetChallengeIcon(string text)
        {
            // Removes the opening markup tag and its closing [-], so that localized phrases, which
            // contain no markup, can be found inside the text.
            text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);

            string objectiveRedeem = Localization.Get("challengeObjectiveRedeem", false);
            // The skill-point phrase is a format string filled with the localized any-value word.
            // It only matches text built from the same two pieces.
            string spendSkillPoints = string.Format(Localization.Get("ObjectiveSpendSkillPoints_keyword", false), Localization.Get("goAnyValue", false));
            string objectiveKill = Localization.Get("challengeObjectiveKill", false);
            string animals = Localization.Get("xuiAnimals", false);
            string zombies = Localization.Get("xuiZombies", false);
            string objectiveKillIn = Localization.Get("xuiChObjKillIn", false);
            string statDrinkWaterFromLake = Localization.Get("challengeStatDrinkWaterFromLake", false);
            string objectiveScrap = Localization.Get("challengeObjectiveScrap", false);
            string objectiveMeet = Localization.Get("challengeObjectiveMeet", false);
            string objectiveMeetAnyTrader = Localization.Get("challengeObjectiveMeetAnyTrader", false);
            string traderJen = Localization.Get("npcTraderJen", false);
            string traderBob = Localization.Get("npcTraderBob", false);
            string traderRekt = Localization.Get("npcTraderRekt", false);
            string traderHugh = Localization.Get("npcTraderHugh", false);
            string traderJoel = Localization.Get("npcTraderJoel", false);
            // Sell and buy phrases lose their colons so they still match when the text arrives
            // from GetItemIcon, which has already stripped colons.
            string objectiveSellItems = Localization.Get("challengeObjectiveSellItems", false).Replace(":", "");
            string objectiveBuyItems = Localization.Get("challengeObjectiveBuyItems", false).Replace(":", "");
            string targetAnyQuest = Localization.Get("challengeTargetAnyQuest", false);
            string targetTierCompleteQuest = Localization.Get("challengeTargetTierCompleteQuest", false);
            string questNextTrader = Localization.Get("quest_next_trader", false);
            string objectiveEnter = Localization.Get("challengeObjectiveEnter", false);
            string objectiveSurvive = Localization.Get("challengeObjectiveSurvive", false);
            string objectiveBloodMoonCompleted = Localization.Get("challengeObjectiveBloodMoonCompleted", false);
            string objectiveCure = Localization.Get("challengeObjectiveCure", false);
            // Redeem text that also contains the localized basics group name gets the completion
            // icon instead of the redeem icon.
            if (text.Contains(objectiveRedeem))
            {
                if (text.Contains(Localization.Get("challengeGroupBasics", false)))
                {
                    return "YE_ChObjectiveComplete";
                }
                return "YE_ChObjectiveRedeem";
            }
            if (text.Contains(spendSkillPoints))
            {
                return "YE_ChSpendSkillPoint";
            }
            // The plain kill phrase and the kill-in phrase both lead here. The animals and zombies
            // group words are tested before single species, so text holding both a group word and
            // a species name gets the group icon.
            if (text.Contains(objectiveKill) || text.Contains(objectiveKillIn))
            {
                if (text.Contains(animals))
                {
                    return "YE_ChHuntAnimals";
                }
                if (text.Contains(zombies))
                {
                    return "YE_ChKillZombies";
                }
                // A species is only tested after both group words fail, and the first species
                // found in this order wins.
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
                // A kill objective with no recognised target gets this generic icon rather than an
                // empty string.
                return "YE_ChZombieUnknow";
            }
            if (text.Contains(statDrinkWaterFromLake))
            {
                return "YE_ChWaterSource";
            }
            if (text.Contains(objectiveScrap))
            {
                return "YE_ChScrapItems";
            }
            if (text.Contains(objectiveMeet) || text.Contains(objectiveMeetAnyTrader))
            {
                // Trader names are tested in a fixed order, so text naming two traders takes the
                // earlier one here. Meet text with no known trader yields an empty string.
                if (text.Contains(traderBob))
                {
                    return "npc_bob";
                }
                if (text.Contains(traderJen))
                {
                    return "npc_jen";
                }
                if (text.Contains(traderHugh))
                {
                    return "npc_hugh";
                }
                if (text.Contains(traderJoel))
                {
                    return "npc_joel";
                }
                if (text.Contains(traderRekt))
                {
                    return "npc_rekt";
                }
                return "";
            }
            else
            {
                // Everything in this branch runs only when the text has no meet phrase.
                if (text.Contains(objectiveSellItems))
                {
                    return "YE_ChSell";
                }
                if (text.Contains(objectiveBuyItems))
                {
                    return "YE_ChBuy";
                }
                if (text.Contains(targetAnyQuest))
                {
                    // The any-quest and tier-quest targets share one icon.
                    return "YE_ChQuest";
                }
                if (text.Contains(targetTierCompleteQuest))
                {
                    return "YE_ChQuest";
                }
                if (text.Contains(questNextTrader))
                {
                    return "YE_ChNext";
                }
                if (text.Contains(objectiveCure))
                {
                    // The cure phrase is removed and the rest trimmed, then compared for exact
                    // equality with each localized ailment name. Any extra words left around the
                    // ailment name make every comparison fail, which leads to the default medical
                    // icon.
                    text = text.Replace(objectiveCure, "").Trim();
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
                else if (text.Contains(objectiveEnter))
                {
                    // Biome names are matched with Contains in this order. A biome not listed
                    // here, or none at all, yields an empty string.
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
                else if (text.Contains(objectiveSurvive))
                {
                    return "YE_ChSurvive";
                }
                else if (text.Contains(objectiveBloodMoonCompleted))
                {
                    return "YE_ChBloodMoon";
                }
                else
                {
                    // Text containing none of the phrases gets no icon.
                    return "";
                }
            }
        }

        /// <summary>
        /// Extracts the object of an action phrase. After markup removal, the first phrase found
        /// among craft, place, upgrade, gather, harvest, hold, use and wear is deleted and the rest
        /// is trimmed. Example: the localized craft word, a space and an item name give back just
        /// the item name. When no phrase is found it returns an empty string, which GetItemIcon
        /// reads as "not an item objective".
        /// </summary>
        public static string GetItemName(string text)
        {
            text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);

            string craftAction = Localization.Get("lblContextActionCraft", false);
            string worldPrefabsPlace = Localization.Get("xuiWorldPrefabsPlace", false);
            string objectiveUpgrade = Localization.Get("challengeObjectiveUpgrade", false);
            string objectiveGather = Localization.Get("challengeObjectiveGather", false);
            string objectiveHarvest = Localization.Get("challengeObjectiveHarvest", false);
            string objectiveHold = Localization.Get("challengeObjectiveHold", false);
            string objectiveUse = Localization.Get("challengeObjectiveUse", false);
            string objectiveWear = Localization.Get("challengeObjectiveWear", false);
            // The first phrase found wins. A line holding two action phrases has only the earlier
            // one in this order removed, and the other stays in the returned name.
            if (text.Contains(craftAction))
            {
                // Replace removes every occurrence of the phrase, not only the first, and Trim
                // drops the spaces left around it.
                return text.Replace(craftAction, string.Empty).Trim();
            }
            else if (text.Contains(worldPrefabsPlace))
            {
                return text.Replace(worldPrefabsPlace, string.Empty).Trim();
            }
            else if (text.Contains(objectiveUpgrade))
            {
                return text.Replace(objectiveUpgrade, string.Empty).Trim();
            }
            else if (text.Contains(objectiveGather))
            {
                return text.Replace(objectiveGather, string.Empty).Trim();
            }
            else if (text.Contains(objectiveGather))
            {
                return text.Replace(objectiveGather, string.Empty).Trim();
            }
            else if (text.Contains(objectiveHarvest))
            {
                return text.Replace(objectiveHarvest, string.Empty).Trim();
            }
            else if (text.Contains(objectiveHold))
            {
                return text.Replace(objectiveHold, string.Empty).Trim();
            }
            else if (text.Contains(objectiveUse))
            {
                return text.Replace(objectiveUse, string.Empty).Trim();
            }
            else if (text.Contains(objectiveWear))
            {
                return text.Replace(objectiveWear, string.Empty).Trim();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns a short localized label for the kind of objective in the text. It uses the same
        /// markup stripping and first-match-wins Contains tests as the icon lookup, but covers more
        /// phrases. Most branches return the matched phrase itself. Some return a related label
        /// instead: the skill-points word, the challenges label, a trader name, or the enter phrase
        /// joined to a biome name. Unmatched text gives an empty string.
        /// </summary>
        public static string GetObjetive(string text)
        {
            text = text.Replace("[DECEA3]", string.Empty).Replace("[-]", string.Empty);

            string craftAction = Localization.Get("lblContextActionCraft", false);
            string worldPrefabsPlace = Localization.Get("xuiWorldPrefabsPlace", false);
            string objectiveUpgrade = Localization.Get("challengeObjectiveUpgrade", false);
            string objectiveCure = Localization.Get("challengeObjectiveCure", false);
            string objectiveGather = Localization.Get("challengeObjectiveGather", false);
            string objectiveHarvest = Localization.Get("challengeObjectiveHarvest", false);
            string objectiveHold = Localization.Get("challengeObjectiveHold", false);
            string objectiveUse = Localization.Get("challengeObjectiveUse", false);
            string objectiveWear = Localization.Get("challengeObjectiveWear", false);
            string targetAnyChallenge = Localization.Get("challengeTargetAnyChallenge", false);
            string objectiveRedeem = Localization.Get("challengeObjectiveRedeem", false);
            string objectiveComplete = Localization.Get("challengeObjectiveComplete", false);
            string statDrinkWaterFromLake = Localization.Get("challengeStatDrinkWaterFromLake", false);
            string statHomerunDerby = Localization.Get("challengeStatHomerunDerby", false);
            string objectiveEnter = Localization.Get("challengeObjectiveEnter", false);
            string objectiveKill = Localization.Get("challengeObjectiveKill", false);
            string objectiveKillIn = Localization.Get("xuiChObjKillIn", false);
            string objectiveMeet = Localization.Get("challengeObjectiveMeet", false);
            string objectiveMeetAnyTrader = Localization.Get("challengeObjectiveMeetAnyTrader", false);
            string traderJen = Localization.Get("npcTraderJen", false);
            string traderBob = Localization.Get("npcTraderBob", false);
            string traderRekt = Localization.Get("npcTraderRekt", false);
            string traderHugh = Localization.Get("npcTraderHugh", false);
            string traderJoel = Localization.Get("npcTraderJoel", false);
            string targetAnyQuest = Localization.Get("challengeTargetAnyQuest", false);
            string targetTierCompleteQuest = Localization.Get("challengeTargetTierCompleteQuest", false);
            string questNextTrader = Localization.Get("quest_next_trader", false);
            string objectiveScrap = Localization.Get("challengeObjectiveScrap", false);
            string spendSkillPoints = string.Format(Localization.Get("ObjectiveSpendSkillPoints_keyword", false), Localization.Get("goAnyValue", false));
            string objectiveSurvive = Localization.Get("challengeObjectiveSurvive", false);
            string objectiveSellItems = Localization.Get("challengeObjectiveSellItems", false);
            string objectiveBuyItems = Localization.Get("challengeObjectiveBuyItems", false);
            // The open-window phrase is the window keyword formatted with the localized challenges
            // label. The inner Format with a lone {0} passes that label through unchanged.
            string openChallengesWindow = string.Format(Localization.Get("ObjectiveOpenWindow_keyword", false), string.Format("{0}", Localization.Get("xuiChallenges", false)));
            string objectiveBloodMoonCompleted = Localization.Get("challengeObjectiveBloodMoonCompleted", false);
            string objectiveTwitchEnabled = Localization.Get("challengeObjectiveTwitchEnabled", false);
            string objectiveTwitchEnableExtras = Localization.Get("challengeObjectiveTwitchEnableExtras", false);
            string objectiveTwitchHelperRewards = Localization.Get("challengeObjectiveTwitchHelperRewards", false);
            string objectiveTwitchChannelPointRedeems = Localization.Get("challengeObjectiveTwitchChannelPointRedeems", false);
            string objectiveTwitchVotesCompleted = Localization.Get("challengeObjectiveTwitchVotesCompleted", false);
            string objectiveTwitchPimpPotRewarded = Localization.Get("challengeObjectiveTwitchPimpPotRewarded", false);
            string objectiveTwitchBitPotRewarded = Localization.Get("challengeObjectiveTwitchBitPotRewarded", false);
            string objectiveTwitchBossHordesDefeated = Localization.Get("challengeObjectiveTwitchBossHordesDefeated", false);
            string objectiveTwitchGoodActions = Localization.Get("challengeObjectiveTwitchGoodActions", false);
            string objectiveTwitchBadActions = Localization.Get("challengeObjectiveTwitchBadActions", false);
            // Each test is Contains on the whole line, so the order of the tests decides which
            // label wins when the text holds more than one phrase.
            if (text.Contains(craftAction))
            {
                return craftAction;
            }
            else if (text.Contains(worldPrefabsPlace))
            {
                return worldPrefabsPlace;
            }
            else if (text.Contains(objectiveUpgrade))
            {
                return objectiveUpgrade;
            }
            else if (text.Contains(objectiveCure))
            {
                return objectiveCure;
            }
            else if (text.Contains(objectiveGather))
            {
                return objectiveGather;
            }
            else if (text.Contains(objectiveGather))
            {
                return objectiveGather;
            }
            else if (text.Contains(objectiveHarvest))
            {
                return objectiveHarvest;
            }
            else if (text.Contains(objectiveHold))
            {
                return objectiveHold;
            }
            else if (text.Contains(objectiveUse))
            {
                return objectiveUse;
            }
            else if (text.Contains(objectiveWear))
            {
                return objectiveWear;
            }
            else if (text.Contains(targetAnyChallenge))
            {
                return targetAnyChallenge;
            }
            else if (text.Contains(objectiveRedeem))
            {
                return objectiveRedeem;
            }
            else if (text.Contains(objectiveComplete))
            {
                return objectiveComplete;
            }
            else if (text.Contains(statDrinkWaterFromLake))
            {
                return statDrinkWaterFromLake;
            }
            else if (text.Contains(statHomerunDerby))
            {
                return statHomerunDerby;
            }
            else if (text.Contains(objectiveEnter))
            {
                // The enter phrase is joined by one space to the first biome name found. A biome
                // outside this list leaves just the enter phrase.
                if (text.Contains(Localization.Get("biome_burnt_forest", false)))
                {
                    return objectiveEnter + " " + Localization.Get("biome_burnt_forest", false);
                }
                else if (text.Contains(Localization.Get("biome_desert", false)))
                {
                    return objectiveEnter + " " + Localization.Get("biome_desert", false);
                }
                else if (text.Contains(Localization.Get("biome_pine_forest", false)))
                {
                    // Two pine-forest localization keys are tried in turn, so text using either
                    // one matches.
                    return objectiveEnter + " " + Localization.Get("biome_pine_forest", false);
                }
                else if (text.Contains(Localization.Get("biome_pineforest", false)))
                {
                    return objectiveEnter + " " + Localization.Get("biome_pineforest", false);
                }
                else if (text.Contains(Localization.Get("biome_snow", false)))
                {
                    return objectiveEnter + " " + Localization.Get("biome_snow", false);
                }
                else if (text.Contains(Localization.Get("biome_wasteland", false)))
                {
                    return objectiveEnter + " " + Localization.Get("biome_wasteland", false);
                }
                else
                {
                    return objectiveEnter;
                }
            }
            else if (text.Contains(objectiveKill) || text.Contains(objectiveKillIn))
            {
                // Kill-in text still returns the plain kill phrase, so both kill forms share one
                // label.
                return objectiveKill;
            }
            else if (text.Contains(objectiveMeet) || text.Contains(objectiveMeetAnyTrader))
            {
                // Trader names are tested in the same order as in GetChallengeIcon, and the
                // matched name itself is returned.
                if (text.Contains(traderBob))
                {
                    return traderBob;
                }
                else if (text.Contains(traderJen))
                {
                    return traderJen;
                }
                else if (text.Contains(traderHugh))
                {
                    return traderHugh;
                }
                else if (text.Contains(traderJoel))
                {
                    return traderJoel;
                }
                else if (text.Contains(traderRekt))
                {
                    return traderRekt;
                }
                else
                {
                    // Meet text with no known trader name gets the generic trader label here,
                    // whereas GetChallengeIcon returns an empty string in that case.
                    return Localization.Get("xuiTrader", false);
                }
            }
            else if (text.Contains(targetAnyQuest))
            {
                return targetAnyQuest;
            }
            else if (text.Contains(targetTierCompleteQuest))
            {
                return targetTierCompleteQuest;
            }
            else if (text.Contains(questNextTrader))
            {
                return questNextTrader;
            }
            else if (text.Contains(objectiveScrap))
            {
                return objectiveScrap;
            }
            else if (text.Contains(spendSkillPoints))
            {
                // Skill-point objectives are labelled with the localized skill-points word, not
                // with the formatted phrase that matched.
                return Localization.Get("xuiSkillPoints", false);
            }
            else if (text.Contains(objectiveSurvive))
            {
                return objectiveSurvive;
            }
            else if (text.Contains(objectiveSellItems))
            {
                // Sell, blood-moon and buy phrases are matched with any colons they contain, but
                // returned with their colons removed.
                return objectiveSellItems.Replace(":", "");
            }
            else if (text.Contains(objectiveBloodMoonCompleted))
            {
                return objectiveBloodMoonCompleted.Replace(":", "");
            }
            else if (text.Contains(objectiveBuyItems))
            {
                return objectiveBuyItems.Replace(":", "");
            }
            else if (text.Contains(openChallengesWindow))
            {
                return Localization.Get("xuiChallenges", false);
            }
            else if (text.Contains(objectiveTwitchEnabled))
            {
                // Each of the remaining phrases returns itself when found.
                return objectiveTwitchEnabled;
            }
            else if (text.Contains(objectiveTwitchEnableExtras))
            {
                return objectiveTwitchEnableExtras;
            }
            else if (text.Contains(objectiveTwitchHelperRewards))
            {
                return objectiveTwitchHelperRewards;
            }
            else if (text.Contains(objectiveTwitchChannelPointRedeems))
            {
                return objectiveTwitchChannelPointRedeems;
            }
            else if (text.Contains(objectiveTwitchVotesCompleted))
            {
                return objectiveTwitchVotesCompleted;
            }
            else if (text.Contains(objectiveTwitchPimpPotRewarded))
            {
                return objectiveTwitchPimpPotRewarded;
            }
            else if (text.Contains(objectiveTwitchBitPotRewarded))
            {
                return objectiveTwitchBitPotRewarded;
            }
            else if (text.Contains(objectiveTwitchBossHordesDefeated))
            {
                return objectiveTwitchBossHordesDefeated;
            }
            else if (text.Contains(objectiveTwitchGoodActions))
            {
                return objectiveTwitchGoodActions;
            }
            else if (text.Contains(objectiveTwitchBadActions))
            {
                return objectiveTwitchBadActions;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Shortens text longer than the controller's stat_max_char attribute to that many
        /// characters and appends three dots. Example: with a limit of 20, a 25-character string
        /// becomes its first 20 characters plus "...", 23 in all. A string of exactly 20 comes back
        /// unchanged, and null or empty text is returned as it came in.
        /// </summary>
        public static string LimitCharacter(XUiController xUiController, string text)
        {
            string value = text;
            if (!string.IsNullOrEmpty(value))
            {
                // The limit is read from the controller's attributes on every call, with 20 passed
                // as the fallback value.
                int getMaxChar = YE_Attributes.ShowIntAttributes(xUiController, "stat_max_char", 20);
                if (value.Length > getMaxChar)
                {
                    // The dots add three characters past the limit, so the shown text can be up to
                    // the limit plus three long.
                    text = value.Substring(0, getMaxChar) + "...";
                }
                else
                {
                    text = value;
                }
            }
            return text;
        }

        /// <summary>
        /// Reads the ShapeTexture property, from the block's properties for blocks and from the
        /// item's own properties otherwise, with ui_sprite_empty passed as the fallback. A null
        /// item class also gives ui_sprite_empty.
        /// </summary>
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

        /// <summary>
        /// Uses the same block-or-item property source as GetTextureBackground, but reads through
        /// PropertiesBookBackground. A null class gives an empty string.
        /// </summary>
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

        /// <summary>
        /// For an item whose Unlocks names a progression, shows the local player's level in it as
        /// level/max. Once the level reaches the maximum it shows the localized completed text
        /// instead. Example: level 3 of max 5 gives "3/5", and level 5 gives the completed text. An
        /// empty Unlocks or an unknown progression gives an empty string.
        /// </summary>
        public static string ShowCraftingSkillBook(XUiC_ItemInfoWindow __instance)
        {
            string text = string.Empty;
            if (__instance.itemClass != null && __instance.itemClass.Unlocks != "")
            {
                // The progression is looked up by the item's Unlocks string on the player entity
                // of the window's UI.
                ProgressionValue progressionValue = __instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.itemClass.Unlocks);
                if (progressionValue != null)
                {
                    // Greater-or-equal makes a level above the maximum show as completed rather
                    // than something like "6/5".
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

        /// <summary>
        /// Only the first repair tool is shown, as the string of its Value. A null or empty repair
        /// list gives an empty string.
        /// </summary>
        public static string ShowRepairTools(ItemClass itemClass)
        {
            string result = string.Empty;
            if (itemClass != null && itemClass.RepairTools != null && itemClass.RepairTools.Length > 0)
            {
                result = itemClass.RepairTools[0].Value.ToString();
            }
            return result;
        }

        /// <summary>
        /// Works for blocks only and returns a slot count. If the block declares a LootList
        /// property, the result is the named loot container's two size components multiplied, so a
        /// 6 by 8 container shows 48. Otherwise it is whatever
        /// YE_ItemOthersReturn.GetLootContainerSize reports for the item name. Non-blocks, unknown
        /// loot lists and a null lookup give an empty string.
        /// </summary>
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
                    // The lookup runs twice, once as the null test and once for the value.
                    text = YE_ItemOthersReturn.GetLootContainerSize(itemName);
                }
            }
            return text;
        }

        /// <summary>
        /// Localizes the key "TypeName" followed by the first group name with slashes and spaces
        /// removed. Example: a group "Tools/Traps" gives the key TypeNameToolsTraps. An item class
        /// with no groups gives an empty string.
        /// </summary>
        public static string ShowRecipeItemType(ItemClass itemClass, Recipe recipe)
        {
            string text = string.Empty;
            if (itemClass != null && itemClass.Groups.Length != 0)
            {
                string groupName = itemClass.Groups[0];
                if (itemClass.IsBlock())
                {
                    // For blocks, the item class's group is replaced by the first group name of
                    // the Block.list entry indexed by the recipe's output type.
                    groupName = Block.list[recipe.itemValueType].GroupNames[0];
                }
                text = Localization.Get("TypeName" + groupName.Replace("/", "").Replace(" ", ""), false);
            }
            return text;
        }

        /// <summary>
        /// Same key building as ShowRecipeItemType, but the block index comes from the item value's
        /// type instead of a recipe.
        /// </summary>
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

        /// <summary>
        /// Blocks are read through their block properties and other items through their own, both
        /// handed to YE_DynamicProperties.PropertiesItemType. A null class gives an empty string.
        /// </summary>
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

        /// <summary>
        /// Starts from the localized unknown-material text and replaces it with the localization of
        /// the material's forge category when one is set. A null class, a missing material or an
        /// empty category all show the unknown text.
        /// </summary>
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

        /// <summary>
        /// Fills the localized tool-required format with the crafting tool's name. A null recipe,
        /// or a tool id that resolves to no item class, gives an empty string.
        /// </summary>
        public static string ShowCraftingTools(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.craftingToolType);
                if (itemClass != null)
                {
                    // Block tools take their name from the Block.list entry at the same id, and
                    // other tools use the item's localized name.
                    string toolName = itemClass.IsBlock() ? Block.list[itemClass.Id].GetLocalizedBlockName() : itemClass.GetLocalizedItemName();
                    string format = Localization.Get("xuiToolRequired", false);
                    text = string.Format(format, toolName);
                }
            }
            return text;
        }

        /// <summary>
        /// Blocks are read through their block properties and other items through their own, via
        /// PropertiesUnlockedBy. A null class gives an empty string.
        /// </summary>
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

        /// <summary>
        /// Builds one line: a leading newline, the group-name label, a colon and a space, then each
        /// localized group name with ", " between them. Example: two groups give the newline, the
        /// label, ": ", the first name, ", " and the second name. An empty group array leaves the
        /// result empty. An empty entry adds no name but still gets its separator.
        /// </summary>
        public static string ShowGroupName(ItemClass itemClass)
        {
            string name = string.Empty;
            if (itemClass != null)
            {
                // Blocks report the block's GroupNames, and other items report their Groups.
                string[] groupNames = (!itemClass.IsBlock()) ? itemClass.Groups : itemClass.GetBlock().GroupNames;
                for (int i = 0; i < groupNames.Length; i++)
                {
                    if (groupNames.Length != 0 && i == 0)
                    {
                        // This is written only on the first pass, so it resets the result and puts
                        // the label before any names.
                        name = string.Format("\n{0}: {1}", YE_Localization.IsGroupName, "");
                    }
                    if (!string.IsNullOrEmpty(groupNames[i]))
                    {
                        name += YE_Localization.GroupName(groupNames[i]);
                    }
                    // A separator follows every entry except the last, so a single group gets
                    // none.
                    if (groupNames.Length > 1 && i < groupNames.Length - 1)
                    {
                        name += ", ";
                    }
                }
            }
            return name;
        }

        /// <summary>
        /// Unlike the other property readers, this returns null rather than an empty string for a
        /// null item class, so callers must handle null.
        /// </summary>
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

        /// <summary>
        /// Formats three ints, taken in order as reference, value and total, into "value/total". A
        /// value below the reference is wrapped in one color tag and a value above it in another;
        /// an equal value is left plain. The closing [-] ends the tag right after the value, so the
        /// "/total" part is never colored. Example: (5, 3, 10) gives the first tag around 3
        /// followed by "/10", and (5, 5, 10) gives "5/10".
        /// </summary>
        public static readonly CachedStringFormatter<int, int, int> groupLevelFormatter = new CachedStringFormatter<int, int, int>((int _i3, int _i1, int _i2) => _i1 < _i3 ? "[cc1111]" + _i1.ToString() + "[-]/" + _i2.ToString() : ((_i1 > _i3) ? "[11cc11]" + _i1.ToString() + "[-]/" + _i2.ToString() : _i1.ToString() + "/" + _i2.ToString()));

        /// <summary>
        /// Localizes QualityOrder_ followed by the crafting window's selected tier, so tier 3 gives
        /// the key QualityOrder_3. Only recipes whose output item shows a quality bar produce text.
        /// </summary>
        public static string ShowQualityName(XUiC_CraftingInfoWindow __instance, Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null && recipe.GetOutputItemClass().ShowQualityBar)
            {
                int selectedCraftingTier = __instance.SelectedCraftingTier;
                // A tier of zero or below gives no text.
                if (selectedCraftingTier > 0)
                {
                    text = Localization.Get("QualityOrder_" + selectedCraftingTier, false);
                }
            }
            return text;
        }

        /// <summary>
        /// Uses the same key pattern with the stack's own quality. A null stack or quality 0 gives
        /// an empty string.
        /// </summary>
        public static string ShowQualityName(ItemStack itemStack)
        {
            string text = string.Empty;
            if (itemStack != null && itemStack.itemValue.Quality > 0)
            {
                text = Localization.Get("QualityOrder_" + itemStack.itemValue.Quality, false);
            }
            return text;
        }

        /// <summary>
        /// The quality comes from YE_ItemModQuality.ModQualityValue on the recipe's output item
        /// class. A value below 1 gives an empty string.
        /// </summary>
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

        /// <summary>
        /// Only the stack is tested, for null and for being empty. The quality is read from the
        /// item class passed in separately.
        /// </summary>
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

        /// <summary>
        /// Returns the localized description with blank-line runs collapsed. For non-blocks that
        /// unlock another item class, that class's description is appended after a blank line.
        /// Blocks never get the unlock text. A missing key leaves that part empty.
        /// </summary>
        public static string ShowItemInfoDescription(ItemClass itemClass)
        {
            string text = string.Empty;
            if (itemClass == null)
                return text;

            if (itemClass.IsBlock())
            {
                // Blocks take their description key from the Block.list entry at the item's id.
                string key = Block.list[itemClass.Id].DescriptionKey;
                if (Localization.Exists(key, false))
                {
                    // Replacing triple newlines with doubles, then doubles with singles, turns a
                    // run of two or three into one. Example: "A\n\n\nB" becomes "A\n\nB" and then
                    // "A\nB". A run of four ends as two.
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
                  // The unlocked class's description is appended without an existence check and
                  // without collapsing its blank lines.
                  text = text + "\n\n" + Localization.Get(itemClassUnlock.DescriptionKey, false);
                }
            }

            return text;
        }

        /// <summary>
        /// Gives the same content as ShowItemInfoDescription, but each localized description gets a
        /// two-part heading: the localized council hover text in one color, then the
        /// item-description label and a colon in another. If the item's own key is missing, the
        /// unlock description is still appended after a blank line, with no heading.
        /// </summary>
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

        /// <summary>
        /// The recipe's output item class is looked up by its item value type. Block descriptions
        /// come from Block.list and item descriptions from GetItemDescriptionKey, and no unlock
        /// text is appended. A null recipe, an unknown class or a missing key gives an empty
        /// string.
        /// </summary>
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

        /// <summary>
        /// Tooltip form of ShowCraftingInfoDescription: the same two-part colored heading is placed
        /// before whichever description is found.
        /// </summary>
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

        /// <summary>
        /// The item class is only tested for null. The text comes from
        /// YE_ItemOthersReturn.GetDescriptionNew, keyed by the given item name, and an empty lookup
        /// leaves an empty string.
        /// </summary>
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

        /// <summary>
        /// Property-based overload: blocks are read through their block properties and other items
        /// through their own, via PropertiesIsFoundIn.
        /// </summary>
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

        /// <summary>
        /// Uses the same null gate as the named ShowIsFoundIn overload. The tool text comes from
        /// YE_ItemOthersReturn.GetUsedTools for the given name.
        /// </summary>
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

        /// <summary>
        /// Shows the whole stack's burn time as mm:ss, followed by the localized seconds suffix.
        /// The fuel value of the stack's item type is multiplied by the stack count. Example: fuel
        /// value 15 and count 10 give 150, which is 150/60 = 2 minutes and 150 % 60 = 30, shown as
        /// "02:30". A fuel value of zero or less gives an empty string.
        /// </summary>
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
                    // Minutes are padded to two digits but not capped, so 6000 gives "100:00".
                    string time = string.Format("{0}:{1}", ((int)(burnTime / 60f)).ToString("00"), ((int)(burnTime % 60f)).ToString("00"));
                    text = time + YE_Localization.IsTimeSecondsName;
                }
            }
            return text;
        }

        /// <summary>
        /// Whenever the list is non-empty, the incoming text is discarded: the first pass resets it
        /// to empty, then each area key is localized and appended with ", " between entries. An
        /// empty list returns the incoming text unchanged.
        /// </summary>
        public static string ShowCraftingArea(string text, List<string> crafting)
        {
            for (int i = 0; i < crafting.Count; i++)
            {
                if (crafting.Count > 0 && i == 0)
                {
                    text = string.Format("{0}", "");
                }
                text += Localization.Get(crafting[i], false);
                // An empty area key also gets the localized Backpack label, appended after the
                // localization of the empty key.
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

        /// <summary>
        /// Collects the distinct crafting areas of all recipes that produce this stack's item type,
        /// in the order the recipes are listed. It skips recipes with a null area, the assembly
        /// area in any letter case, and wildcard forge-category recipes, then joins the areas
        /// through the list overload. A stack with no matching recipe gives an empty string.
        /// </summary>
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
                // The list's Contains keeps each area only once even when several recipes share
                // it. That check is exact and case-sensitive, unlike the assembly test.
                if (recipe.craftingArea != null && recipe.itemValueType == itemStack.itemValue.type && !recipe.craftingArea.EqualsCaseInsensitive("assembly") && !recipe.wildcardForgeCategory && !craftingAreas.Contains(recipe.craftingArea))
                {
                    craftingAreas.Add(recipe.craftingArea);
                }
            }
            text = ShowCraftingArea(craftingAreas);
            return text;
        }

        /// <summary>
        /// Joins areas the same way as the overload that takes starting text, but begins from an
        /// empty string, so an empty list gives an empty result.
        /// </summary>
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

        /// <summary>
        /// An empty area string shows the Backpack label. A null recipe, an unknown output item or
        /// a null area gives an empty string.
        /// </summary>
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

        /// <summary>
        /// Returns the length of the item value's Modifications array as text, and an empty string
        /// when that length is zero.
        /// </summary>
        public static string ShowItemModsCount(ItemStack itemStack)
        {
            string str = "";
            if (itemStack != null && itemStack.itemValue.Modifications.Length != 0)
            {
                str = itemStack.itemValue.Modifications.Length.ToString();
            }
            return str;
        }

        /// <summary>
        /// Block or item properties are passed, together with the quality, to
        /// YE_DynamicProperties.PropertiesModSlotCount.
        /// </summary>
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

        /// <summary>
        /// Names the ammo of the recipe's output weapon. The first action is tried as a ranged
        /// action, then as a launcher, and the magazine item at the selected ammo index has its
        /// item name localized. An output item whose first action is neither kind, or that has no
        /// magazine list, gives an empty string.
        /// </summary>
        public static string ShowItemAmmo(Recipe recipe)
        {
            string text = string.Empty;
            if (recipe != null)
            {
                ItemClass itemClass = ItemClass.GetForId(recipe.itemValueType);
                if (itemClass.Actions.Length != 0)
                {
                    // A fresh ItemValue of the output type supplies the selected ammo index.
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

        /// <summary>
        /// Stack overload: the ammo index comes from the given stack. The string passed to
        /// Localization.Get is the ammo class's localized name, whereas the recipe overload passes
        /// the raw item name.
        /// </summary>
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

        /// <summary>
        /// Only recipes that yield more than one item per craft show a number: the per-craft output
        /// from XUiM_Recipes.GetRecipeCraftOutputCount times count. Example: an output of 3 crafted
        /// 4 times shows "12", and a single-item recipe shows nothing.
        /// </summary>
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
