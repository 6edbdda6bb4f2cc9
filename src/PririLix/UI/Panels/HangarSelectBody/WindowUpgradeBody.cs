/*
 * A popup in the body hangar panel. Once setup has run, showing it fills in the price of the
 * user's next body upgrade and moves the gold icon beside that text. Setup hides it straight away.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.HangarSelectBody {
    
    public class WindowUpgradeBody : BaseWindow<PanelHangarSelectBody> {

        public Text     Price;
        public Image    IconGold;

        public float    IconGoldOffset = 10;

        public override void On() {
            base.On();

            // If On runs before Initialize, the window is only switched on, and the price and icon
            // are left untouched.
            if (!isInitialized) return;

            Price.text = SettingsModule.User.Body.Next.Price.ToString(CultureInfo.InvariantCulture);

            // Unlike the price label, this also adds half the icon's own width. With text 60 wide,
            // an icon 20 wide and an offset of 10, x = 30 + 10 + 10 = 50.
            var xPos = Price.preferredWidth / 2 + IconGold.rectTransform.rect.width / 2 + IconGoldOffset;
            var yPos = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(xPos, yPos);
        }

        protected override void Initialize(BasePanel panel) {
            base.Initialize(panel);

            isInitialized = true;

            // Off runs after isInitialized is set, so the window starts closed until something
            // calls On.
            Off();
        }
    }
}
