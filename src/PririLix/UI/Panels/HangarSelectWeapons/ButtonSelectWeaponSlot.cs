/*
 * One button per weapon slot of the user's current robot, bound to a WeaponSlotRow by
 * Postinitialize. Refresh looks the slot up again by SlotID. A slot that is neither unlocked nor
 * being purchased shows the lock sprite; any other slot shows the sprite of its weapon. The icon
 * is always a square of IconSize.
 */
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using PririLix.Data;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectWeapons {
    public class ButtonSelectWeaponSlot : BaseObjectButton<PanelHangarSelectWeapons, WeaponSlotRow> {
        /// <summary>
        /// This is a 1-based position that the panel matches: the slot at list index i goes to the
        /// button with ButtonID i + 1.
        /// </summary>
        public int          ButtonID;
        public float        IconSize;
        public Image        WeaponIcon;
        public Sprite       LockSprite;
        public Sprite       TransparentSprite;
        public Sprite       NormalMachinegunSprite;
        public Sprite       NormalShotgunSprite;
        public Sprite       NormalRocketLauncherSprite;
        public Sprite       NormalRailgunSprite;

        public WeaponSlotRow WeaponSlot {
            get { return ButtonObject; }
            set { ButtonObject = value; }
        }

        /// <summary>
        /// An open slot reads WeaponSlot.Weapon.WeaponID. IDs 1 to 4 map as in the weapon buttons
        /// but with no active variants, and any other ID gives the transparent sprite.
        /// </summary>
        private Sprite GetSprite() {
            if (!WeaponSlot.IsUnlock && !WeaponSlot.IsPurchasing)
                return LockSprite;
            else {
                switch (WeaponSlot.Weapon.WeaponID) {
                    case 1:
                        return NormalMachinegunSprite;
                    case 2:
                        return NormalShotgunSprite;
                    case 3:
                        return NormalRocketLauncherSprite;
                    case 4:
                        return NormalRailgunSprite;
                    default:
                        return TransparentSprite;
                }
            }
        }

        private void SetIconSize() {
            WeaponIcon.rectTransform.sizeDelta = new Vector2(1, 1) * IconSize;
        }

        /// <summary>
        /// Refresh does nothing until this has run.
        /// </summary>
        public override void Postinitialize(WeaponSlotRow obj) {
            base.Postinitialize(obj);

            isInitialized = true;
        }

        public override void Refresh() {
            base.Refresh();

            if (!isInitialized) return;

            // Reading from the current robot picks up the results of purchases and weapon drops.
            // If no slot matches, the button keeps its old row and sprite.
            var weaponSlot = SettingsModule.User.Robot.Current.WeaponSlots.FirstOrDefault(ws => ws.SlotID == WeaponSlot.SlotID);

            if (weaponSlot != null) {
                WeaponSlot = weaponSlot;
                WeaponIcon.sprite = GetSprite();

                SetIconSize();
            }
        }
    }
}
