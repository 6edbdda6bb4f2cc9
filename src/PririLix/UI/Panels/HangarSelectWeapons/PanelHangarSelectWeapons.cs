/*
 * Drives the weapons hangar screen. Start binds the weapon and slot buttons to the user's data and
 * subscribes handlers for activating, buying and upgrading weapons, dragging them into slots and
 * buying slots. It then finds the stat bars and calls Refresh. Each handler that changes data goes
 * through the User weapon or slot service; on success it closes its popup window and calls
 * Refresh. Refresh redraws the weapon name, four stat bars and the upgrade button and price from
 * the current weapon. Both Escape and the equipment button send the equipment-selection game
 * state.
 */
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Data;
using PririLix.UI.Panels.HangarSelectBody;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectWeapons {
    public class PanelHangarSelectWeapons : BasePanel {
        /// <summary>
        /// Scales the maximum passed for rate, ammo and damage. With MaxDamage 40, for example,
        /// damageBar.Increase receives 60. The reload bar gets the unscaled maximum.
        /// </summary>
        private const float _maxValueMultiplier = 1.5f;

        private WeaponNameDescription weaponNameDescription;

        /// <summary>
        /// The four bars stay null when no element has the matching Name, and Refresh skips any bar
        /// that is null.
        /// </summary>
        private HorizontalProgressBar<PanelHangarSelectWeapons>  ammoBar;
        /// <summary>
        /// This is null when the panel has no upgrade request button; both the handler setup and
        /// Refresh check for that.
        /// </summary>
        private ButtonRequestUpgradeWeapon      buttonRequestImproveWeapon;
        private HorizontalProgressBar<PanelHangarSelectWeapons> reloadBar;
        private HorizontalProgressBar<PanelHangarSelectWeapons>  damageBar;
        private LabelUpgradeWeaponPrice         labelImproveWeaponPrice;
        private HorizontalProgressBar<PanelHangarSelectWeapons>   rateBar;

        protected override void Start() {
            base.Start();

            // Refresh writes into this without a null check, so the panel needs a
            // WeaponNameDescription element.
            weaponNameDescription = GetElement<WeaponNameDescription>();

            // Every element is looked up and every handler subscribed before isInitialize is set,
            // because Refresh returns early until then and reads the bars and the price label.
            SetHandlersSelectWeapon();
            SetHandlersPurchaseWeapon();
            SetHandlersImproveWeapon();
            SetHandlersWeaponSlot();
            SetHandlersPurchaseWeaponSlot();
            SetIndicators();

            labelImproveWeaponPrice = GetElement<LabelUpgradeWeaponPrice>();

            // Sends the same equipment-selection state as Escape in Update.
            GetElement<ButtonOpenPanelSelectEquipment>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
            });

            isInitialize = true;
            Refresh();
        }

        /// <summary>
        /// Rate, ammo and damage use Increase against the scaled maxima. Reload uses Decrease
        /// against MaxReloadTime. Each bar is also given the matching Diferen... value from
        /// User.Weapon.
        /// </summary>
        protected override void Refresh() {
            base.Refresh();

            if (!isInitialize) return;

            // A weapon named "Gun" with the description "Fast" shows as "GUN. Fast".
            weaponNameDescription.NameDescription.text = User.Weapon.Current.Name.ToUpper() + ". " + User.Weapon.Current.Description;

            if (rateBar != null)
                rateBar.Increase(User.Weapon.MaxRate * _maxValueMultiplier, User.Weapon.Current.Rate, User.Weapon.DiferenceRate);


            if (ammoBar != null)
                ammoBar.Increase(User.Weapon.MaxAmmo * _maxValueMultiplier, User.Weapon.Current.Ammo, User.Weapon.DiferenceAmmo);


            if (damageBar != null)
                damageBar.Increase(User.Weapon.MaxDamage * _maxValueMultiplier, User.Weapon.Current.Damage, User.Weapon.DiferenceDamage);


            if (reloadBar != null)
                reloadBar.Decrease(User.Weapon.MaxReloadTime, User.Weapon.Current.ReloadTime, User.Weapon.DiferenceReloadTime);


            // The upgrade request button is shown only when a next level exists.
            if (buttonRequestImproveWeapon != null)
                buttonRequestImproveWeapon.gameObject.SetActive(User.Weapon.IsNext);

            if (labelImproveWeaponPrice == null) return;

            // When a next level exists, the price label is shown with that level's price;
            // otherwise it is hidden.
            if (User.Weapon.IsNext) {
                labelImproveWeaponPrice.transform.gameObject.SetActive(true);
                labelImproveWeaponPrice.Refresh(User.Weapon.Next.Price.ToString());
            }
            else
                labelImproveWeaponPrice.transform.gameObject.SetActive(false);
        }

         
        /// <summary>
        /// Leaves for equipment selection when the Escape key is released, just as the equipment
        /// button does.
        /// </summary>
        private void Update() {
            if (Input.GetKeyUp(KeyCode.Escape))
                Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
        }

        /// <summary>
        /// The request button only opens the upgrade window and calls no service, and cancel only
        /// closes it. Accept calls UpgradeAccept. On a true result it sends SelectWeapon, closes
        /// the window, refreshes and plays the buy sound. A false result leaves the window open and
        /// logs nothing.
        /// </summary>
        private void SetHandlersImproveWeapon() {
            buttonRequestImproveWeapon = GetElement<ButtonRequestUpgradeWeapon>();

            if (buttonRequestImproveWeapon != null) {
                buttonRequestImproveWeapon.Up.Subscribe(() => {
                    GetElement<WindowUpgradeWeapon>()
                        .On();
                    Refresh();
                });
            }

            GetElement<ButtonCancelUpgradeWeapon>().Up.Subscribe(() => {
                GetElement<WindowUpgradeWeapon>().Off();
                Refresh();
            });

            GetElement<ButtonAcceptUpgradeWeapon>().Up.Subscribe(() => {
                User.Weapon.UpgradeAccept(result => {
                    if (!result) return;

                    Messages.UI.SelectWeapon.Send();

                    GetElement<WindowUpgradeWeapon>()
                        .Off();
                    Refresh();
                    SoundManager.PlaySound("Sound_Buy", false);
                });
            });
        }

        /// <summary>
        /// A purchase is opened from a weapon button through PurchaseRequest; these two handlers
        /// settle it through the service. A failure in either one is only logged, and the window
        /// stays open.
        /// </summary>
        private void SetHandlersPurchaseWeapon() {
            GetElement<ButtonCancelPurchaseWeapon>().Up.Subscribe(() => {
                User.Weapon.PurchaseCancel(result => {
                    if (result) {
                        // Only the cancel path sends SelectWeapon; the accept path plays the buy
                        // sound instead.
                        Messages.UI.SelectWeapon.Send();

                        GetElement<WindowPurchaseWeapon>()
                        .Off();
                        Refresh();
                    }
                    else
                        Debug.LogError("Error of cancellation weapon purchase!");
                });
            });

            GetElement<ButtonAcceptPurchaseWeapon>().Up.Subscribe(() => {
                User.Weapon.PurchaseAccept(result => {
                    if (result) {
                        GetElement<WindowPurchaseWeapon>()
                            .Off();
                        Refresh();
                        SoundManager.PlaySound("Sound_Buy", false);
                    }
                    else
                        Debug.LogError("Error of confirmation weapon purchase!");
                });
            });
        }

        /// <summary>
        /// Settles a slot purchase opened by a slot button. Unlike the weapon handlers, neither
        /// path sends a message, and a failure is only logged.
        /// </summary>
        private void SetHandlersPurchaseWeaponSlot() {
            GetElement<ButtonCancelPurchaseWeaponSlot>().Up.Subscribe(() => {
                User.WeaponSlot.PurchaseCancel(result => {
                    if (result) {
                        GetElement<WindowPurchaseWeaponSlot>().Off();
                        Refresh();
                    }
                    else
                        Debug.LogError("Error of cancellation weapon slot purchase!");
                });
            });

            GetElement<ButtonAcceptPurchaseWeaponSlot>().Up.Subscribe(() => {
                User.WeaponSlot.PurchaseAccept(result => {
                    if (result) {
                        GetElement<WindowPurchaseWeaponSlot>().Off();
                        Refresh();
                        SoundManager.PlaySound("Sound_Buy", false);
                    }
                    else
                        Debug.LogError("Error of confirmation weapon slot purchase!");
                });
            });
        }

        /// <summary>
        /// Pairs the i-th current-modification weapon with the i-th button in GetElements order.
        /// Weapons beyond the number of buttons are logged and skipped, and buttons beyond the
        /// number of weapons stay unbound.
        /// </summary>
        private void SetHandlersSelectWeapon() {
            var buttons = GetElements<ButtonSelectWeapon>();

            // Only rows marked as the current modification are bound, matching the lookup that
            // ButtonSelectWeapon.Refresh uses.
            var weapons = User.Weapons.Where(b => b.IsCurrentModification)
                .ToList();

            for (var i = 0; i < weapons.Count; i++) {
                if (i < buttons.Count) {
                    var button = buttons[i];

                    // A null button ends the whole method, so later weapons stay unbound and the
                    // renaming loop below does not run.
                    if (button == null) return;

                    button.Postinitialize(weapons[i]);

                    // The variable button is declared inside the loop, so each lambda keeps its
                    // own button. Clicking the active weapon does nothing. An unlocked weapon is
                    // activated. A locked weapon starts a purchase request and, on success, opens
                    // the purchase window.
                    button.Up.Subscribe((btn) => {
                        if (button.Weapon.IsActive) return;

                        if (button.Weapon.IsUnlock) {
                            User.Weapon.Activate(button.Weapon, result => {
                                if (result) {
                                    Messages.UI.SelectWeapon.Send();
                                    Refresh();
                                }
                                else
                                    Debug.LogError("Error of activation weapon!");
                            });
                        }
                        else {
                            User.Weapon.PurchaseRequest(button.Weapon, result => {
                                if (result) {
                                    Messages.UI.SelectWeapon.Send();

                                    GetElement<WindowPurchaseWeapon>()
                                        .On();
                                    Refresh();
                                }
                                else
                                    Debug.LogError("Error of purchase request of weapon!");
                            });
                        }
                    });

                    // Starting a drag on an unlocked weapon activates it first. Only after a
                    // successful activation does the drag icon take the weapon's sprite and
                    // LockOnDrag get sent true. That activation is what makes the weapon current
                    // for a later drop on a slot.
                    button.BeginDrag.Subscribe((btn, eventData) => {
                        if (button.Weapon.IsUnlock) {
                            User.Weapon.Activate(button.Weapon, result => {
                                if (result) {
                                    Messages.UI.SelectWeapon.Send();

                                    button.DragIcon.sprite = button.WeaponIcon.sprite;

                                    Messages.Player.LockOnDrag.Send(true);

                                    Refresh();
                                }
                                else
                                    Debug.LogError("Error of activation weapon!");
                            });
                        }
                    });

                    // The drag icon follows the pointer position for unlocked weapons.
                    button.Drag.Subscribe((btn, eventData) => {
                        if (button.Weapon.IsUnlock) {
                            button.DragIcon.transform.position = eventData.position;
                        }
                    });

                    // For an unlocked weapon, this clears the drag icon, puts it back at anchored
                    // position (0, 0) and sends LockOnDrag false. Refresh runs in every case.
                    button.EndDrag.Subscribe((btn, eventData) => {
                        if (button.Weapon.IsUnlock) {
                            button.DragIcon.sprite = button.TransparentSprite;

                            button.DragIcon.GetComponent<RectTransform>()
                                .anchoredPosition = new Vector2(0, 0);
                            Messages.Player.LockOnDrag.Send(false);
                        }

                        Refresh();
                    });
                }
                else
                    LogModule.LogError("Ошибка! Нет свободной кнопки для оружия.");
            }

            // Each bound button is renamed after its weapon and moved to the sibling index equal
            // to its WeaponID; ID 3, for example, goes to index 3.
            foreach (var button in buttons) {
                // A button left without a weapon keeps its name and place.
                if (button.Weapon == null) continue;
                button.name = button.Weapon.Name;
                button.transform.SetSiblingIndex(button.Weapon.WeaponID);
            }
        }

        /// <summary>
        /// Slot index 0 goes to the button with ButtonID 1. Buttons with IDs from 1 up to the slot
        /// count must exist, because First throws when none matches.
        /// </summary>
        private void SetHandlersWeaponSlot() {
            var buttons = GetElements<ButtonSelectWeaponSlot>();

            var weaponSlots = User.Robot.Current.WeaponSlots.ToList();

            for (var i = 0; i < weaponSlots.Count; i++) {
                if (i < buttons.Count) {
                    var button = buttons.First(s => s.ButtonID == i + 1);

                    if (button == null) return;

                    button.Postinitialize(weaponSlots[i]);

                    // Clicking an unlocked slot does nothing. A locked slot calls PurchaseRequest
                    // with no result callback and opens the purchase window at once.
                    button.Up.Subscribe((btn) => {
                        if (button.WeaponSlot.IsUnlock) return;

                        User.WeaponSlot.PurchaseRequest(button.WeaponSlot);

                        GetElement<WindowPurchaseWeaponSlot>()
                            .On();
                        Refresh();
                    });

                    // A drop counts only on an unlocked slot. Beyond checking that a dragged
                    // object exists, the dropped object is not read. On success the handler sends
                    // ChangeWeapon, refreshes and plays the insert sound.
                    button.Drop.Subscribe((btn, eventData) => {
                        if (!button.WeaponSlot.IsUnlock) return;

                        if (eventData.pointerDrag != null) {
                            User.WeaponSlot.SetWeaponToSlot(button.WeaponSlot, result => {
                                if (result) {
                                    Messages.UI.ChangeWeapon.Send();
                                    Refresh();
                                    SoundManager.PlaySound("Sound_Weapon_Boost_Insert", false);
                                }
                                else
                                    Debug.LogError("Error of setting weapon to slot!");
                            }); // set current weapon to weapon slot.
                        }
                    });
                }
                else
                    LogModule.LogError("Ошибка! Нет свободной кнопки для оружейного слота.");
            }
        }

        /// <summary>
        /// Bars are chosen by their Name string, so their subclass types play no part. No bar is
        /// looked up for scatter.
        /// </summary>
        private void SetIndicators() {

            rateBar = GetElements<HorizontalProgressBar<PanelHangarSelectWeapons>>().FirstOrDefault(i => i.Name == "Rate");
            ammoBar = GetElements<HorizontalProgressBar<PanelHangarSelectWeapons>>().FirstOrDefault(i => i.Name == "Ammo");
            damageBar = GetElements<HorizontalProgressBar<PanelHangarSelectWeapons>>().FirstOrDefault(i => i.Name == "Damage");
            reloadBar = GetElements<HorizontalProgressBar<PanelHangarSelectWeapons>>().FirstOrDefault(i => i.Name == "Reload");
        }
    }
}
