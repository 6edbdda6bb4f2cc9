/*
 * Drives the hangar screen where boosts are selected, bought, upgraded and restocked, and where
 * they are dragged into the current robot's boost slots. Start binds each button and window to a
 * handler, caches the four stat bars and the add/upgrade controls, sets isInitialize, then calls
 * Refresh. Each handler calls a User.Boost or User.BoostSlot operation with a callback; on a true
 * result it opens or closes a window and calls Refresh again. Refresh hides every bar and both
 * control rows, then a per-boost routine shows the bars it fills and places the rows below the
 * last bar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PririLix.Core;
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
    public class PanelHangarSelectBoosts : BasePanel
    {
        /// <summary>
        /// Increase bars get MaxValueN times this as their maximum, while Decrease (Reload) bars
        /// get the plain MaxValueN. For example, MaxValue1 = 10 gives a Damage bar maximum of 15.
        /// </summary>
        private const float _maxValueMultiplier = 1.5f;

        protected override void Start()
        {
            base.Start();

            // Cached before the first Refresh, which writes the current boost's name and
            // description into it.
            boostNameDescription = GetElement<BoostNameDescription>();

            // SetHandlersAddBoost, SetHandlersImproveBoost and SetIndicators cache fields that
            // Refresh uses. All of these calls must finish before the Refresh at the end of Start.
            SetHandlersSelectBoost();
            SetHandlersPurchaseBoost();
            SetHandlersImproveBoost();
            SetHandlersAddBoost();
            SetHandlersBoostSlot();
            SetHandlersPurchaseBoostSlot();
            SetIndicators();
            
            // Leaves this screen for equipment selection by sending a new game state. The Escape
            // key in Update does the same.
            GetElement<ButtonOpenSelectEquipment>().Up.Subscribe(() =>
            {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
            });

            // Set only once every handler is bound and every field is cached. Before this point,
            // Refresh returns right after base.Refresh.
            isInitialize = true;
            Refresh();
        }

        protected override void Refresh()
        {
            base.Refresh();

            if (!isInitialize) return;

            // With no current boost the name and description keep their old text.
            if (User.Boost.Current != null)
                boostNameDescription.NameDescription.text = User.Boost.Current.Name.ToUpper() + ". " + User.Boost.Current.Description;

            // All bars are hidden on every pass, so switching to a boost with fewer stats leaves
            // no stale bar on screen. The per-boost routine turns back on only the bars it fills.
            if (Bar1 != null) Bar1.gameObject.SetActive(false);
            if (Bar2 != null) Bar2.gameObject.SetActive(false);
            if (Bar3 != null) Bar3.gameObject.SetActive(false);
            if (Bar4 != null) Bar4.gameObject.SetActive(false);

            // Both rows start hidden and are re-enabled only through RefreshElements. Every
            // per-boost routine returns at once for a locked boost, so a locked boost shows no
            // bars and no rows.
            RefreshAddElements(false, 0);
            RefreshImproveElements(false, 0);

            if (User.Boost.Current != null)
            {
                // Only these five ids have a routine. Any other BoostID matches no case, and its
                // bars and rows stay hidden.
                switch (User.Boost.Current.BoostID)
                {
                    case (int)Id.Boost.Lasersight:
                        RefreshLasersight();
                        break;
                    case (int)Id.Boost.MagneticWave:
                        RefreshMagneticWave();
                        break;
                    case (int)Id.Boost.RocketVolley:
                        RefreshRocketVolley();
                        break;
                    case (int)Id.Boost.Acceleration:
                        RefreshAcceleration();
                        break;
                    case (int)Id.Boost.Mines:
                        RefreshMines();
                        break;
                }
            }
        }

        void Update()
        {
            // GetKeyUp is true only on the frame the key is released, so one press sends a single
            // state change.
            if (Input.GetKeyUp(KeyCode.Escape)) Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
        }

        /// <summary>
        /// Shows or hides the restock row, which is a price label plus a request button. With
        /// enable false both are hidden and the method returns. With enable true the row stays
        /// visible only for an unlocked boost. The label goes to x 25 and the button to x 360, both
        /// at the given height, with the button 2 units higher. The label shows the boost's
        /// UnitPrice.
        /// </summary>
        private void RefreshAddElements(bool enable, float height)
        {
            if (enable)
            {
                buttonRequestAddBoost.gameObject.SetActive(true);
                labelRequestAddBoostPrice.transform.gameObject.SetActive(true);
            }
            else
            {
                buttonRequestAddBoost.gameObject.SetActive(false);
                labelRequestAddBoostPrice.transform.gameObject.SetActive(false);
                return;
            }
            
            if (buttonRequestAddBoost != null && labelRequestAddBoostPrice != null)
            {
                if (User.Boost.Current.IsUnlock)
                {
                    labelRequestAddBoostPrice.transform.gameObject.SetActive(true);
                    labelRequestAddBoostPrice.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(25, height);
                    buttonRequestAddBoost.gameObject.SetActive(true);
                    buttonRequestAddBoost.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, height + 2);
                    labelRequestAddBoostPrice.Refresh(User.Boost.Current.UnitPrice.ToString());
                }
                else
                {
                    buttonRequestAddBoost.gameObject.SetActive(false);
                    labelRequestAddBoostPrice.transform.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// One-bar layout showing Points. RefreshElements(1, false) hides the restock row and puts
        /// the upgrade row at -295.
        /// </summary>
        private void RefreshHealthUp()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(false);
            Bar3.gameObject.SetActive(false);
            Bar4.gameObject.SetActive(false);

            Bar1.Increase("Points", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            RefreshElements(1, false);
        }

        /// <summary>
        /// Same layout logic as RefreshAddElements, but for the upgrade row. It is shown only when
        /// the boost is unlocked and User.Boost.IsNext is true, and the label shows
        /// User.Boost.Next.Price.
        /// </summary>
        private void RefreshImproveElements(bool enable, float height)
        {
            if (enable)
            {
                buttonRequestUpgradeBoost.gameObject.SetActive(true);
                labelUpgradeBoostPrice.transform.gameObject.SetActive(true);
            }
            else
            {
                buttonRequestUpgradeBoost.gameObject.SetActive(false);
                labelUpgradeBoostPrice.transform.gameObject.SetActive(false);
                return;
            }
            
            if (buttonRequestUpgradeBoost != null && labelUpgradeBoostPrice != null)
            {
                if (User.Boost.Current.IsUnlock && User.Boost.IsNext)
                {
                    labelUpgradeBoostPrice.transform.gameObject.SetActive(true);
                    labelUpgradeBoostPrice.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(25, height);
                    buttonRequestUpgradeBoost.gameObject.SetActive(true);
                    buttonRequestUpgradeBoost.GetComponent<RectTransform>().anchoredPosition = new Vector2(360, height + 2);
                    labelUpgradeBoostPrice.Refresh(User.Boost.Next.Price.ToString());
                }
                else
                {
                    buttonRequestUpgradeBoost.gameObject.SetActive(false);
                    labelUpgradeBoostPrice.transform.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// One Lenght bar with no restock row. The upgrade row moves up to -295, where the restock
        /// row would sit.
        /// </summary>
        private void RefreshLasersight()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(false);
            Bar3.gameObject.SetActive(false);
            Bar4.gameObject.SetActive(false);

            Bar1.Increase("Lenght", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            RefreshElements(1, false);
        }

        /// <summary>
        /// Two bars: Points grows and Reload shrinks. Both rows are shown through
        /// RefreshElements(2, true).
        /// </summary>
        private void RefreshMedicine()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(true);
            Bar3.gameObject.SetActive(false);
            Bar4.gameObject.SetActive(false);

            Bar1.Increase("Points", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            Bar2.Decrease("Reload", User.Boost.MaxValue2, User.Boost.Current.Value2, User.Boost.DiferenceValue2);
            RefreshElements(2, true);
        }

        /// <summary>
        /// Three bars (Damage, Count, Reload) and both rows, placed for three bars.
        /// </summary>
        private void RefreshMines()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(true);
            Bar3.gameObject.SetActive(true);
            Bar4.gameObject.SetActive(false);

            // Each bar gets its label, its maximum, the current boost's ValueN and
            // User.Boost.DiferenceValueN, in that order.
            Bar1.Increase("Damage", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            Bar2.Increase("Count", User.Boost.MaxValue2 * _maxValueMultiplier, User.Boost.Current.Value2, User.Boost.DiferenceValue2);
            Bar3.Decrease("Reload", User.Boost.MaxValue3, User.Boost.Current.Value3, User.Boost.DiferenceValue3);
            RefreshElements(3, true);
        }

        /// <summary>
        /// Two bars (Speed, Reload) and both rows.
        /// </summary>
        private void RefreshRocketVolley()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(true);
            Bar3.gameObject.SetActive(false);
            Bar4.gameObject.SetActive(false);

            Bar1.Increase("Speed", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            Bar2.Decrease("Reload", User.Boost.MaxValue2, User.Boost.Current.Value2, User.Boost.DiferenceValue2);
            RefreshElements(2, true);
        }

        /// <summary>
        /// The only four-bar layout: Duration, Speed, Damage and Reload. It puts the rows lowest,
        /// at -490 and -600.
        /// </summary>
        private void RefreshAcceleration()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(true);
            Bar3.gameObject.SetActive(true);
            Bar4.gameObject.SetActive(true);

            Bar1.Increase("Duration", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            Bar2.Increase("Speed", User.Boost.MaxValue2 * _maxValueMultiplier, User.Boost.Current.Value2, User.Boost.DiferenceValue2);
            Bar3.Increase("Damage", User.Boost.MaxValue3 * _maxValueMultiplier, User.Boost.Current.Value3, User.Boost.DiferenceValue3);
            Bar4.Decrease("Reload", User.Boost.MaxValue4, User.Boost.Current.Value4, User.Boost.DiferenceValue4);
            RefreshElements(4, true);
        }

        /// <summary>
        /// Three bars (Range, Freeze, Reload) and both rows.
        /// </summary>
        private void RefreshMagneticWave()
        {
            if (!User.Boost.Current.IsUnlock) return;

            Bar1.gameObject.SetActive(true);
            Bar2.gameObject.SetActive(true);
            Bar3.gameObject.SetActive(true);
            Bar4.gameObject.SetActive(false);

            Bar1.Increase("Range", User.Boost.MaxValue1 * _maxValueMultiplier, User.Boost.Current.Value1, User.Boost.DiferenceValue1);
            Bar2.Increase("Freeze", User.Boost.MaxValue2 * _maxValueMultiplier, User.Boost.Current.Value2, User.Boost.DiferenceValue2);
            Bar3.Decrease("Reload", User.Boost.MaxValue3, User.Boost.Current.Value3, User.Boost.DiferenceValue3);
            RefreshElements(3, true);
        }

        /// <summary>
        /// Places the rows below the last visible bar, moving them 65 units down per extra bar; the
        /// restock row sits at -295, -360, -425 or -490 for 1 to 4 bars. With isBuy true, the
        /// upgrade row sits 110 below the restock row (3 bars: -425 and -535). With isBuy false,
        /// the restock row is hidden and the upgrade row takes its height. A barsCount outside 1 to
        /// 4 leaves both rows hidden, as Refresh set them.
        /// </summary>
        private void RefreshElements(int barsCount, bool isBuy)
        {
            switch (barsCount)
            {
                case 1:
                    if (isBuy)
                    {
                        RefreshAddElements(true, -295f);
                        RefreshImproveElements(true, -405f);
                    }
                    else
                    {
                        RefreshAddElements(false, -295f);
                        RefreshImproveElements(true, -295f);
                    }
                    break;
                case 2:
                    if (isBuy)
                    {
                        RefreshAddElements(true, -360f);
                        RefreshImproveElements(true, -470f);
                    }
                    else
                    {
                        RefreshAddElements(false, -360f);
                        RefreshImproveElements(true, -360f);
                    }
                    break;
                case 3:
                    if (isBuy)
                    {
                        RefreshAddElements(true, -425f);
                        RefreshImproveElements(true, -535f);
                    }
                    else
                    {
                        RefreshAddElements(false, -425f);
                        RefreshImproveElements(true, -425f);
                    }
                    break;                    
                case 4:
                    if (isBuy)
                    {
                        RefreshAddElements(true, -490f);
                        RefreshImproveElements(true, -600f);
                    }
                    else
                    {
                        RefreshAddElements(false, -490f);
                        RefreshImproveElements(true, -490f);
                    }
                    break;
            }
        }

        /// <summary>
        /// Fills and opens the restock window from boostQuantity. For example, a quantity of 3 with
        /// a UnitPrice of 40 gives the label "Buy 3 boost?" and the price "120". Every quantity
        /// change calls this again, so the label and price stay in step.
        /// </summary>
        private void RefreshWindowAddBoost()
        {
            var windowAddBoost = GetElement<WindowAddBoost>();
            var label = "Buy " + boostQuantity + " boost?";
            var price = (boostQuantity * User.Boost.Current.UnitPrice).ToString();
            windowAddBoost.Refresh(label, price, boostQuantity);
            windowAddBoost.On();
        }

        /// <summary>
        /// Caches the restock label and button and hides them, then wires the restock window.
        /// boostQuantity is shared by all these handlers and returns to 1 after a cancel or a
        /// successful accept.
        /// </summary>
        private void SetHandlersAddBoost()
        {
            labelRequestAddBoostPrice = GetElement<LabelRequestAddBoostPrice>();
            labelRequestAddBoostPrice.transform.gameObject.SetActive(false);

            buttonRequestAddBoost = GetElement<ButtonRequestAddBoost>();

            if (buttonRequestAddBoost != null)
            {
                // Opens the window with the current boostQuantity, which is 1 unless a quantity
                // was changed and never cancelled or accepted.
                buttonRequestAddBoost.Up.Subscribe(() =>
                {
                    RefreshWindowAddBoost();
                    Refresh();
                });

                buttonRequestAddBoost.gameObject.SetActive(false);
            }
            
            GetElement<ButtonAddBoostMinus>().Up.Subscribe(() =>
            {
                // The minus and plus buttons keep the quantity between 1 and 5. From 1, minus does
                // nothing; from 5, plus does nothing.
                if (boostQuantity <= 1) return;
                boostQuantity--;
                RefreshWindowAddBoost();
                Refresh();
            });

            GetElement<ButtonAddBoostPlus>().Up.Subscribe(() =>
            {
                if (boostQuantity >= 5) return;
                boostQuantity++;
                RefreshWindowAddBoost();
                Refresh();
            });

            GetElement<WindowAddBoost>().Slider.onValueChanged.AddListener((value) =>
            {
                // The float value is cast to int, which drops the fraction (2.7 becomes 2). The 1
                // to 5 limits of the buttons are not checked here.
                boostQuantity = (int)value;
                RefreshWindowAddBoost();
                Refresh();
            });

            GetElement<ButtonCancelAddBoost>().Up.Subscribe(() =>
            {
                // Resetting to 1 means the next opening starts from one boost.
                GetElement<WindowAddBoost>().Off();
                boostQuantity = 1;
                Refresh();
            });

            GetElement<ButtonAcceptAddBoost>().Up.Subscribe(() =>
            {
                // On a false result the window stays open and the chosen quantity is kept.
                User.Boost.AddAccept(boostQuantity, (result) =>
                {
                    if (!result) return;
                    GetElement<WindowAddBoost>().Off();
                    boostQuantity = 1;
                    Refresh();
                    SoundManager.PlaySound("Sound_Buy", false);
                });
            });
        }

        /// <summary>
        /// Binds each boost slot of the current robot to the button whose ButtonID is its 1-based
        /// index, so slot 0 goes to ButtonID 1. Each slot whose index has no matching position in
        /// the button list logs an error.
        /// </summary>
        private void SetHandlersBoostSlot()
        {
            var buttons = GetElements<ButtonSelectBoostSlot>();
            var items = User.Robot.Current.BoostSlots.ToList();
            for (int i = 0; i < items.Count; i++)
            {
                if (i < buttons.Count)
                {
                    // Matched by ButtonID rather than list position, so the order of buttons in
                    // the hierarchy does not matter.
                    var button = buttons.FirstOrDefault(s => s.ButtonID == i + 1);
                    // Ends the whole method, so the remaining slots get no handlers.
                    if (button == null) return;

                    button.Postinitialize(items[i]);

                    // Clicking an unlocked slot does nothing. Clicking a locked slot requests its
                    // purchase and, on success, opens the slot purchase window, whose handlers are
                    // bound in SetHandlersPurchaseBoostSlot.
                    button.Up.Subscribe((btn) =>
                    {
                        if (button.BoostSlot.IsUnlock) return;
                        User.BoostSlot.PurchaseRequest(button.BoostSlot, result =>
                        {
                            if (result)
                            {
                                GetElement<WindowPurchaseBoostSlot>().On();
                                Refresh();
                            }
                        });
                    });

                    // A drop counts only on an unlocked slot while something is being dragged.
                    // SetBoostToSlot receives just the slot; the dragged boost was passed to
                    // User.Boost.Activate when its drag began.
                    button.Drop.Subscribe((btn, eventData) =>
                    {
                        if (!button.BoostSlot.IsUnlock) return;

                        if (eventData.pointerDrag != null)
                        {
                            User.BoostSlot.SetBoostToSlot(button.BoostSlot, (result) => 
                            {
                                if (result)
                                { 
                                    Refresh();
                                    SoundManager.PlaySound("Sound_Weapon_Boost_Insert", false);
                                }
                            });
                        }
                    });
                }
                else
                    LogModule.LogError("Ошибка! Нет свободной кнопки для бустового слота.");
            }
        }
        
        /// <summary>
        /// Caches the upgrade label and button and hides them. The request button opens the upgrade
        /// window, and only a successful UpgradeAccept closes it, sends SelectBoost and plays the
        /// purchase sound.
        /// </summary>
        private void SetHandlersImproveBoost()
        {
            labelUpgradeBoostPrice = GetElement<LabelUpgradeBoostPrice>();
            labelUpgradeBoostPrice.transform.gameObject.SetActive(false);

            buttonRequestUpgradeBoost = GetElement<ButtonRequestUpgradeBoost>();

            if (buttonRequestUpgradeBoost != null)
            {
                buttonRequestUpgradeBoost.Up.Subscribe(() =>
                {
                    GetElement<WindowUpgradeBoost>().On();
                    Refresh();
                });

                buttonRequestUpgradeBoost.gameObject.SetActive(false);
            }
            
            GetElement<ButtonCancelUpgradeBoost>().Up.Subscribe(() =>
            {
                GetElement<WindowUpgradeBoost>().Off();
                Refresh();
            });

            GetElement<ButtonAcceptUpgradeBoost>().Up.Subscribe(() =>
            {
                User.Boost.UpgradeAccept(result =>
                {
                    if (result) 
                    {
                        Messages.UI.SelectBoost.Send();
                        GetElement<WindowUpgradeBoost>().Off();
                        Refresh();
                        SoundManager.PlaySound("Sound_Buy", false);
                    }
                });
            });
        }
        
        /// <summary>
        /// The boost purchase window is opened by a click on a locked boost in
        /// SetHandlersSelectBoost. Both buttons here close it only when User.Boost reports success.
        /// </summary>
        private void SetHandlersPurchaseBoost()
        {
            GetElement<ButtonCancelPurchaseBoost>().Up.Subscribe(() =>
            {
                User.Boost.PurchaseCancel(result => 
                {
                    if (result)
                    {
                        Messages.UI.SelectBoost.Send();
                        GetElement<WindowPurchaseBoost>().Off();
                        Refresh();
                    }
                });
            });

            GetElement<ButtonAcceptPurchaseBoost>().Up.Subscribe(() =>
            {
                User.Boost.PurchaseAccept(result =>
                {
                    if (result)
                    {
                        GetElement<WindowPurchaseBoost>().Off();
                        Refresh();
                        SoundManager.PlaySound("Sound_Buy", false);
                    }
                });
            });
        }

        /// <summary>
        /// The slot purchase window is opened by a click on a locked slot in SetHandlersBoostSlot.
        /// Both buttons close it only on a true result.
        /// </summary>
        private void SetHandlersPurchaseBoostSlot()
        {
            GetElement<ButtonCancelPurchaseBoostSlot>().Up.Subscribe(() =>
            {
                User.BoostSlot.PurchaseCancel(result => 
                {
                    if (result)
                    {
                        GetElement<WindowPurchaseBoostSlot>().Off();
                        Refresh();
                    }
                });
            });

            GetElement<ButtonAcceptPurchaseBoostSlot>().Up.Subscribe(() =>
            {
                User.BoostSlot.PurchaseAccept(result =>
                {
                    if (result)
                    {
                        GetElement<WindowPurchaseBoostSlot>().Off();
                        Refresh();
                        SoundManager.PlaySound("Sound_Buy", false);
                    }
                });
            });
        }
        
        /// <summary>
        /// Binds the boosts marked IsCurrentModification to the boost buttons in list order, so
        /// boost i goes to buttons[i]. Boosts beyond the button count log an error instead.
        /// </summary>
        private void SetHandlersSelectBoost()
        {
            var buttons = GetElements<ButtonSelectBoost>();
            var items = User.Boosts.Where(b => b.IsCurrentModification).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                if (i < buttons.Count)
                {
                    var button = buttons[i];
                    // Ends the whole method, which also skips the renaming and reordering loop
                    // below.
                    if (button == null) return;

                    button.Postinitialize(items[i]);

                    button.Up.Subscribe((btn) =>
                    {
                        // An active boost ignores clicks. An unlocked boost is activated. A locked
                        // boost triggers a purchase request, and on success the purchase window
                        // opens.
                        if (button.Boost.IsActive) return;
                        if (button.Boost.IsUnlock) {
                            User.Boost.Activate(button.Boost, activationResult =>
                            {
                                if (activationResult)
                                {
                                    Messages.UI.SelectBoost.Send();
                                    Refresh();
                                }
                            });
                        }
                        else {
                            User.Boost.PurchaseRequest(button.Boost, requestResult =>
                            {
                                if (requestResult)
                                {
                                    Messages.UI.SelectBoost.Send();
                                    GetElement<WindowPurchaseBoost>().On();
                                    Refresh();
                                }
                            });
                        }
                    });

                    // Only unlocked boosts can be dragged. The icon is copied to DragIcon and UI
                    // input lock is turned on only after Activate reports success.
                    button.BeginDrag.Subscribe((btn, eventData) =>
                    {
                        if (button.Boost.IsUnlock)
                        {
                            User.Boost.Activate(button.Boost, result =>
                            {
                                if (result)
                                {
                                    Messages.UI.SelectBoost.Send();
                                    button.DragIcon.sprite = button.BoostIcon.sprite;
                                    Messages.UI.LockOnUI.Send(true);
                                    Refresh();
                                }
                            });
                        }
                    });

                    button.Drag.Subscribe((btn, eventData) =>
                    {
                        // Moves the drag icon to the pointer's screen position on every drag
                        // event.
                        if (button.Boost.IsUnlock)
                            button.DragIcon.transform.position = eventData.position;
                    });

                    button.EndDrag.Subscribe((btn, eventData) =>
                    {
                        // Puts the transparent sprite back on DragIcon, returns it to its anchored
                        // origin and releases the UI lock set in BeginDrag. Refresh runs even for
                        // a locked boost.
                        if (button.Boost.IsUnlock)
                        {
                            button.DragIcon.sprite = button.TransparentSprite;
                            button.DragIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);                            
                            Messages.UI.LockOnUI.Send(false);
                        }
                        Refresh();
                    });
                }
                else
                    LogModule.LogError("Ошибка! Нет свободной кнопки для буста.");
            }

            // A button not bound in the loop above keeps its name and place. Sibling order
            // follows BoostID, so on-screen order matches boost ids.
            foreach (var button in buttons)
            {
                if (button.Boost == null) continue;
                // Renames the GameObject to the boost's Name.
                button.name = button.Boost.Name;
                button.transform.SetSiblingIndex(button.Boost.BoostID);
            }
        }

        /// <summary>
        /// Finds each bar by its Name, "Value1" to "Value4", and hides it. A bar that is not found
        /// stays null, and Refresh's null checks skip it.
        /// </summary>
        private void SetIndicators()
        {
            Bar1 = GetElements<HorizontalProgressBar<PanelHangarSelectBoosts>>().FirstOrDefault(i => i.Name == "Value1");
            if (Bar1 != null) Bar1.gameObject.SetActive(false);
            Bar2 = GetElements<HorizontalProgressBar<PanelHangarSelectBoosts>>().FirstOrDefault(i => i.Name == "Value2");
            if (Bar2 != null) Bar2.gameObject.SetActive(false);
            Bar3 = GetElements<HorizontalProgressBar<PanelHangarSelectBoosts>>().FirstOrDefault(i => i.Name == "Value3");
            if (Bar3 != null) Bar3.gameObject.SetActive(false);
            Bar4 = GetElements<HorizontalProgressBar<PanelHangarSelectBoosts>>().FirstOrDefault(i => i.Name == "Value4");
            if (Bar4 != null) Bar4.gameObject.SetActive(false);
        }

        private BoostNameDescription boostNameDescription;
        /// <summary>
        /// Quantity shown in the restock window. The plus and minus buttons keep it within 1 to 5,
        /// and it is reset to 1 after a cancel or a successful accept.
        /// </summary>
        private int boostQuantity = 1;
        /// <summary>
        /// Stat bars in top-to-bottom order. Each per-boost routine fills from Bar1 down, and a
        /// Reload bar is always the last one used.
        /// </summary>
        private HorizontalProgressBar<PanelHangarSelectBoosts> Bar1;
        private HorizontalProgressBar<PanelHangarSelectBoosts> Bar2;
        private HorizontalProgressBar<PanelHangarSelectBoosts> Bar3;
        private HorizontalProgressBar<PanelHangarSelectBoosts> Bar4;
        /// <summary>
        /// Controls cached in SetHandlersAddBoost and SetHandlersImproveBoost and moved by
        /// RefreshAddElements and RefreshImproveElements.
        /// </summary>
        private ButtonRequestAddBoost buttonRequestAddBoost;
        private ButtonRequestUpgradeBoost buttonRequestUpgradeBoost;
        private LabelUpgradeBoostPrice labelUpgradeBoostPrice;
        private LabelRequestAddBoostPrice labelRequestAddBoostPrice;
    }
}
