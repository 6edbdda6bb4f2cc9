/*
 * Window on the boost selection panel that starts hidden after initialization. Each time it opens,
 * it shows the price of the user's current boost slot and places the gold icon beside the text.
 */
using System.Globalization;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine.UI;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectBoosts
{

    public class WindowPurchaseBoostSlot : BaseWindow<PanelHangarSelectBoosts>
    {
        public Text Price;
        public Image IconGold;
        public float IconGoldOffset = 10;


        public override void On()
        {
            base.On();
            // Invariant culture keeps the price format independent of the device's locale.
            Price.text = SettingsModule.User.BoostSlot.Current.Price.ToString(CultureInfo.InvariantCulture);

            // Half the text width, plus half the icon width, plus the offset. With text 100 px,
            // icon 40 px and offset 10, x = 50 + 20 + 10 = 80.
            float x = Price.preferredWidth / 2 + IconGold.rectTransform.rect.width / 2 + IconGoldOffset;
            float y = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(x,y);
        }


        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
            Off();
        }
    }

}
