/*
 * Extends a category entry so that a rect and a label found on the parent controller show the
 * entry's display name, and the rect is hidden when that name is null or empty.
 */
namespace IxvaVan;

internal class XUiC_GALMEVO_CategoryEntryWithName : XUiC_CategoryEntry
{
	public string CategoryDisplayNameText { get; set; } = "";

	private XUiV_Rect categoryRect;

	private XUiV_Label categoryLabel;

	public override void Init()
	{
		base.Init();
		// Both elements are looked up on the parent, not on this entry. If either is missing, its
		// field stays null and Update skips the work that needs it.
		XUiController categoryRectChild = base.Parent.GetChildById("categoryWithName");
		if (categoryRectChild != null)
		{
			categoryRect = categoryRectChild.ViewComponent as XUiV_Rect;
		}
		XUiController categoryLabelChild = base.Parent.GetChildById("categoryLabel");
		if (categoryLabelChild != null)
		{
			categoryLabel = categoryLabelChild.ViewComponent as XUiV_Label;
		}
	}

	public override void Update(float _dt)
	{
		// Runs only after a change marks the entry dirty, and only when the rect was found.
		// Without the rect, the label is not updated either.
		if (IsDirty && categoryRect != null)
		{
			categoryRect.IsVisible = CategoryDisplayName != null && CategoryDisplayName.Length > 0;
			if (categoryLabel != null)
			{
				categoryLabel.Text = CategoryDisplayName;
			}
			RefreshBindings();
			IsDirty = false;
		}
		base.Update(_dt);
	}
}
