/*
 * Buy-map confirmation window. When shown, it writes the current map's price and moves the silver
 * icon to the right of it.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class WindowAcceptBuyMap : BaseWindow<PanelHangarSelectGame>
    {
        public Text Price;
        public Image IconSilver;
        public float IconGoldOffset = 10f;

        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }

        public override void On()
        {
            base.On();
            Price.text = SettingsModule.Map.Value.Price.ToString();
            // Icon x is half the text width plus half the icon width plus the offset, so 80, 30
            // and 10 give 40 + 15 + 10 = 65.
            float iconSilverPositionX = Price.preferredWidth / 2f  + IconSilver.rectTransform.rect.width / 2f + IconGoldOffset;
            float iconSilverPositionY = IconSilver.rectTransform.anchoredPosition.y;
            IconSilver.rectTransform.anchoredPosition = new Vector2(iconSilverPositionX, iconSilverPositionY);
        }
    }
}
