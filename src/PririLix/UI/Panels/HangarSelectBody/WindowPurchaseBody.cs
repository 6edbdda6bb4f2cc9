/*
 * Purchase confirmation window on the body panel. It hides itself during initialization. When
 * shown, it writes the current body's price and moves the gold icon beside the price.
 */
using System.Globalization;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectBody
{
    public class WindowPurchaseBody : BaseWindow<PanelHangarSelectBody>
    {
        public Text Price;
        
        public Image IconGold;

        public float IconGoldOffset = 10f;

        public override void On()
        {
            base.On();

            Price.text = SettingsModule.User.Body.Current.Price.ToString(CultureInfo.InvariantCulture);
            // Icon x is half the text's preferred width plus half the icon's width plus the
            // offset, so text 80 wide and an icon 30 wide give 40 + 15 + 10 = 65.
            float iconGoldPositionX = Price.preferredWidth / 2f  + IconGold.rectTransform.rect.width / 2f + IconGoldOffset;
            float iconGoldPositionY = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(iconGoldPositionX, iconGoldPositionY);
        }
        
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;

            Off();
        }
    }
}
