using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_ItemPartStack : XUiC_ItemPartStack
	{
		private XUiV_Sprite background2;
		public override void Init()
		{
			base.Init();
			var w = GetChildById("hoverSpriteOne");
			{
				if (w != null)
				{
					background2 = w.ViewComponent as XUiV_Sprite;
				}
			}
		}

		public override void SelectedChanged(bool isSelected)
		{
			if (background2 != null)
				{
					if (isSelected)
					{
						Color selected_sprite_color = new Color32(140, 131, 100, 255);
						background2.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", selected_sprite_color);
					}
					else
					{
						background2.Color = new Color32(0, 0, 0, 0);
					}
				}
		}
		public override void OnHovered(bool _isOver)
		{
			base.OnHovered(_isOver);
			if (background2 != null)
			{
				if (!base.Selected)
				{
					if (_isOver)
					{
						Color hover_sprite_color = new Color32(128, 128, 128, 255);
						background2.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", hover_sprite_color);
					}
					else
					{
						background2.Color = new Color32(0, 0, 0, 0);
					}
				}
			}
		}

	}
}
