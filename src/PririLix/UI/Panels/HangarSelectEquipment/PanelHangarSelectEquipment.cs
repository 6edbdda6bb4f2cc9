/*
 * Equipment hub of the hangar. Each of its five buttons sends a new game state for body, weapon,
 * boost or skin selection, or for the main menu. Escape also returns to the main menu.
 */
using PririLix.BaseClasses;
using PririLix.Core;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectEquipment
{
    public class PanelHangarSelectEquipment : BasePanel
    {
        /// <summary>
        /// Escape is read on key release each frame and leads to the same state as the main menu
        /// button.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Messages.Main.NewGameState.Send(GameStates.HangarMainMenu);
            }
        }
        
        protected override void Start()
        {
            base.Start();

            // Each subscription only posts a state message; the receivers of NewGameState do the
            // actual switch.
            GetElement<ButtonOpenPanelSelectBody>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectBody);
            });
            GetElement<ButtonOpenPanelSelectWeapons>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectWeapons);
            });
            GetElement<ButtonOpenPanelSelectBoosts>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectBoosts);
            });
            GetElement<ButtonOpenPanelSelectSkin>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectSkin);
            });
            GetElement<ButtonOpenPanelMainMenu>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarMainMenu);
            });
            
            Refresh();
        }
    }
}
