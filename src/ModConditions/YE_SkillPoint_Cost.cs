
/*
 * Helpers for skill rows that give a completion color, a completion flag and a bar fill amount
 * from level values.
 */
namespace IxvaVan.ModConditions
{
    internal class YE_SkillPoint_Cost
    {
        public static string GetCraftingSkillColor(XUiController xUiController, int level, int calculatedLevel, int maxLevel)
        {
            // The nested checks amount to calculatedLevel being equal to both level and maxLevel.
            // Only then is the complete_color attribute returned, with its shown default. Every
            // other case is fully transparent.
            if (calculatedLevel >= level)
            {
                if (calculatedLevel <= level)
                {
                    if (calculatedLevel == maxLevel)
                    {
                        return YE_Attributes.ShowStringAttributes(xUiController, "complete_color", "30,255,29,255");
                    }

                    return "0,0,0,0";
                }                
                return "0,0,0,0";
            }
            return "0,0,0,0";
        }

        public static bool GetCompleteSkill(XUiController xUiController, int level, int calculatedLevel, int maxLevel)
        {
            // True only when calculatedLevel equals both level and maxLevel.
            if (calculatedLevel >= level)
            {
                if (calculatedLevel <= level)
                {
                    if (calculatedLevel == maxLevel)
                    {
                        return true;
                    }

                    return false;
                }
                return false;
            }
            return false;
        }

        public static float GetSkillFill(int cal_level, int max_level, float max_fill)
        {
            // A linear share of max_fill. For example, level 3 of 5 with a max of 200 gives 120. A
            // max_level of zero gives a non-finite result.
            return (float)((double)cal_level / max_level) * max_fill; 
        }
    }
}
