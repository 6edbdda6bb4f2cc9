/*
 * Shows the UI panels that belong to a game state, using the panels held by RootModule. Initialize
 * activates the root object when one is assigned and returns true in every case. ChangeGameState
 * first turns every panel off, then enables the loader for LoadHangar, or the header and main menu
 * with a fade-out for HangarMainMenu. RootModule must be set before ChangeGameState is called,
 * because it is used there without a check.
 */
using PririLix.UI.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.Core.Modules
{
    public class UIModule
    {
        public UIRootModule RootModule;
        
        public bool Initialize()
        {
            if (RootModule != null)
            {
                RootModule.gameObject.SetActive(true);
            }

            return true;
        }

        protected void ChangeGameState(GameStates state)
        {
            switch (state)
            {
                case GameStates.LoadHangar:
                    SwitchOffPanels();
                    RootModule.Loader.On();
                    break;
                case GameStates.HangarMainMenu:
                    SwitchOffPanels();
                    RootModule.Header.On();
                    RootModule.MainMenu.On();
                    RootModule.Fader.FaderOut();
                    break;
                // Any other state leaves the panels exactly as they were, since nothing is
                // switched off either.
                default:
                    break;
            }
        }

        private void SwitchOffPanels()
        {
            RootModule.Background.Off();
            RootModule.Header.Off();
            RootModule.MainMenu.Off();
            RootModule.SelectEquipment.Off();
            RootModule.SelectBody.Off();
            RootModule.SelectWeapons.Off();
            RootModule.SelectBoosts.Off();
            RootModule.SelectSkin.Off();
            RootModule.Fight.Off();
            RootModule.Fader.Off();
            RootModule.Loader.Off();
        }
        
    }
}
