/*
 * Holds one help entry, filled from an XML tip element by HelpEntryGetter.LoadXml.
 */
namespace IxvaVan
{
	internal class HelpEntry
	{
		public string Title { get; set; }
		public string Description { get; set; }
		public string Image { get; set; }
		public string ItemIcons { get; set; }
		public string EntryIcon { get; set; }
		public string ID { get; set; }
	}
}
