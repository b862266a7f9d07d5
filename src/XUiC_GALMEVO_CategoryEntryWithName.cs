namespace IxvaVan;

internal class XUiC_GALMEVO_CategoryEntryWithName : XUiC_CategoryEntry
{
	public string CategoryDisplayNameText { get; set; } = "";

	private XUiV_Rect categoryRect;

	private XUiV_Label categoryLabel;

	public override void Init()
	{
		base.Init();
		XUiController view = base.Parent.GetChildById("categoryWithName");
		if (view != null)
		{
			categoryRect = view.ViewComponent as XUiV_Rect;
		}
		XUiController view2 = base.Parent.GetChildById("categoryLabel");
		if (view2 != null)
		{
			categoryLabel = view2.ViewComponent as XUiV_Label;
		}
	}

	public override void Update(float _dt)
	{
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
