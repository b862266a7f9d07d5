/*
 * Recipe list entry with two optional sprites: hoverSpriteOne for selection and hover tints, and
 * background, whose color and sprite name switch between selected and unselected looks. Each look
 * can be overridden through attributes on this controller.
 */
using UnityEngine;

namespace IxvaVan
{
    class XUiC_GALMEVO_RecipeEntry : XUiC_RecipeEntry
	{
		public XUiV_Sprite hoverSprite;
		private XUiV_Sprite background;
		public override void Init()
		{
			base.Init();
			var hoverSpriteChild = GetChildById("hoverSpriteOne");
			{
				if (hoverSpriteChild != null)
				{
					hoverSprite = hoverSpriteChild.ViewComponent as XUiV_Sprite;
				}
			}
			var backgroundChild = GetChildById("background");
			{
				if (backgroundChild != null)
				{
					background = backgroundChild.ViewComponent as XUiV_Sprite;
				}
			}
		}

		/// <summary>
		/// The two sprites are handled separately, so a missing child only turns off its own part.
		/// </summary>
		public override void SelectedChanged(bool isSelected)
		{
			if (hoverSprite != null)
			{
				if (isSelected)
				{
					Color selected_sprite_color = new Color32(140, 131, 100, 255);
					hoverSprite.Color = YE_Attributes.ShowColorAttributes(this, "selected_sprite_color", selected_sprite_color);
				}
				else
				{
					hoverSprite.Color = new Color32(0, 0, 0, 0);
				}
			}
			if (background != null)
			{
				if (isSelected)
				{
					// These defaults and the unselected ones apply only when the matching
					// original_* attribute is absent.
					Color original_selected_color = new Color32(255, 255, 255, 255);
					string original_selected_sprite = "ui_game_select_row";
					background.Color = YE_Attributes.ShowColorAttributes(this, "original_selected_color", original_selected_color);
					background.SpriteName = YE_Attributes.ShowStringAttributes(this, "original_selected_sprite", original_selected_sprite);
				}
				else
				{
					Color original_nonselected_color = new Color32(64, 64, 64, 255);
					string original_nonselected_sprite = "menu_empty";
					background.Color = YE_Attributes.ShowColorAttributes(this, "original_nonselected_color", original_nonselected_color);
					background.SpriteName = YE_Attributes.ShowStringAttributes(this, "original_nonselected_sprite", original_nonselected_sprite);
				}
			}
		}
		/// <summary>
		/// isHovered is updated first and the base handler runs last. Hover tint needs a Recipe and
		/// an unselected entry; with no Recipe the sprite is forced transparent.
		/// </summary>
		public override void OnHovered(bool _isOver)
		{
			isHovered = _isOver;
			if (hoverSprite != null && Recipe != null)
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
			if (Recipe == null)
			{
				hoverSprite.Color = new Color32(0, 0, 0, 0);
			}
			base.OnHovered(_isOver);
		}
	}
}
