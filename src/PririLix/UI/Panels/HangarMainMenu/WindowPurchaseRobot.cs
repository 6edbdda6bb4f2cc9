/*
 * Purchase confirmation window that starts hidden after initialization. Each time On runs, it
 * shows the current robot's price and moves the silver icon beside the text.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;

using System.Globalization;

using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class WindowPurchaseRobot : BaseWindow<PanelHangarMainMenu>
	{
		public Text Price;
        public Image IconSilver;
        public float IconGoldOffset = 10f;

        public override void On()
		{
			base.On();

			Price.text = SettingsModule.User.Robot.Current.Price.ToString(CultureInfo.InvariantCulture);
            // Price.text is set first so preferredWidth measures the new price. x is half the text
            // width plus half the icon width plus IconGoldOffset, so 80, 40 and 10 give 40 + 20 +
            // 10 = 70. y is kept.
            var x = Price.preferredWidth / 2 + IconSilver.rectTransform.rect.width / 2 + IconGoldOffset;
            var y = IconSilver.rectTransform.anchoredPosition.y;
            IconSilver.rectTransform.anchoredPosition = new Vector2(x, y);
		}

		#region Initialize

		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);

			isInitialized = true;

			Off();
		}

		#endregion
	}
}
