/*
 * Header bar that redraws the user's gold, silver, level text and level fill whenever a
 * RefreshHeader message arrives.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.HangarHeader
{
    public class PanelHangarHeader : BasePanel
    {
        public Text LabelLevel;
        public Image FillerLevel;
        public Text LabelGold;
        public Text LabelSilver;

        protected override void Awake()
        {
            base.Awake();
            Messages.UI.RefreshHeader.Subscribe(OnRefreshPanel);
        }

        private void OnRefreshPanel()
        {
            // SetNewLevel is called before Level is read, so the label and fill use the values
            // after that call.
            User = SettingsModule.User;
            SettingsModule.SetNewLevel();

            LabelGold.text = User.Gold.ToString();
            LabelSilver.text = User.Silver.ToString();
            LabelLevel.text = "LEVEL " + User.Level;
            FillerLevel.fillAmount = SettingsModule.GetLevelAmount();

        }
    }
}
