/*
 * Fills a five-row score table from the user's saved scores, highest points first. It writes
 * points and waves into matching rows of two Text lists.
 */
using System.Collections.Generic;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using System.Linq;
using UnityEngine.UI;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectGame
{  
    public class ScoreTable : BaseElement<PanelHangarSelectGame>
    {  
        public List<Text> Points;

        public List<Text> Waves;
        
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            isInitialized = true;
        }  

        public void FillTable()
        {
            // Take(5) keeps at most five scores, so with seven scores only the five highest are
            // shown. Points and Waves each need at least five entries.
            var scores = (from sc in SettingsModule.User.Score
                orderby sc.Points descending 
                select sc).Take(5).ToList();
            if (scores.Count > 0)
            {
                for (var i = 0; i < scores.Count; i++)
                {
                    Points[i].text = scores[i].Points.ToString();
                    Waves[i].text = scores[i].Waves.ToString();
                }
            }
            else
            {
                for (var i = 0; i < 5; i++)
                {
                    Points[i].text = string.Empty;
                    Waves[i].text = string.Empty;
                }
            }
        }
    }
}
