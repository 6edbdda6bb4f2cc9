/*
 * Price label of the weapon-selection panel: Refresh writes the given price string and then moves
 * the gold icon sideways to sit beside the text, keeping its height.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectWeapons
{
	public class LabelUpgradeWeaponPrice : BaseElement<PanelHangarSelectWeapons>
	{
		/// <summary> Цена последующего модификатора оружия </summary>
		public Text Price;
		/// <summary> Иконка золота </summary>
		public Image IconGold;
		/// <summary> Смещение иконки золота от центра </summary>
		public float IconGoldOffset = 10f;
	
        #region Методы

		public void Refresh(string price)
		{
			Price.text = price;

			// X is half the text's preferred width plus IconGoldOffset: a width of 60 with offset
			// 10 gives x = 40.
			float iconGoldX = Price.preferredWidth / 2.0f + this.IconGoldOffset;
			float iconGoldY = this.IconGold.rectTransform.anchoredPosition.y;
			this.IconGold.rectTransform.anchoredPosition = new Vector2(iconGoldX, iconGoldY);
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
