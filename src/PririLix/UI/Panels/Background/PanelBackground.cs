/*
 * Background panel that swaps its Image sprite on every game-state change: Background1 for
 * HangarMainMenu and HangarSelectMap, Background2 for any other state.
 */
using PririLix.BaseClasses;
using PririLix.Core;

using System;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.Background
{
    public class PanelBackground : BasePanel
    {
        public Sprite Background1;
        public Sprite Background2;

        private Image image;

        /// <summary>
        /// Looks up the Image on first use and caches it, so later state changes skip GetComponent.
        /// If no Image exists it returns null and looks again on the next access.
        /// </summary>
        private Image BackgroundImage
        {
            get
            {
                if(image != null)
                {
                    return image;
                }
                image = GetComponent<Image>();
                return image;
            }
        }

        protected override void Awake()
        {
            Messages.Main.ChangeGameState.Subscribe(OnChangeGameState);
        }

        private void OnChangeGameState(GameStates prevState, GameStates newState)
        {
            switch(newState)
            {
                case GameStates.HangarMainMenu :
                    BackgroundImage.sprite = Background1;
                    break;

                case GameStates.HangarSelectMap :
                    BackgroundImage.sprite = Background1;
                    break;

                // Every state not listed, including the loading and fight states, falls through to
                // Background2.
                default :
                    BackgroundImage.sprite = Background2;
                    break;
            }
        }
    }
}
