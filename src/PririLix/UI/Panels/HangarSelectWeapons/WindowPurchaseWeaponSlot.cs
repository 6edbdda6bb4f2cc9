/*
 * A popup for buying a weapon slot. On fills in the price of User.WeaponSlot.Current and places
 * the gold icon to the right of it. Setup hides the window.
 */
using System.Globalization;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectWeapons
{

    
    public class WindowPurchaseWeaponSlot : BaseWindow<PanelHangarSelectWeapons>
    {

        public Text     Price;
        public Image    IconGold;

        public float    IconGoldOffset = 10;

        public override void On()
        {
            base.On();

            // The panel opens this right after WeaponSlot.PurchaseRequest without waiting for a
            // result, so the price is whatever Current holds at that moment.
            Price.text = SettingsModule.User.WeaponSlot.Current.Price.ToString(CultureInfo.InvariantCulture);

            // The icon's x is half the text width, plus half the icon width, plus the offset; the
            // icon's y is kept.
            var xPos = Price.preferredWidth / 2 + IconGold.rectTransform.rect.width / 2 + IconGoldOffset;
            var yPos = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(xPos, yPos);
        }

        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;

            // Runs after isInitialized is set, so the window starts closed until a slot click
            // opens it.
            Off();
        }
    }
}
