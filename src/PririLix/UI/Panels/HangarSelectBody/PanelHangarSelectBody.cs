/*
 * Drives the hangar's body-select screen. It pairs the current robot's bodies with select buttons
 * and wires the purchase and upgrade accept and cancel buttons to the user's body operations. It
 * also draws the speed, armor and damage-multiplier bars and the upgrade price. Start wires the
 * handlers and finds the elements before it sets isInitialize, because Refresh does nothing until
 * that flag is set. Handlers call Refresh once their action succeeds, so the bars, the upgrade
 * button and the price follow the latest body state. Escape and the equipment button both switch
 * the game state to equipment selection.
 */
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectBody
{
    public class PanelHangarSelectBody : BasePanel
    {
        /// <summary>
        /// Each bar's maximum is the body's top stat times this factor, so a MaxSpeed of 10 gives a
        /// bar maximum of 15.
        /// </summary>
        private const float _maxValueMultiplier = 1.5f;
        
        /// <summary>
        /// These are cached by Start. Any of them may be null when the panel lacks the element, and
        /// Refresh skips the null ones.
        /// </summary>
        private HorizontalProgressBar<PanelHangarSelectBody> armorBar;
        private ButtonRequestUpgradeBody buttonRequestImproveBody;
        private HorizontalProgressBar<PanelHangarSelectBody> damageMultiplierBar;
        private LabelUpgradeBodyPrice labelImproveBodyPrice;
        private HorizontalProgressBar<PanelHangarSelectBody> speedBar;
        
        protected override void Start()
        {
            base.Start();
			
            SetHandlersSelectBody();
            SetHandlersPurchaseBody();
            SetHandlersImproveBody();
            SetIndicators();

            // Refresh hides this label whenever the body has no next modification.
            labelImproveBodyPrice = GetElement<LabelUpgradeBodyPrice>();

            GetElement<ButtonOpenPanelSelectEquipment>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
            });
    
            // Set before the first Refresh, which returns at once while the flag is false.
            isInitialize = true;

            Refresh();
        }

        protected override void Refresh()
        {
            base.Refresh();
            if (!isInitialize) return;

            if (speedBar != null)
            {
                // Each bar gets three values in this order: the scaled maximum, the current stat
                // and the Diference value for that stat.
                speedBar.Increase(
                    User.Body.MaxSpeed * _maxValueMultiplier,
                    User.Body.Current.Speed,
                    User.Body.DiferenceSpeed);
            }
            
            if (armorBar != null)
            {
                armorBar.Increase(
                    User.Body.MaxArmor * _maxValueMultiplier,
                    User.Body.Current.Armor,
                    User.Body.DiferenceArmor);
            }


            if (damageMultiplierBar != null)
            {
                damageMultiplierBar.Increase(
                    User.Body.MaxDamageMultiplier * _maxValueMultiplier,
                    User.Body.Current.DamageMultiplier,
                    User.Body.DiferenceDamageMultiplier);
            }

            if (buttonRequestImproveBody != null)
            {
                // The upgrade request button is shown only while the body has a next modification.
                buttonRequestImproveBody.gameObject.SetActive(User.Body.IsNext);
            }

            // A missing label ends Refresh here. This is the last step, so nothing else is
            // skipped.
            if (labelImproveBodyPrice == null)
            {
                return;
            }

            // The price shown is that of the next modification, which is the cost of the upgrade.
            if (User.Body.IsNext)
            {
                labelImproveBodyPrice.transform.gameObject.SetActive(true);
                labelImproveBodyPrice.Refresh(User.Body.Next.Price.ToString());
            }
            else
            {
                labelImproveBodyPrice.transform.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            // Escape is read on key release each frame and leads to the same state as the
            // equipment button.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
            }
        }

        private void SetHandlersImproveBody()
        {
            // The request button is optional here, and Refresh also copes with its absence.
            buttonRequestImproveBody = GetElement<ButtonRequestUpgradeBody>();
            if (buttonRequestImproveBody != null)
            {
                buttonRequestImproveBody.Up.Subscribe(() => {
                    // This only opens the upgrade window; nothing is charged until the accept
                    // button below is pressed.
                    GetElement<WindowUpgradeBody>().On();
                    Refresh();
                });                
            }
            
            GetElement<ButtonCancelUpgradeBody>().Up.Subscribe(() => {
                GetElement<WindowUpgradeBody>().Off();
                Refresh();
            });
            
            GetElement<ButtonAcceptUpgradeBody>().Up.Subscribe(() => {
                // UpgradeAccept reports success through the callback. On false the window stays
                // open and nothing is redrawn.
                User.Body.UpgradeAccept(result => {
                    if (!result)
                    {
                        return;
                    }

                    // Other listeners hear of the changed body through this message before the
                    // window closes and this panel redraws.
                    Messages.UI.SelectBody.Send();
                    GetElement<WindowUpgradeBody>().Off();
                    Refresh();
                    SoundManager.PlaySound("Sound_Buy", false);
                });
            });
        }
		
        void SetHandlersPurchaseBody()
        {
            GetElement<ButtonCancelPurchaseBody>().Up.Subscribe(() => {
                // On success the window closes and the panel redraws. On failure only an error is
                // logged and the window stays open.
                User.Body.PurchaseCancel(result => {
                    if (result)
                    {
                        Messages.UI.SelectBody.Send();
                        GetElement<WindowPurchaseBody>().Off();
                        Refresh();
                    }
                    else
                    {
                        Debug.LogError("Error of cancellation of purchase a body");
                    }
                });
            });
            
            GetElement<ButtonAcceptPurchaseBody>().Up.Subscribe(() => {
                // Unlike the cancel path, a confirmed purchase sends no SelectBody message; it
                // closes the window, redraws the panel and plays the buy sound.
                User.Body.PurchaseAccept(result => {
                    if (result)
                    {
                        GetElement<WindowPurchaseBody>().Off();
                        Refresh();
                        SoundManager.PlaySound("Sound_Buy", false);
                    }
                    else
                    {
                        Debug.LogError("Error of confirmation of purchase a body");
                    }
                });
            });
        }
        void SetHandlersSelectBody()
        {
            // Bodies of the current robot at their current modification are given to buttons by
            // position, so the i-th body goes to the i-th button found.
            var buttons = GetElements<ButtonSelectBody>();
            var bodies = User.Bodies.Where(b => b.RobotID == User.Robot.Current.RobotID && b.IsCurrentModification).ToList();
            for (var i = 0; i < bodies.Count; i++)
            {
                // Bodies beyond the button count are logged and skipped, so with 4 bodies and 3
                // buttons the fourth body gets no button.
                if (i >= buttons.Count)
                {
                    LogModule.LogError("Ошибка! Нет свободной кнопки для корпуса.");
                    continue;
                }

                var button = buttons[i];
                // A null button ends the whole method, so later bodies get no button and the
                // naming pass below does not run.
                if (button == null)
                {
                    return;
                }

                button.Postinitialize(bodies[i]);

                // Reads button.Body rather than bodies[i], so the handler sees the row that the
                // button re-fetched on its last Refresh.
                button.Up.Subscribe(btn => {
                    // Clicking the body that is already active does nothing.
                    if (button.Body.IsActive)
                    {
                        return;
                    }

                    // An unlocked body is activated directly. A locked body starts a purchase
                    // request, which opens the purchase window on success.
                    if (button.Body.IsUnlock)
                    {
                        User.Body.Activate(button.Body, result => {
                            if (result)
                            {
                                Messages.UI.SelectBody.Send();
                                Refresh();
                            }
                            else
                            {
                                Debug.LogError("Error of activation a body");
                            }
                        });
                    }
                    else
                    {
                        User.Body.PurchaseRequest(button.Body, result => {
                            if (result)
                            {
                                Messages.UI.SelectBody.Send();
                                GetElement<WindowPurchaseBody>().On();
                                Refresh();
                            }
                            else
                            {
                                Debug.LogError("Error of purchasing a body");
                            }
                        });
                    }
                });
            }

            // Buttons are renamed after their body and reordered by BodyID, so the button for a
            // body with BodyID 2 becomes the third child of its parent.
            foreach (var button in buttons)
            {
                // A button left without a body keeps its name and place.
                if (button.Body == null) continue;
                button.name = button.Body.Name;
                button.transform.SetSiblingIndex(button.Body.BodyID);
            }
        }

        void SetIndicators()
        {
            // Bars are found by their Name, not by the Indicator subclasses. FirstOrDefault leaves
            // a field null when no bar has that name, and Refresh checks for that.
            speedBar =
                GetElements<HorizontalProgressBar<PanelHangarSelectBody>>().FirstOrDefault(
                    i => i.Name == "Speed");

            armorBar =
                GetElements<HorizontalProgressBar<PanelHangarSelectBody>>().FirstOrDefault(
                    i => i.Name == "Armor");

            damageMultiplierBar =
                GetElements<HorizontalProgressBar<PanelHangarSelectBody>>().FirstOrDefault(
                    i => i.Name == "DamageMultiplier");
        }
    }
}
