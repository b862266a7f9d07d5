/*
 * Quest reward entry that tints an optional hoverSpriteOne sprite for selection and hover.
 * Selection goes through RefreshBackground, which reads the Selected flag rather than the passed
 * value, so calling it directly also resyncs the tint.
 */
using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_QuestTurnInEntry : XUiC_QuestTurnInEntry
	{
		private XUiV_Sprite hoverSprite;
		public override void Init()
		{
			base.Init();
			var childById = GetChildById("hoverSpriteOne");
			{
				if (childById != null)
				{
					hoverSprite = childById.ViewComponent as XUiV_Sprite;
				}
			}
		}

		public override void SelectedChanged(bool isSelected)
		{
			RefreshBackground();
		}
		public void RefreshBackground()
		{
			if (hoverSprite != null)
				{
					if (base.Selected)
					{
						Color selected_sprite_color = new Color32(140, 131, 100, 255);
						hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", selected_sprite_color);
					}
					else
					{
						hoverSprite.Color = new Color32(0, 0, 0, 0);
					}
				}
		}

		public override void OnHovered(bool _isOver)
		{
			// isHovered is set first and the base handler runs last. Hover tint needs a Reward and
			// an unselected entry; with no Reward the sprite is made transparent.
			isHovered = _isOver;
			if (hoverSprite != null && Reward != null)
			{
				if (!base.Selected)
				{
					if (_isOver)
					{
						Color hover_sprite_color = new Color32(128, 128, 128, 255);
						hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "hover_sprite_color", hover_sprite_color);
					}
					else
					{
						hoverSprite.Color = new Color32(0, 0, 0, 0);
					}
				}
			}
			if (Reward == null)
			{
				hoverSprite.Color = new Color32(0, 0, 0, 0);
			}
			base.OnHovered(_isOver);
		}
	}
}
