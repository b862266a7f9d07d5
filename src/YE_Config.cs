using System;
using System.Linq;

namespace IxvaVan
{
    internal class YE_Config
    {
		private static readonly string _ConfigBlock = "GALMEVOConfigBlock";

		public static bool GetPropertyValue(string _propertyExistValue)
        {
            var tShowTips = false;
			BlockValue tConfigBlockValue = Block.GetBlockValue(_ConfigBlock, false);

			if (tConfigBlockValue.type == 0)
			{
                return false;
			}

			if (tConfigBlockValue.Block.Properties.Contains(_propertyExistValue))
			{
				tShowTips = tConfigBlockValue.Block.Properties.GetBool(_propertyExistValue);
			}

			return tShowTips;
		}
	}
}
