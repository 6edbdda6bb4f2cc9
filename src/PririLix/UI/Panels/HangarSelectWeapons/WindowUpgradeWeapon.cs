/*
 * Window of the weapon-selection panel that shows the price of the user's next weapon
 * modification. Initialize hides it right after marking it initialized. On shows it, writes the
 * price in invariant culture and places the gold icon beside the text.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.HangarSelectWeapons
{
	public class WindowUpgradeWeapon : BaseWindow<PanelHangarSelectWeapons>
	{
		/// <summary> Текст цены </summary>
		public Text Price;
		/// <summary> Иконка золота </summary>
		public Image IconGold;
		/// <summary> Смещение иконки золота от центра </summary>
		public float IconGoldOffset = 10f;

		#region События

		public override void On()
		{
			base.On();

			this.Price.text = SettingsModule.User.Weapon.Next.Price.ToString(CultureInfo.InvariantCulture);

			// Unlike the price labels, this also adds half the icon's own width: text width 60,
			// icon width 20 and offset 10 give x = 50.
			float iconGoldX = this.Price.preferredWidth / 2.0f + this.IconGold.rectTransform.rect.width / 2.0f + this.IconGoldOffset;
			float iconGoldY = this.IconGold.rectTransform.anchoredPosition.y;
			this.IconGold.rectTransform.anchoredPosition = new Vector2(iconGoldX, iconGoldY);}

		#endregion

        #region События родителя

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			this.isInitialized = true;

			this.Off();
		}

		#endregion
	}
}
