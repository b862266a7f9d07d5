/*
 * Reads a boolean switch from the properties of the block named by _ConfigBlock. It returns false
 * when that block is not found or does not define the property.
 */
using System;
using System.Linq;

namespace IxvaVan
{
    internal class YE_Config
    {
		private static readonly string _ConfigBlock = "GALMEVOConfigBlock";

		public static bool GetPropertyValue(string _propertyName)
        {
            var tPropertyValue = false;
			BlockValue tConfigBlockValue = Block.GetBlockValue(_ConfigBlock, false);

			// A block type of 0 is taken to mean the config block was not found.
			if (tConfigBlockValue.type == 0)
			{
                return false;
			}

			if (tConfigBlockValue.Block.Properties.Contains(_propertyName))
			{
				tPropertyValue = tConfigBlockValue.Block.Properties.GetBool(_propertyName);
			}

			return tPropertyValue;
		}
	}
}
