/*
 * Window on the skin selection panel that starts hidden after initialization. Each time it opens,
 * it shows the price of the user's current skin and places the silver icon beside the text.
 */
using System.Globalization;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine.UI;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectSkin
{

    public class WindowPurchaseSkin : BaseWindow<PanelHangarSelectSkin>
    {
        public Text Price;
        public Image IconSilver;
        public float IconGoldOffset = 10;


        public override void On()
        {
            base.On();
            // Invariant culture keeps the price format independent of the device's locale.
            Price.text = SettingsModule.User.Skin.Current.Price.ToString(CultureInfo.InvariantCulture);

            // Half the text width, plus half the icon width, plus IconGoldOffset. With text 80 px,
            // icon 30 px and offset 10, x = 40 + 15 + 10 = 65.
            float x = Price.preferredWidth / 2 + IconSilver.rectTransform.rect.width / 2 + IconGoldOffset;
            float y = IconSilver.rectTransform.anchoredPosition.y;
            IconSilver.rectTransform.anchoredPosition = new Vector2(x,y);
        }


        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
            Off();
        }
    }

}
