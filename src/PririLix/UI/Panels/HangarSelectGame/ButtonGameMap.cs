/*
 * Card for one map scene, matched to the current map by SceneID; the map panel calls On for the
 * match and Off for every other card. For an unlocked map, On shows a select layout with the map
 * name and the score table. For a locked map it shows a buy layout with the price, the silver
 * icon, the lock and the accept button.
 */
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectGame
{    
    public class ButtonGameMap : MonoBehaviour
    {        
        public int SceneID;
        
        public Text HeaderLabel;
        
        public Text NamePriceLabel;
        
        public Image IconSilver;
        
        public GameObject IconLock;
        
        public ScoreTable ScoreTable;
        
        public GameObject ButtonAcceptBuyMap;

        public float IconGoldOffset = 10f;

        public void On()
        {
            gameObject.SetActive(true);
            if (SettingsModule.Map.Value.IsUnlock)
            {
                HeaderLabel.text = "Select map";
                NamePriceLabel.text = SettingsModule.Map.Value.Name;
                NamePriceLabel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140, 174);
                IconSilver.gameObject.SetActive(false);
                IconLock.SetActive(false);
                ScoreTable.gameObject.SetActive(true);
                ButtonAcceptBuyMap.SetActive(false);
                // Scores are filled only in the unlocked layout, after the table has been made
                // visible.
                ScoreTable.FillTable();
            }
            else 
            {
                HeaderLabel.text = "Buy map";
                NamePriceLabel.text = SettingsModule.Map.Value.Price.ToString();
                NamePriceLabel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140, 85);
                // Icon x follows the price text, which sits at x -140, so text 60 wide and an icon
                // 20 wide give 60 + 10 + 10 - 140 = -60.
                float iconSilverPositionX = NamePriceLabel.preferredWidth + IconSilver.rectTransform.rect.width / 2f + IconGoldOffset - 140;
                float iconSilverPositionY = IconSilver.rectTransform.anchoredPosition.y;
                IconSilver.rectTransform.anchoredPosition = new Vector2(iconSilverPositionX, iconSilverPositionY);
                IconSilver.gameObject.SetActive(true);
                IconLock.SetActive(true);
                ScoreTable.gameObject.SetActive(false);
                ButtonAcceptBuyMap.SetActive(true);
            }
        }

        public void Off()
        {
            gameObject.SetActive(false);
        }
    }
}
