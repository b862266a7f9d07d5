/*
 * Gives a required-tool slot a tooltip and a tint that depend on whether a tool is required and
 * whether the slot holds one. When no tool is required, both bindings are blank: an empty tooltip
 * and the colour 0,0,0,0.
 */
namespace IxvaVan
{
    internal class XUiC_GALMEVO_RequiredItemStack : XUiC_RequiredItemStack
    {

        public override bool GetBindingValue(ref string value, string _bindingName)
        {

            if (_bindingName == "tooltip")
            {
                if (base.RequiredItemClass != null)
                {
                    if (this.itemStack.IsEmpty())
                    {
                        // Empty slot: the localized xuiAddTool text is formatted with the required
                        // tool's name. A filled slot shows just the name.
                        value = string.Format(Localization.Get("xuiAddTool"), base.RequiredItemClass.GetLocalizedItemName());
                    }
                    else
                    {
                        value = base.RequiredItemClass.GetLocalizedItemName();
                    }
                }
                else
                {
                    value = "";
                }
                return true;
            }
            else if (_bindingName == "requiredtoolscolor")
            {
                if (base.RequiredItemClass != null)
                {
                    if (this.itemStack.IsEmpty())
                    {
                        // Colours come from the notool_color and hastool_color attributes, with
                        // the given strings as defaults.
                        value = YE_Attributes.ShowStringAttributes(this, "notool_color", "255,0,0,150");
                    }
                    else
                    {
                        value = YE_Attributes.ShowStringAttributes(this, "hastool_color", "0,255,0,150");
                    }
                }
                else
                {
                    value = "0,0,0,0";
                }
                return true;
            }
            return base.GetBindingValue(ref value, _bindingName);
        }
    }
}
