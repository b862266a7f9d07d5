/*
 * Sets how many rows the skill list shows for each display type. Bindings are refreshed on init
 * and on open so the skilllistrows value is applied.
 */
namespace IxvaVan
{
    internal class XUiC_GALMEVO_SkillList : XUiC_SkillList
    {
        public override void OnOpen()
        {
            base.OnOpen();
            RefreshBindings(false);

        }

        public override void Init()
        {
            base.Init();
            RefreshBindings(false);
        }

        public override bool GetBindingValue(ref string value, string bindingName)
        {
            switch (bindingName)
            {
                case "skilllistrows":
                    switch (base.DisplayType)
                    {
                        case ProgressionClass.DisplayTypes.AttributesOnly:
                            // 15 rows for attributes, 11 for profession skills and for skills. Any
                            // other display type leaves value as passed in but still reports it as
                            // handled.
                            value = "15";
                            break;
                        case ProgressionClass.DisplayTypes.ProfessionSkills:
                            value = "11";
                            break;
                        case ProgressionClass.DisplayTypes.Skills:
                            value = "11";
                            break;
                    }
                    return true;
                default:
                    return base.GetBindingValue(ref value, bindingName);
            }
        }

        /// <summary>
        /// Declared without override, so this version runs only through a reference typed as this
        /// class. It refreshes bindings before the base rebuild.
        /// </summary>
        public void RefreshSkillList()
        {
            RefreshBindings(false);
            base.RefreshSkillList();
        }
    }
}
