/*
 * Shows a price string and places a gold icon to the right of it, so the icon follows the rendered
 * width of the text.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBody {
    
    public class LabelUpgradeBodyPrice : BaseElement<PanelHangarSelectBody> {

        public Text     Price;
        public Image    IconGold;

        public float    IconGoldOffset = 10;

        public void Refresh(string price) {
            Price.text = price;

            // The x position is half the text's preferred width plus the offset. With text 60 wide
            // and an offset of 10, x is 30 + 10 = 40. The icon's y stays as the layout set it.
            var xPos = Price.preferredWidth / 2 + IconGoldOffset;
            var yPos = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(xPos, yPos);
        }

        protected override void Initialize(BasePanel panel) {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
