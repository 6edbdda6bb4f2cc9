/*
 * One button per weapon on the weapons hangar panel, bound to a WeaponRow by Postinitialize.
 * Refresh looks the weapon up again among the user's weapons by ID, taking the row marked as the
 * current modification. It then sets the icon sprite and size from the active state, the level
 * text and a lock overlay. The panel wires the click and drag events, and uses DragIcon and
 * TransparentSprite while a drag is in progress.
 */
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using PririLix.Data;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectWeapons {
    public class ButtonSelectWeapon : BaseObjectButton<PanelHangarSelectWeapons, WeaponRow> {
        public float     NormalIconSize;
        public float     ActiveIconSize;
        public Image     WeaponIcon;
        public Image     LockIcon;
        public Text      WeaponModificationLevel;

        public Sprite    LockSprite;
        public Sprite    TransparentSprite;
        public Sprite    NormalMachinegunSprite;
        public Sprite    ActiveMachinegunSprite;
        public Sprite    NormalShotgunSprite;
        public Sprite    ActiveShotgunSprite;
        public Sprite    NormalRocketLauncherSprite;
        public Sprite    ActiveRocketLauncherSprite;
        public Sprite    NormalRailgunSprite;
        public Sprite    ActiveRailgunSprite;
        public Image     DragIcon;

        /// <summary>
        /// A typed view of the base button object; setting it rebinds the button to another row.
        /// </summary>
        public WeaponRow Weapon {
            get { return ButtonObject; }
            set { ButtonObject = value; }
        }

        /// <summary>
        /// Refresh does nothing until this has run, so a button the panel never binds keeps the
        /// look it has in the scene.
        /// </summary>
        public override void Postinitialize(WeaponRow obj) {
            base.Postinitialize(obj);

            isInitialized = true;
        }

        public override void Refresh() {
            base.Refresh();

            if (!isInitialized) return;

            // Rebinding to a fresh row makes a new modification level or a change of activation
            // show up. If no current-modification row has this ID, Weapon becomes null and only
            // the error is logged.
            Weapon = SettingsModule.User.Weapons.FirstOrDefault(w => w.WeaponID == Weapon.WeaponID && w.IsCurrentModification);

            if (Weapon != null) {
                WeaponIcon.sprite = GetSprite();
                SetIconSize();
                // For example, ModificationLevel 2 shows as "LVL 2".
                WeaponModificationLevel.text = "LVL " + Weapon.ModificationLevel;
                // The lock overlay is cleared for an unlocked weapon and for one being purchased;
                // any other weapon shows the lock sprite.
                if (Weapon.IsUnlock || Weapon.IsPurchasing)
                    LockIcon.sprite = TransparentSprite;
                else
                    LockIcon.sprite = LockSprite;
            }
            else
                LogModule.LogError("Ошибка получения корпуса кнопкой " + GetHashCode());
        }

        /// <summary>
        /// IDs 1 to 4 map to the machinegun, shotgun, rocket launcher and railgun sprites, using
        /// the active variant when the weapon is active. For example, ID 3 while active gives
        /// ActiveRocketLauncherSprite. Any other ID gets the transparent sprite.
        /// </summary>
        private Sprite GetSprite() {
            switch (Weapon.WeaponID) {
                case 1:
                    return (Weapon.IsActive) ? ActiveMachinegunSprite : NormalMachinegunSprite;
                case 2:
                    return (Weapon.IsActive) ? ActiveShotgunSprite : NormalShotgunSprite;
                case 3:
                    return (Weapon.IsActive) ? ActiveRocketLauncherSprite : NormalRocketLauncherSprite;
                case 4:
                    return (Weapon.IsActive) ? ActiveRailgunSprite : NormalRailgunSprite;
                default:
                    return TransparentSprite;
            }
        }

        private void SetIconSize() {
            // The icon becomes a square whose side is ActiveIconSize when the weapon is active and
            // NormalIconSize otherwise.
            WeaponIcon.rectTransform.sizeDelta = (Weapon.IsActive) ? new Vector2(1, 1) * ActiveIconSize : new Vector2(1, 1) * NormalIconSize;
        }
    }
}
