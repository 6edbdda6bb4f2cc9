/*
 * Shows one weapon slot's state on the fight panel and runs its ammo and reload timing. PanelFight
 * calls Postinitialize with the slot row. That call picks sprites by weapon ID, subscribes Reset
 * to player-destroy and panel-reset messages, and refills ammo. After that, Update styles the icon
 * by whether the slot is active, fills the ring with remaining ammo or reload progress, and sends
 * reload progress for the active slot. Shots reach the button through Shot or through PanelFight
 * decrementing CurrentAmmo, and a magazine reload starts once ammo reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

using PririLix.BaseClasses;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Data;


namespace PririLix.UI.Panels.Fight
{
    public class ButtonWeaponSlot : BaseElement<PanelFight>
    {
        public int     ButtonID;
        public Color   NormalColor;
        public Color   ActiveColor;
        public Color   ReloadColor;

        private Sprite activeSprite;
        private Image  filler;
        private Image  icon;
        private Text   reloadLabel;
        private Sprite normalSprite;

		/// <summary>
		/// This timer counts the full magazine reload started by ReloadWeapon; reloadTimer below
		/// counts the delay between shots started by ReloadAmmo.
		/// </summary>
		readonly Timer reloadWeaponTimer = new Timer();
        readonly Timer reloadTimer       = new Timer();

        public int  CurrentAmmo   { get; set; }

        /// <summary>
        /// Set in Postinitialize when the slot has no weapon; a blocked slot skips Update, and
        /// PanelFight will not activate it.
        /// </summary>
        public bool isBlocked     { get; set; }
        public bool IsReloadWeapon { get; set; }
        public bool IsReloadAmmo  { get; set; }

        public  WeaponSlotRow Slot { get; set; }

        /// <summary>
        /// Does nothing until Postinitialize has run, and blocked slots keep the grey filler set
        /// there.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (isInitialized == false || isBlocked == true) { return; }

            if (Slot.IsActive == true)
            {
                icon.sprite = activeSprite;
                icon.rectTransform.sizeDelta = new Vector2(100, 100);
                icon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                filler.color = ActiveColor;
                // The active slot reports 1.0 each frame; while a shot delay runs, a second Reload
                // send later in the same frame carries the timer value.
                Messages.Player.Reload.Send(1.0f);
            }
            else
            {
                icon.sprite = normalSprite;
                icon.rectTransform.sizeDelta = new Vector2(80, 80);
                icon.color = new Color(0.7f, 0.7f, 0.7f, 0.9f);
                filler.color = NormalColor;
            }

            // During a magazine reload the ring turns counter-clockwise with the timer value and
            // the label takes the icon's place; when the timer, fed the frame delta, reports done,
            // Reset refills ammo and the reload sound plays.
            if (IsReloadWeapon == true)
            {
                filler.fillClockwise = false;
                filler.color = ReloadColor;
                filler.fillAmount = reloadWeaponTimer.Value;
                reloadLabel.enabled  = true;
                icon.enabled = false;

                if (reloadWeaponTimer.IsTime(Time.deltaTime) == true)
                {
                    Reset();
                    SoundManager.PlaySound("Sound_Reload_Weapon", false);
                }
            }
            else
            {
                filler.fillClockwise = true;
                // Fill is the share of the magazine left; for example, 3 of 12 rounds gives 0.25.
                filler.fillAmount = ((float)CurrentAmmo / (float)Slot.Weapon.Ammo);
                reloadLabel.enabled = false;
                icon.enabled = true;

                // This check catches ammo that reaches zero through PanelFight.OnShot, which
                // changes CurrentAmmo without calling Shot.
                if (CurrentAmmo == 0) { ReloadWeapon(); }
            }

            // The shot delay only clears its own flag here; nothing in this class refuses a shot
            // while it runs.
            if (IsReloadAmmo == true )
            {
                if (reloadTimer.IsTime(Time.deltaTime) == true)
                {
                    IsReloadAmmo = false;
                }
            }

            if (Slot.IsActive == true && IsReloadWeapon == true)
            {
                Messages.Player.ReloadWeapon.Send(reloadWeaponTimer.Value);
            }

            // Weapon ID 1, the machinegun sprite case, sends no shot-delay progress.
            if (Slot.IsActive == true && IsReloadAmmo == true && Slot.Weapon.WeaponID!=1)
            {
                Messages.Player.Reload.Send(reloadTimer.Value);
            }
        }
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
        }

        /// <summary>
        /// The guard keeps a running reload from restarting when a double tap, Shot or the
        /// zero-ammo check in Update calls again.
        /// </summary>
        public void ReloadWeapon()
        {
            if(IsReloadWeapon == true) { return; }
            IsReloadWeapon = true;
            reloadWeaponTimer.Start(Slot.Weapon.ReloadTime);
        }

        /// <summary>
        /// Expects the children in this order: icon image, fill image, reload text.
        /// </summary>
        public void Postinitialize(WeaponSlotRow slot)
        {
            Messages.Player.PlayerDestroy.Subscribe(Reset);
            Messages.UI.ResetPanelFight.Subscribe(Reset);
            Slot = slot;

            icon = transform.GetChild(0).GetComponent<Image>();
            filler = transform.GetChild(1).GetComponent<Image>();
            reloadLabel = transform.GetChild(2).GetComponent<Text>();

            // IDs 1 to 4 get their weapon sprites and any other positive ID gets a transparent
            // one; zero or lower blocks the slot with a grey, half-transparent filler.
            if (Slot.Weapon.WeaponID > 0)
            {
                this.isBlocked = false;

                switch (Slot.Weapon.WeaponID)
                {
                    case 1:
                        this.normalSprite = GetSprite(SpriteType.Weapon_Normal_Machinegun);
                        this.activeSprite = GetSprite(SpriteType.Weapon_Active_Machinegun);
                        break;

                    case 2:
                        this.normalSprite = GetSprite(SpriteType.Weapon_Normal_Shotgun);
                        this.activeSprite = GetSprite(SpriteType.Weapon_Active_Shotgun);
                        break;

                    case 3:
                        this.normalSprite = GetSprite(SpriteType.Weapon_Normal_RocketLauncher);
                        this.activeSprite = GetSprite(SpriteType.Weapon_Active_RocketLauncher);
                        break;

                    case 4:
                        this.normalSprite = GetSprite(SpriteType.Weapon_Normal_Railgun);
                        this.activeSprite = GetSprite(SpriteType.Weapon_Active_Railgun);
                        break;

                    default:
                        this.normalSprite = GetSprite(SpriteType.Common_Transparent);
                        this.activeSprite = GetSprite(SpriteType.Common_Transparent);
                        break;
                }
            }
            else
            {
                this.isBlocked = true;
                this.normalSprite = GetSprite(SpriteType.Common_Transparent);
                this.activeSprite = GetSprite(SpriteType.Common_Transparent);
                this.filler.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
            
            // Reset fills the magazine before isInitialized lets Update run, so the first frame
            // shows a full ring.
            Reset();
            isInitialized = true;
		}

        /// <summary>
        /// With a 3-round magazine, shots leave 2 and 1, each starting the shot delay, and then 0,
        /// which starts the magazine reload.
        /// </summary>
        public void Shot()
        {
            CurrentAmmo--;
            if (CurrentAmmo == 0)
            {
                ReloadWeapon();
            }
            else
            {
                ReloadAmmo();
            }
        }

		private static Sprite GetSprite(SpriteType type)
        {
            return Messages.Resources.GetSprite.Request(type);
        }

        void ReloadAmmo()
        {
            if (IsReloadAmmo == true) { return; }

            IsReloadAmmo = true;
            // Rate reads as shots per minute: Rate 120 gives a 0.5 s delay; a Rate of 0 gives an
            // endless delay.
            reloadTimer.Start(60f / Slot.Weapon.Rate);
        }

		/// <summary>
		/// Runs at reload end, on player destruction, on panel reset and at setup; it clears both
		/// reload states, refills the magazine and shows a full ring.
		/// </summary>
		void Reset()
        {
			IsReloadWeapon = false;
			IsReloadAmmo   = false;
			CurrentAmmo    = Slot.Weapon.Ammo;
			filler.fillAmount = 1.0f;
        }
	}
}
