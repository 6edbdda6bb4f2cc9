/*
 * Price label of the boost-selection panel: Refresh writes the given price string and then moves
 * the silver icon sideways to sit beside the text, keeping its height.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class LabelRequestAddBoostPrice : BaseElement<PanelHangarSelectBoosts>
	{
		/// <summary> Цена доставки буста </summary>
		public Text Price;
		/// <summary> Иконка серебра </summary>
		public Image IconSilver;
		/// <summary> Смещение иконки серебра от центра </summary>
		public float IconGoldOffset = 10f;
	
        #region Методы

		public void Refresh(string price)
		{
			Price.text = price;

			// X is half the text's preferred width plus IconGoldOffset: a width of 60 with offset
			// 10 gives x = 40.
			float iconSilverX = Price.preferredWidth / 2.0f + this.IconGoldOffset;
			float iconSilverY = this.IconSilver.rectTransform.anchoredPosition.y;
			this.IconSilver.rectTransform.anchoredPosition = new Vector2(iconSilverX, iconSilverY);
		}

		#endregion

        #region События родителя

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			this.isInitialized = true;
		}

		#endregion
	}
}
