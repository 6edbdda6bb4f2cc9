/*
 * A popup for buying a weapon. On fills in the price of User.Weapon.Current and places the gold
 * icon to the right of it. Setup hides the window.
 */
using System.Globalization;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectWeapons
{

    public class WindowPurchaseWeapon : BaseWindow<PanelHangarSelectWeapons>
    {

        public Text     Price;
        public Image    IconGold;

        public float    IconGoldOffset = 10;

        public override void On()
        {
            base.On();

            // The panel opens this window only after a successful PurchaseRequest for a weapon, so
            // Current is the weapon being bought.
            Price.text = SettingsModule.User.Weapon.Current.Price.ToString(CultureInfo.InvariantCulture);

            // With text 80 wide, an icon 24 wide and an offset of 10, x = 40 + 12 + 10 = 62.
            var xPos = Price.preferredWidth / 2 + IconGold.rectTransform.rect.width / 2 + IconGoldOffset;
            var yPos = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(xPos, yPos);
        }

        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;

            // Runs after isInitialized is set, so the window starts closed until the panel calls
            // On.
            Off();
        }
    }
}
