/*
 * Shows a boost upgrade price string and moves the gold icon horizontally to follow the text's
 * width, keeping the icon's height.
 */
using PririLix.BaseClasses;
using UnityEngine.UI;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectBoosts
{

    public class LabelUpgradeBoostPrice : BaseElement<PanelHangarSelectBoosts>
    {
        public Text Price;
        public Image IconGold;
        public float IconGoldOffset = 10;


        public void Refresh(string price)
        {
            Price.text = price;
            // Half the text's preferred width plus the offset. For example, text 80 px wide with
            // offset 10 puts the icon at x = 50.
            float x = Price.preferredWidth / 2  + IconGoldOffset;
            float y = IconGold.rectTransform.anchoredPosition.y;
            IconGold.rectTransform.anchoredPosition = new Vector2(x,y);
        }


        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
        }
    }

}
