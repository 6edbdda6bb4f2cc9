using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	/// <summary>
	/// Window for choosing how many boosts to add; starts hidden.
	/// </summary>
	public class WindowAddBoost : BaseWindow<PanelHangarSelectBoosts>
	{
		/// <summary> Надпись характеристики и цены </summary>
		public Text Label;
		/// <summary> Текст цены </summary>
		public Text Price;
		/// <summary> Ползунок выбора количества бустов </summary>
		public Slider Slider;
		/// <summary> Иконка серебра </summary>
		public Image IconSilver;
		/// <summary> Смещение иконки серебра от центра </summary>
		public float IconGoldOffset = 10f;

        #region Методы
		
		/// <summary>
		/// Updates label, price and slider together, then moves the silver icon after the new price
		/// text.
		/// </summary>
		public void Refresh(string label, string price, float sliderValue)
		{
			Label.text = label;
			Price.text = price;
			Slider.value = sliderValue;

			// Half text width plus half icon width plus offset keeps a gap of the offset between
			// text and icon edge: 60 px text, 24 px icon, offset 10 gives x = 52.
			float iconSilverX = Price.preferredWidth / 2.0f + this.IconSilver.rectTransform.rect.width / 2.0f + this.IconGoldOffset;
			float iconSilverY = this.IconSilver.rectTransform.anchoredPosition.y;
			this.IconSilver.rectTransform.anchoredPosition = new Vector2(iconSilverX, iconSilverY);
		}

		#endregion

        #region События родителя

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			this.isInitialized = true;

			// Hidden right after initializing so it only appears when opened.
			this.Off();
		}

		#endregion
	}
}
