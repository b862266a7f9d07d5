/*
 * Extends three game UI controllers with extra XUi binding names by attaching Harmony postfixes to
 * their GetBindingValue methods. Each postfix runs after the game's own lookup and compares the
 * requested binding name against its own names. On a match it writes a display string into the ref
 * value parameter and sets the result to true; names it does not recognise pass through unchanged.
 * The skill crafting entry gets current and next quality sprites. The skill entry gets colors,
 * flags, titles, widths and fill amounts, derived from the entry's progression class and the local
 * player's progression. The trader entry gets count, name, price, quality and unlock strings for
 * the item in its slot, with colors and sprite keys partly looked up through YE_Attributes and
 * completion values computed by YE_SkillPoint_Cost.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using HarmonyLib;
using Platform;
using UnityEngine;
using IxvaVan.ModConditions;

namespace IxvaVan.PatchAddBinding
{
    /// <summary>
    /// Patches XUiC_SkillCraftingInfoEntry.GetBindingValue so crafting info rows can show the
    /// quality sprite of the current tier and of the one after it.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_SkillCraftingInfoEntry))]
    [HarmonyPatch("GetBindingValue")]
    class AddBinding_SkillCraftingInfoEntry
    {

        /// <summary>
        /// Harmony binds __instance and __result by convention and the other parameters by name, so
        /// _value and _bindingName must keep the original method's parameter names. Because they
        /// are ref, assigning _value replaces the string the game returns for the binding.
        /// </summary>
        [HarmonyPostfix]
        static void Postfix(XUiC_SkillCraftingInfoEntry __instance, ref bool __result, ref string _value, ref string _bindingName)
        {
            // A null binding name leaves the game's own value and result untouched.
            if (_bindingName != null)
            {
                // The player is resolved once for both branches. hasData gates every access to
                // Data, so an entry without data yields an empty string instead of a lookup.
                bool hasData = __instance.Data != null;
                EntityPlayerLocal entityPlayer = __instance.xui.playerUI.entityPlayer;
                string text = string.Empty;

                // The tier comes from Data.GetQualityLevel applied to the player's level in the
                // progression named by Data.Owner; a tier of 3 becomes the sprite name
                // QualitySprite_3.
                if(_bindingName == "qualitysprite")
                {
                    if(hasData)
                    {
                        string q = __instance.Data.GetQualityLevel(entityPlayer.Progression.GetProgressionValue(__instance.Data.Owner.Name).Level).ToString();
                        text = "QualitySprite_" + q;
                    }
                    else
                    {
                        text = "";
                    }
                    _value = text;
                    __result = true;
                }

                // Shows the sprite of the tier after the current one. With QualityStarts holding 5
                // entries, tier 2 becomes QualitySprite_3. Tier 5 fails the bound check and text
                // keeps its empty initial value, so the last tier shows no next sprite.
                if (_bindingName == "qualityspritenext")
                {
                    if (hasData)
                    {
                        int q = __instance.Data.GetQualityLevel(entityPlayer.Progression.GetProgressionValue(__instance.Data.Owner.Name).Level);
                        if (q < __instance.Data.QualityStarts.Length)
                        {
                            q += 1;
                            text = "QualitySprite_" + q.ToString();
                        }
                    }
                    else
                    {
                        text = "";
                    }
                    _value = text;
                    __result = true;
                }

            }
        }
     }
    
    /// <summary>
    /// Patches XUiC_SkillEntry.GetBindingValue with the binding names used by skill list rows. Each
    /// branch starts from a default string, refines it from the entry's Skill and ProgressionClass,
    /// and sets __result to true once its name matches.
    /// </summary>
    [HarmonyPatch(typeof(XUiC_SkillEntry))]
    class AddBinding_SkillEntry
    {
        /// <summary>
        /// The parameter names value and bindingName follow this original method's signature, which
        /// Harmony needs in order to inject them by name.
        /// </summary>
        [HarmonyPatch("GetBindingValue")]
        [HarmonyPostfix]
        static void Postfix(XUiC_SkillEntry __instance, ref bool __result, ref string value, ref string bindingName)
        {
            // Every block below is a separate if rather than an else-if; since the names all
            // differ, at most one block writes value per call.
            if (bindingName != null)
            {
                string text = string.Empty;

                // Picks the row tint by priority. Selection wins over hover, and only an idle row
                // falls back to a background color, which differs for attribute headers and all
                // other rows. Each color is looked up through YE_Attributes by key, with an RGBA
                // literal passed alongside it.
                if(bindingName == "hoverspriteone")
                {
                    if(__instance.IsSelected)
                    {
                        text = YE_Attributes.ShowStringAttributes(__instance, "selected_sprite_color", "140,131,100,255");
                    }
                    else
                    {
                        if(__instance.IsHovered)
                        {
                            text = YE_Attributes.ShowStringAttributes(__instance, "hover_sprite_color", "128,128,128,255");
                        }
                        else
                        {
                            if (__instance.Skill != null && __instance.Skill.ProgressionClass.IsAttribute)
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "title_background_sprite_color", "140,131,100,255");
                            }
                            else
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "background_sprite_color", "160,160,160,255");
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }

                // Shows the localized not-available text unless a skill is present, in which case
                // the raw NameKey is returned without being localized.
                if(bindingName == "newrequiredskill")
                {
                    text = Localization.Get("xuiNA", false);

                    if (__instance.Skill != null)
                        text = __instance.Skill.ProgressionClass.NameKey;

                    value = text;
                    __result = true;
                }

                // bool.ToString yields True or False capitalized, while the no-skill default is
                // the lowercase literal false.
                if (bindingName == "hasattributetitle")
                {
                    text = "false"; 

                    if(__instance.Skill != null)
                        text = __instance.Skill.ProgressionClass.IsAttribute.ToString();

                    value = text;
                    __result = true;
                }

                // Returns false for a missing skill or for a skill class that is not a book, and
                // true for every other class, such as attributes, perks and books.
                if (bindingName == "notskillmilestone")
                {
                    if(__instance.Skill == null)
                    {
                        text = "false";
                    }
                    else if (__instance.Skill.ProgressionClass.IsSkill && !__instance.Skill.ProgressionClass.IsBook)
                    {
                        text = "false";
                    }
                    else
                    {
                        text = "true";
                    }
                    value = text;
                    __result = true;
                }

                // Applies the notskillmilestone test and additionally returns false for
                // attributes, so only the remaining classes produce true.
                if (bindingName == "notskillmilestonesquare")
                {
                    if (__instance.Skill == null)
                    {
                        text = "false";
                    }
                    else if (__instance.Skill.ProgressionClass.IsSkill && !__instance.Skill.ProgressionClass.IsBook)
                    {
                        text = "false";
                    }
                    else if (__instance.Skill.ProgressionClass.IsAttribute)
                    {
                        text = "false";
                    }
                    else
                    {
                        text = "true";
                    }
                    value = text;
                    __result = true;
                }

                // Defaults to true, so entries missing a skill, class, icon or name count as not
                // skills.
                if (bindingName == "notskills")
                {
                    text = "true";
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass != null && __instance.Skill.ProgressionClass.Icon != null && __instance.Skill.ProgressionClass.Name != "")
                    {
                        // For a complete entry the result is the negation of whether NameKey
                        // contains hiddenSkill, ignoring case, so hidden entries yield False and
                        // all others True.
                        text = (!__instance.Skill.ProgressionClass.NameKey.ContainsCaseInsensitive("hiddenSkill")).ToString();
                    }
                    value = text;
                    __result = true;
                }

                

                // Colors a perk row by the group of its parent. The combat parents map to one
                // color key. The general, survival, athletics and influence parents map to a
                // second. The scavenging, construction, recovery, stealth and craftsmanship
                // parents map to a third. Comparisons ignore case and each parent name appears in
                // only one list. Perks under any other parent, and non-perk entries, keep the
                // 0,0,0,1 default.
                if (bindingName == "skillperksgroupscolor")
                {
                    text = "0,0,0,1";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            if (__instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillPerceptionCombat") || 
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillStrengthCombat") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillFortitudeCombat") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillAgilityCombat") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillIntellectCombat"))
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "skill_top_bg_color", "255,0,0,255");
                            }

                            if (__instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillPerceptionGeneral") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillStrengthGeneral") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillFortitudeSurvival") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillAgilityAthletics") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillIntellectInfluence"))
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "skill_mid_bg_color", "255,252,0,255");
                            }

                            if (__instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillPerceptionScavenging") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillStrengthConstruction") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillFortitudeRecovery") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillAgilityStealth") ||
                                __instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive("skillIntellectCraftsmanship"))
                            {
                                text = YE_Attributes.ShowStringAttributes(__instance, "skill_down_bg_color", "36,255,0,255");
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }

                // For perks, shows the localized name of the parent class; every other entry and a
                // missing skill yield an empty string.
                if(bindingName == "skillperksgroupname")
                {
                    text = "";

                    if(__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = Localization.Get(__instance.Skill.ProgressionClass.Parent.NameKey, false);
                        }
                    }
                    value = text;
                    __result = true;
                }

                // All perks share one color key regardless of their parent; other entries keep the
                // 0,0,0,1 default.
                if(bindingName == "skillperkscolor")
                {
                    text = "0,0,0,1";

                    if(__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = YE_Attributes.ShowStringAttributes(__instance, "skill_perks_bg_color", "255,0,0,255");
                        }
                    }
                    value = text;
                    __result = true;
                }

                // True only for a present skill that is neither an attribute nor a perk;
                // hasbookandcrafting and haslevelskill apply the same rule under their own names.
                if (bindingName == "haspointcost")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsAttribute)
                        {
                            text = "false";
                        }
                        else if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = "false";
                        }
                        else
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }

                // Same outcome as haspointcost for every input, kept under its own binding name.
                if (bindingName == "hasbookandcrafting")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsAttribute)
                        {
                            text = "false";
                        }
                        else if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = "false";
                        }
                        else
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }

                // The inverse of haspointcost for a present skill: attributes and perks yield true
                // and everything else false, while a missing skill still yields false.
                if(bindingName == "hasperkandatt")
                {
                    text = "false";
                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsAttribute)
                        {
                            text = "true";
                        }
                        else if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = "true";
                        }
                        else
                        {
                            text = "false";
                        }
                    }

                    value = text;
                    __result = true;
                }
                

                // For classes that are not attributes, perks or recipes, reports whether the
                // player could buy the next level, Level + 1. Every other case, including a
                // missing skill, yields false.
                if (bindingName == "newnotcanpurchase")
                {
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                    {
                        text = (__instance.Skill.CanPurchase(__instance.xui.playerUI.entityPlayer, __instance.Skill.Level + 1)).ToString();
                    }
                    else
                        text = "false";

                    value = text;
                    __result = true;
                }

                // Handles three cases. Ordinary skill classes report the negated purchase check
                // for Level + 1. Perk classes ask YE_SkillPoint_Cost.GetCompleteSkill about how
                // many of their children are unlocked. Recipe classes ask it about the current,
                // calculated and maximum levels. Anything else, including a missing skill, yields
                // false.
                if (bindingName == "newcannotpurchase")
                {
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                    {
                        text = (!__instance.Skill.CanPurchase(__instance.xui.playerUI.entityPlayer, __instance.Skill.Level + 1)).ToString();
                    }
                    else
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type == ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.SkillGroup && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                        {
                        // The Type == Perk test decides this branch, and the other type
                        // comparisons in its condition follow from it. maxValue counts the
                        // children of currentSkill's class, and minValue counts those the player
                        // holds at level 1.
                        int maxValue = 0;
                        int minValue = 0;

                        for (int i = 0; i < __instance.currentSkill.ProgressionClass.Children.Count; i++)
                        {
                            ++maxValue;
                            if (__instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.currentSkill.ProgressionClass.Children[i].Name).Level == 1)
                            {
                                ++minValue;
                            }
                        }
                        // Clamps the unlocked count to the last child index. With 4 children all
                        // at level 1, maxValue is 4 and minValue becomes 3, so GetCompleteSkill
                        // receives 3, 3, 3. With no children both arguments become -1.
                        minValue = Mathf.Min(minValue, maxValue - 1);
                        text = YE_SkillPoint_Cost.GetCompleteSkill(__instance, minValue, minValue, maxValue - 1).ToString();
                    }
                    else if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.SkillGroup && __instance.Skill.ProgressionClass.Type == ProgressionType.Recipe)
                    {
                        // Recipe classes pass the stored Level, the level CalculatedLevel returns
                        // for the player, and the class's MaxLevel.
                        text = YE_SkillPoint_Cost.GetCompleteSkill(__instance, __instance.currentSkill.Level, __instance.currentSkill.CalculatedLevel(__instance.xui.playerUI.entityPlayer), __instance.currentSkill.ProgressionClass.MaxLevel).ToString();
                    }
                    else text = "false";

                    value = text;
                    __result = true;
                }

                // Mirrors newcannotpurchase with opposite polarity in the perk and recipe
                // branches, where GetCompleteSkill's result is negated. The branch for ordinary
                // skill classes returns the purchase check for Level + 1 unchanged.
                if (bindingName == "newcanpurchase")
                {
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                    {
                        text = (__instance.Skill.CanPurchase(__instance.xui.playerUI.entityPlayer, __instance.Skill.Level + 1)).ToString();
                    }
                    else
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type == ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.SkillGroup && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                    {
                        // Same child count and level-1 tally as in newcannotpurchase, clamped the
                        // same way before the call.
                        int maxValue = 0;
                        int minValue = 0;
                        for (int i = 0; i < __instance.currentSkill.ProgressionClass.Children.Count; i++)
                        {
                            ++maxValue;
                            if (__instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.currentSkill.ProgressionClass.Children[i].Name).Level == 1)
                            {
                                ++minValue;
                            }
                        }
                        minValue = Mathf.Min(minValue, maxValue - 1);
                        text = (!YE_SkillPoint_Cost.GetCompleteSkill(__instance, minValue, minValue, maxValue - 1)).ToString();
                    }
                    else if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.SkillGroup && __instance.Skill.ProgressionClass.Type == ProgressionType.Recipe)
                    {
                        text = (!YE_SkillPoint_Cost.GetCompleteSkill(__instance, __instance.currentSkill.Level, __instance.currentSkill.CalculatedLevel(__instance.xui.playerUI.entityPlayer), __instance.currentSkill.ProgressionClass.MaxLevel)).ToString();
                    }
                    else text = "false";

                    value = text;
                    __result = true;
                }

                // Produces a fill amount capped at 1 and printed with up to three decimals, so
                // 0.66666 prints as 0.667. Perks, attributes and crafting classes measure the
                // calculated level against MaxLevel. Book groups measure children held at level 1.
                // Any other class leaves the fill at 0.
                if (bindingName == "filledskill")
                {
                    text = "0";
                    if (__instance.Skill != null)
                    {
                        float MaxNumLevels = 1f;
                        float fill = 0f;
                        int minValue = __instance.Skill.CalculatedLevel(__instance.xui.playerUI.entityPlayer);
                        int maxValue = __instance.Skill.ProgressionClass.MaxLevel;
                        if ((__instance.Skill.ProgressionClass.IsPerk || __instance.Skill.ProgressionClass.IsAttribute))
                        {
                            fill = YE_SkillPoint_Cost.GetSkillFill(minValue, maxValue, MaxNumLevels);
                        }
                        else if (__instance.Skill.ProgressionClass.IsBookGroup)
                        {
                            // Counts the children of currentSkill's class and those the player
                            // holds at level 1, then passes childCount - 1 as the upper bound: 5
                            // children with 2 at level 1 give GetSkillFill(2, 4, 1).
                            int childCount = 0;
                            int unlockedCount = 0;
                            for (int i = 0; i < __instance.currentSkill.ProgressionClass.Children.Count; i++)
                            {
                                ++childCount;
                                if (__instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.currentSkill.ProgressionClass.Children[i].Name).Level == 1)
                                {
                                    ++unlockedCount;
                                }
                            }
                            fill = YE_SkillPoint_Cost.GetSkillFill(unlockedCount, childCount - 1, MaxNumLevels);
                        }
                        else if(__instance.Skill.ProgressionClass.IsCrafting)
                        {
                            fill = YE_SkillPoint_Cost.GetSkillFill(minValue, maxValue, MaxNumLevels);
                        }
                        
                        // Caps the fill at MaxNumLevels, so any larger result prints as 1.
                        if (fill >= MaxNumLevels)
                        {
                            fill = MaxNumLevels;
                        }
                        text = fill.ToString("0.###");
                    }

                    value = text;
                    __result = true;
                }

                // Same attribute and perk exclusion as haspointcost: a present skill of any other
                // class yields true.
                if (bindingName == "haslevelskill")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsAttribute)
                        {
                            text = "false";
                        }
                        else if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = "false";
                        }
                        else
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }

                // True only for perk classes; a missing skill yields false.
                if (bindingName == "hasperks")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }

                // True only for book group classes; a missing skill yields false.
                if (bindingName == "hasbooks")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsBookGroup)
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }
                
                // True only for crafting classes; a missing skill yields false.
                if (bindingName == "hascraftingskill")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        if (__instance.Skill.ProgressionClass.IsCrafting)
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }

                // The milestone bindings share one filter: a present skill with a parent, which is
                // not a book, book group, crafting class, attribute or perk. Entries passing it
                // get their localized name as the milestone title, and all others get an empty
                // string.
                if(bindingName == "skillmilestonetitle")
                {
                    text = "";

                    if(__instance.Skill != null && __instance.Skill.ProgressionClass.Parent != null && 
                        !__instance.Skill.ProgressionClass.IsBook && !__instance.Skill.ProgressionClass.IsBookGroup && !__instance.Skill.ProgressionClass.IsCrafting)
                    {
                        if (!__instance.Skill.ProgressionClass.IsAttribute && !__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = Localization.Get(__instance.Skill.ProgressionClass.NameKey, false);
                        }
                    }

                    value = text;
                    __result = true;
                }

                // Uses the milestone filter to decide on the milestone color key; other entries
                // keep the 0,0,0,1 default.
                if(bindingName == "skillmilestonecolor")
                {
                    text = "0,0,0,1";

                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Parent != null && !__instance.Skill.ProgressionClass.IsBook && !__instance.Skill.ProgressionClass.IsBookGroup && !__instance.Skill.ProgressionClass.IsCrafting)
                    {
                        if (!__instance.Skill.ProgressionClass.IsAttribute && !__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = YE_Attributes.ShowStringAttributes(__instance, "skill_milestone_bg_color", "228,0,255,255");
                        }
                    }
                    value = text;
                    __result = true;
                }

                // Flags exactly the entries that pass the milestone filter.
                if (bindingName == "hasskillmilestone")
                {
                    text = "false";

                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Parent != null && !__instance.Skill.ProgressionClass.IsBook && !__instance.Skill.ProgressionClass.IsBookGroup && !__instance.Skill.ProgressionClass.IsCrafting)
                    {
                        if (!__instance.Skill.ProgressionClass.IsAttribute && !__instance.Skill.ProgressionClass.IsPerk)
                        {
                            text = "true";
                        }
                    }
                    value = text;
                    __result = true;
                }

                // Splits the primary_perk_of_milestone value on commas and trims each entry, so
                // perkA, perkB becomes perkA and perkB. The result is true when the entry's class
                // Name matches one of them, ignoring case. An empty or null setting leaves false.
                if(bindingName == "hasperkparenttitle")
                {
                    text = "false";

                    if (__instance.Skill != null)
                    {
                        string perkNames = YE_Attributes.ShowStringAttributes(__instance, "primary_perk_of_milestone", "");
                        if (perkNames != null && perkNames != "")
                        {
                            string[] perkNamesArray = perkNames.Split(',');
                            for (int i = 0; i < perkNamesArray.Length; i++)
                            {
                                perkNamesArray[i] = perkNamesArray[i].Trim();
                            }

                            List<string> list = new List<string>();
                            foreach (string perkName in perkNamesArray)
                            {
                                list.Add(perkName);
                            }

                            if (list.Count > 0 && list != null)
                            {
                                if (list.ContainsCaseInsensitive(__instance.Skill.ProgressionClass.Name))
                                {
                                    text = "true";
                                }
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }

                // Shows the localized parent name; without a skill or parent, text keeps its
                // string.Empty initial value.
                if(bindingName == "perkparenttitle")
                {
                    if(__instance.Skill != null && __instance.Skill.ProgressionClass.Parent != null)
                    {
                        text = Localization.Get(__instance.Skill.ProgressionClass.Parent.NameKey, false);
                    }
                    value = text;
                    __result = true;
                }

                // Ordinary skill classes show complete_color once the next level can no longer be
                // bought, and 0,0,0,0 while it still can. Perks and recipes delegate to
                // YE_SkillPoint_Cost.GetCraftingSkillColor with the same arguments the purchase
                // bindings use. Every remaining case, including attributes and a missing skill,
                // uses incomplete_color.
                if (bindingName == "completecolor")
                {
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                    {
                        if (!__instance.Skill.CanPurchase(__instance.xui.playerUI.entityPlayer, __instance.Skill.Level + 1))
                        {
                            text = YE_Attributes.ShowStringAttributes(__instance, "complete_color", "30,255,29,255");
                        }
                        else
                        {
                            text = "0,0,0,0";
                        }
                    }
                    else
                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type == ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.SkillGroup && __instance.Skill.ProgressionClass.Type != ProgressionType.Recipe)
                    {
                        // Perk branch: same child tally and clamp as in the purchase bindings,
                        // here feeding the color lookup.
                        int maxValue = 0;
                        int minValue = 0;
                        for (int i = 0; i < __instance.currentSkill.ProgressionClass.Children.Count; i++)
                        {
                            ++maxValue;
                            if (__instance.xui.playerUI.entityPlayer.Progression.GetProgressionValue(__instance.currentSkill.ProgressionClass.Children[i].Name).Level == 1)
                            {
                                ++minValue;
                            }
                        }
                        minValue = Mathf.Min(minValue, maxValue - 1);
                        text = YE_SkillPoint_Cost.GetCraftingSkillColor(__instance, minValue, minValue, maxValue - 1);
                    }
                    else if (__instance.Skill != null && __instance.Skill.ProgressionClass.Type != ProgressionType.Attribute && __instance.Skill.ProgressionClass.Type != ProgressionType.Perk && __instance.Skill.ProgressionClass.Type != ProgressionType.SkillGroup && __instance.Skill.ProgressionClass.Type == ProgressionType.Recipe)
                    {
                        text = YE_SkillPoint_Cost.GetCraftingSkillColor(__instance, __instance.currentSkill.Level, __instance.currentSkill.CalculatedLevel(__instance.xui.playerUI.entityPlayer), __instance.currentSkill.ProgressionClass.MaxLevel);
                    }
                    else
                    {
                        text = YE_Attributes.ShowStringAttributes(__instance, "incomplete_color", "0,0,0,0");
                    }
                    value = text;
                    __result = true;
                }

                // The milestone bar spans every sibling slot minus 2: with 3 children under the
                // parent and slotwidth resolving to 80, the result is 238. Without a skill or
                // parent the width is 0.
                if(bindingName == "milestonewidth")
                {
                    text = "0";

                    if(__instance.Skill != null && __instance.Skill.ProgressionClass.Parent != null)
                    {
                        int perkSlotWidth = YE_Attributes.ShowIntAttributes(__instance, "slotwidth", 80);

                        int childCount = 0;
                        foreach(ProgressionClass x in __instance.Skill.ProgressionClass.Parent.Children)
                        {
                            ++childCount;
                        }
                        text = (childCount * perkSlotWidth - 2).ToString();
                    }
                    value = text;
                    __result = true;
                }

                // Hidden or empty name keys produce an empty title. Crafting classes with
                // crafting_book_name enabled and an icon starting with skillCraft_ get two lines:
                // the localized name, then the localized xuiNameBooks label, a space and the icon
                // name localized as a key. All other entries get just the localized name.
                if(bindingName == "newgroupname")
                {
                    text = "";
                    if (__instance.Skill != null)
                    {
                        bool useXMLSkillNamesForCraftingBooks = YE_Attributes.ShowBoolAttributes(__instance, "crafting_book_name", false);
                        string nameKey = __instance.Skill.ProgressionClass.NameKey;
                        if (nameKey == "hiddenSkill" || nameKey == "")
                        {
                            text = "";
                        }
                        else
                        {
                            if (__instance.Skill.ProgressionClass.IsCrafting && useXMLSkillNamesForCraftingBooks)
                            {
                                string _textureName = __instance.Skill.ProgressionClass.Icon;
                                if (!string.IsNullOrEmpty(_textureName) && _textureName.StartsWith("skillCraft_"))
                                {
                                    text = Localization.Get(nameKey, false) + "\n" + Localization.Get("xuiNameBooks", false) + " " + Localization.Get(_textureName, false);
                                }
                                else
                                {
                                    text = Localization.Get(nameKey, false);
                                }
                            }
                            else
                            {
                                text = Localization.Get(nameKey, false);
                            }
                        }
                    }
                    value = text;
                    __result = true;
                }

                // Picks a title background sprite by sibling count: a parent with 4 children
                // yields YE_SkillTitle_4, while a missing skill or parent keeps ui_nothing.
                if (bindingName == "milestonebg")
                {
                    text = "ui_nothing";

                    if (__instance.Skill != null && __instance.Skill.ProgressionClass.Parent != null)
                    {
                        int childCount = 0;
                        foreach(ProgressionClass x in __instance.Skill.ProgressionClass.Parent.Children)
                        {
                            ++childCount;
                        }
                        text = "YE_SkillTitle_" + childCount;
                    }
                    value = text;
                    __result = true;
                }

                // Perks whose parent name appears in the comma-separated skill_perkboss_names
                // setting get the perk boss color, stopping at the first match. Names are compared
                // ignoring case but are not trimmed, so a space after a comma becomes part of the
                // following name.
                if(bindingName == "skillperkbosscolor")
                {
                    text = "0,0,0,1";

                    if (__instance.Skill != null)
                    {
                        string perkNames = YE_Attributes.ShowStringAttributes(__instance, "skill_perkboss_names", "");
                        if (perkNames != null && perkNames != "")
                        {
                            if (__instance.Skill.ProgressionClass.IsPerk)
                            {
                                string[] perkBossNames = perkNames.Split(',');
                                foreach (string perkBossName in perkBossNames)
                                {
                                    if (__instance.Skill.ProgressionClass.ParentName.EqualsCaseInsensitive(perkBossName))
                                    {
                                        text = YE_Attributes.ShowStringAttributes(__instance, "skill_perkboss_color", "255,0,178,100");
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    value = text;
                    __result = true;
                }
                
            }
        }
    }

    /// <summary>
    /// Holds the trader slot patch; the Harmony attributes sit on the nested class, not on this
    /// one.
    /// </summary>
    class AddBinding_TraderItemEntry
    {

        /// <summary>
        /// Patches XUiC_TraderItemEntry.GetBindingValue with item display bindings for trader
        /// slots.
        /// </summary>
        [HarmonyPatch(typeof(XUiC_TraderItemEntry))]
        [HarmonyPatch("GetBindingValue")]
        class AddBinding_GALMEVO_ItemBindings
        {

            /// <summary>
            /// The triple-underscore parameters are Harmony's injection of the instance's private
            /// fields itemClass, item and the two formatters, passed by ref, so their names must
            /// match those fields. Blocks that only test ___item leave text empty when the slot
            /// holds no stack, unless they set their own default first.
            /// </summary>
            [HarmonyPostfix]
            static void Postfix(
                XUiC_TraderItemEntry __instance, 
                ref bool __result, 
                ref string value, 
                ref string bindingName,
                ref ItemClass ___itemClass,
                ref ItemStack ___item,
                ref CachedStringFormatterInt ___durabilityValueFormatter,
                ref CachedStringFormatterInt ___itemPriceFormatter)
            {
                if (bindingName != null)
                {
                    string text = string.Empty;

                    if (bindingName == "itemcount")
                    {
                        // Items with use counts, quality, mod status or mod slots show an empty
                        // count; all others show the stack size.
                        if (___item != null)
                        {
                            if (___item.itemValue.MaxUseTimes > 0 || ___item.itemValue.HasQuality || ___item.itemValue.IsMod || ___item.itemValue.HasModSlots)
                            {
                                text = "";
                            }
                            else
                            {
                                text = ___item.count.ToString();
                            }
                        }
                        value = text;
                        __result = true;
                    }

                    if (bindingName == "onlyitemname")
                    {
                        if (___item != null)
                        {
                            // The name is read from the injected itemClass rather than from the
                            // stack's own item value.
                            text = ___itemClass.GetLocalizedItemName();
                        }

                        value = text;
                        __result = true;
                    }

                    if (bindingName == "onlydurabilityvalue")
                    {
                        if (___item != null)
                        {
                            // Quality shows only for items with quality or sub-items and a quality
                            // above 0, formatted through the cached integer formatter; everything
                            // else prints empty.
                            if (___item.itemValue.HasQuality || ___itemClass.HasSubItems)
                            {
                                text = ((___item.itemValue.Quality > 0) ? ___durabilityValueFormatter.Format(___item.itemValue.Quality) : "");
                            }
                            else
                            {
                                text = "";
                            }
                        }
                        value = text;
                        __result = true;
                    }

                    if (bindingName == "itemcost")
                    {
                        if (___item != null)
                        {
							string bundleSize = string.Empty;
							// The bundle size comes from the entry in Block.list when the class is
							// a block, otherwise from the item class itself.
							int economicBundleSize = ___itemClass.IsBlock() ? Block.list[___item.itemValue.type].EconomicBundleSize : ___itemClass.EconomicBundleSize;
							// The buy price for that bundle size at this slot index is computed by
							// XUiM_Trader and formatted through the cached formatter.
							string price = ___itemPriceFormatter.Format(XUiM_Trader.GetBuyPrice(__instance.xui, ___item.itemValue, economicBundleSize, null, __instance.SlotIndex));
							if (economicBundleSize > 1)
							{
								bundleSize = "(" + economicBundleSize.ToString() + ") x ";
							}
							// A bundle above 1 adds a prefix such as (5) x. The prefix and the
							// price fill the placeholders of the localized itemCost template,
							// after a leading newline.
							text = string.Format("\n" + Localization.Get("itemCost"), bundleSize, price);
                        }
                        else
                        {
                            text = "";
                        }
                        value = text;
                        __result = true;
                    }

                    // Modifier items show the assemble symbol, switched to the paint bucket when
                    // any cosmetic mod tag is present; other items and empty slots stay empty.
                    if (bindingName == "itemtypemodicon")
                    {
                        if (___item != null)
                        {
                            if (___itemClass is ItemClassModifier)
                            {
                                text = "ui_game_symbol_assemble";

                                ItemClassModifier itemClassModifier = ___itemClass as ItemClassModifier;

                                if (itemClassModifier.HasAnyTags(ItemClassModifier.CosmeticModTypes))
                                {
                                    text = "ui_game_symbol_paint_bucket";
                                }
                            }
                        }

                        value = text;
                        __result = true;
                    }

                    // Items that unlock something show a lock or unlock sprite key, depending on
                    // whether XUiM_ItemStack.CheckKnown reports them as known to the local player.
                    // Empty stacks and items without unlocks show ui_sprite_empty, and a missing
                    // stack shows an empty string.
                    if (bindingName == "itemunlock")
                    {
                        if (___item != null)
                        {
                            if (!___item.IsEmpty() && ___item.itemValue.ItemClass.Unlocks.Length > 0)
                            {
                                if (!XUiM_ItemStack.CheckKnown(__instance.xui.playerUI.entityPlayer, ___item.itemValue.ItemClass, ___item.itemValue))
                                {
                                    text = YE_Attributes.ShowStringAttributes(__instance, "lock_background_sprite", "ui_game_sprite_Book_lock");
                                }
                                else
                                {
                                    text = YE_Attributes.ShowStringAttributes(__instance, "unlock_background_sprite", "ui_game_sprite_Book_unlock");
                                }
                            }
                            else
                            {
                                text = "ui_sprite_empty";
                            }
                        }
                        value = text;
                        __result = true;
                    }

                    // The color string comes from YourEndGlobalSettings.ModQualityProperties for
                    // the slot's item class; 0,0,0,0 is kept when there is no stack.
                    if(bindingName == "modqualitycolor")
                    {
                        text = "0,0,0,0";

                        if(___item != null)
                        {
                            text = YourEndGlobalSettings.ModQualityProperties(___itemClass);
                        }

                        value = text;
                        __result = true;
                    }

                    // Uses YourEndGlobalSettings.ModQualityValue for the stack's item class: a
                    // value of 2 gives QualitySprite_2, and anything below 1 keeps
                    // ui_sprite_empty.
                    if(bindingName == "modqualitysprite")
                    {
                        text = "ui_sprite_empty";

                        if(___item != null && ___item.itemValue.ItemClass != null && !___item.IsEmpty())
                        {
                            int quality = YourEndGlobalSettings.ModQualityValue(___item.itemValue.ItemClass);
                            if(quality >= 1)
                            {
                                text = "QualitySprite_" + quality;
                            }
                        }
                        value = text;
                        __result = true;
                    }

                    // Same value as modqualitysprite, shown as digits, or empty when it is below
                    // 1.
                    if(bindingName == "modqualitytext")
                    {
                        text = "";
                        if(___item != null && ___item.itemValue.ItemClass != null && !___item.IsEmpty())
                        {
                            int quality = YourEndGlobalSettings.ModQualityValue(___item.itemValue.ItemClass);
                            if (quality >= 1)
                            {
                                text = quality.ToString();
                            }
                        }
                        value = text;
                        __result = true;
                    }

                    // Quality sprite for items with quality or sub-items: a quality of 4 yields
                    // QualitySprite_4, while 0 or less, other items and empty slots keep
                    // ui_sprite_empty.
                    if(bindingName == "qualitysprite")
                    {
                        text = "ui_sprite_empty";

                        if(___item != null)
                        {
                            if (___item.itemValue.HasQuality || ___itemClass.HasSubItems)
                            {
                                int quality = ((___item.itemValue.Quality > 0) ? (___item.itemValue.Quality) : 0);
                                if(quality >= 1)
                                {
                                    text = "QualitySprite_" + quality;
                                }
                            }
                            else
                            {
                                text = "ui_sprite_empty";
                            }
                        }
                        value = text;
                        __result = true;
                    }



                }
            }
        }
    }
}
