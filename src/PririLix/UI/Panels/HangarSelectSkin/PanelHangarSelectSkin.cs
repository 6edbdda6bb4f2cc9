/*
 * Runs the hangar's skin selection screen. Start binds the skin buttons to the current robot's
 * skins and wires the purchase window's accept and cancel buttons and the equipment button. It
 * then marks the panel initialized and refreshes. Clicking a skin button activates an unlocked
 * skin, or requests a purchase and opens the purchase window. Each User.Skin call reports success
 * through a callback, and only on success does the panel send the skin selection message, change
 * the window or refresh. Releasing Escape and the equipment button both switch the game state to
 * equipment selection.
 */
using PririLix.BaseClasses;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Messages;
using PririLix.Data;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectSkin
{
    public class PanelHangarSelectSkin : BasePanel
    {
        protected override void Start()
        {
            base.Start();
            // Buttons get their skins before anything else so every later Refresh has a skin to
            // draw.
            SetButtonsList(this.GetElements<ButtonSelectSkin>());

            // On a successful cancel, the skin selection message is sent, the window closes and
            // the panel refreshes. On failure, nothing changes.
            GetElement<ButtonCancelPurchaseSkin>().Up.Subscribe(() =>
            {
                User.Skin.PurchaseCancel(result =>
                {
                    if (result)
                    {
                        Messages.UI.SelectSkin.Send();
                        GetElement<WindowPurchaseSkin>().Off();
                        Refresh();
                    }
                });
            });

            // On failure the purchase window stays open. On success it closes, the panel refreshes
            // and the buy sound plays.
            GetElement<ButtonAcceptPurchaseSkin>().Up.Subscribe(() =>
            {
                User.Skin.PurchaseAccept(result =>
                {
                    if (!result) return;

                    GetElement<WindowPurchaseSkin>().Off();
                    Refresh();

                    SoundManager.PlaySound("Sound_Buy",false);
                });
            });

            GetElement<ButtonOpenPanelSelectEquipment>().Up.Subscribe(() =>
            {
                Main.NewGameState.Send(GameStates.HangarSelectEquipment);
            });


            // Set before the first Refresh so the guard in Refresh lets it through.
            isInitialize = true;
            Refresh();
        }


        protected override void Refresh()
        {
            base.Refresh();
            if(!isInitialize) return;
        }


        private void Update()
        {
            // Releasing Escape does the same as the equipment button.
            if(UnityEngine.Input.GetKeyUp(KeyCode.Escape)) Main.NewGameState.Send(GameStates.HangarSelectEquipment);
        }


        /// <summary>
        /// Binds buttons to skins by index. Buttons beyond the robot's skins are logged and stay
        /// unbound.
        /// </summary>
        private void SetButtonsList(IList<ButtonSelectSkin> buttons)
        {
            // Only the current robot's skins, in list order; the button at index i gets skins[i].
            List<SkinRow> skins = User.Skins.Where(s => s.RobotID == User.Robot.Current.RobotID).ToList();

            for (int i = 0; i < buttons.Count; i++)
            {
                ButtonSelectSkin button = buttons[i];
                // A null entry ends the whole method. Later buttons stay unbound, and no button is
                // renamed or reordered.
                if(button == null) return;

                if (i < skins.Count)
                {
                    button.Postinitialize(skins[i]);
                    // button is a per-iteration local, so each handler acts on its own button. An
                    // already active skin is ignored.
                    button.Up.Subscribe(btn =>
                    {
                        if(button.Skin.IsActive) return;
                        if (button.Skin.IsUnlock)
                        {
                            User.Skin.Activate(button.Skin, activationResult =>
                            {
                                if (activationResult)
                                {
                                    Messages.UI.SelectSkin.Send();
                                    Refresh();
                                }
                            });
                        }
                        else
                        {
                            // A locked skin goes through a purchase request. If the request
                            // succeeds, the purchase window opens, and it shows the price of the
                            // user's current skin.
                            User.Skin.PurchaseRequest(button.Skin, requestResult =>
                            {
                                if (requestResult)
                                {
                                    Messages.UI.SelectSkin.Send();
                                    GetElement<WindowPurchaseSkin>().On();
                                    Refresh();
                                }
                            });
                        }
                    });
                }
                else
                {
                    LogModule.LogError("Ошибка! Нет свободной кнопки для робота.");
                }
            }

            foreach (ButtonSelectSkin button in buttons)
            {
                // A button left without a skin keeps its name and place.
                if (button.Skin == null) continue;
                // Bound buttons take the skin's name and a sibling index equal to its SkinID, e.g.
                // SkinID 2 moves the button to index 2 under its parent.
                button.name = button.Skin.Name;
                button.transform.SetSiblingIndex(button.Skin.SkinID);
            }
        }
    }

}
