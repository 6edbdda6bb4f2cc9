/*
 * Turns rotation-stick messages into shots from the active weapon slot. OnRotationStickData sets
 * isStick while the stick is held. Update then fires the machine gun (weapon ID 1) with a looping
 * sound on each frame the button reports no reload, until release, reload or game over; other
 * weapons fire once on release. Fire spawns projectiles at the slot's muzzle with small random
 * jitter, sets their damage, plays the weapon's sound and starts muzzle flashes. Pause, game over
 * and player destruction reset flags or audio.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Settings;
using PririLix.UI.Panels.Fight;
using PririLix.Tools;
using PririLix.Weapons;
using PririLix.Data;
using System.Collections;
using UnityEngine;

namespace PririLix.Player.Modules
{
    public class ModuleWeaponControl : Module<PlayerModel>
    {
        public AudioClip MachinegunSound;
        public AudioClip ShotgunSound;
        public AudioClip RocketlauncherSound;

        /// <summary>
        /// Raised right before each Fire call, since Fire does nothing unless it is set, and
        /// cleared when Fire ends.
        /// </summary>
        private bool isFire;
        /// <summary>
        /// True while the stick is held with a non-zero vector and the weapon is not reloading; it
        /// drives machine-gun fire in Update.
        /// </summary>
        private bool isStick;
        private bool _isGamePause;
        private bool isGameOver;
        private GameObject _ammoRoot;

        /// <summary>
        /// Tracks whether the looping machine-gun sound is playing, so Update starts it only once
        /// per burst.
        /// </summary>
        private bool isPlaySound;

        private AudioSource _audio;

        public ModuleWeaponControl()
        {
        }

        private void Update()
        {
            if (!IsInitialized || _isGamePause) return;
            if (isStick)
            {
                ButtonWeaponSlot button = Messages.UI.GetActiveButtonWeaponSlot.Request();
                // Only the machine gun (ID 1) fires from Update; other IDs wait for stick release
                // in OnRotationStickData.
                switch (button.Slot.Weapon.WeaponID)
                {
                    case 1:
                        // The machine gun shoots on every frame in which the button reports
                        // neither reload state.
                        if (!isFire && !button.IsReloadWeapon && !button.IsReloadAmmo)
                        {
                            isFire = true;
                            if (!isPlaySound)
                            {
                                isPlaySound = true;
                                _audio.clip = MachinegunSound;
                                _audio.loop = true;
                                _audio.volume = 0.5f;
                                _audio.Play();
                            }
                            Fire();
                        }
                        // Weapon reload or game over ends the burst; the stick must send a new
                        // non-zero vector to restart it, since isStick is raised only in
                        // OnRotationStickData.
                        if (button.IsReloadWeapon || isGameOver)
                        {
                            isStick = false;
                            isFire = false;
                            _audio.Stop();
                            isPlaySound = false;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();
            LogModule.LogMessage("Старт инициализации модуля управления оружием робота.");
            Messages.UI.RotationStickData.Subscribe(OnRotationStickData);
            Messages.Player.PlayerDestroy.Subscribe(Reset);
            Messages.UI.GamePause.Subscribe(OnGamePause);
            Messages.Main.GameOver.Subscribe(OnGameOver);
        }

        protected override void Start()
        {
            base.Start();
            // Disabled in the hangar, which stops Update; the message handlers check
            // gameObject.activeSelf and the flags instead.
            this.enabled = !(Messages.Main.GetCurrentControlMode.Request() == ControlMode.Hangar);
            _audio = this.GetComponent<AudioSource>();
            _audio.playOnAwake = false;
            _ammoRoot = GameObject.Find("AmmoRoot") ?? new GameObject("AmmoRoot");
            IsInitialized = true;
            LogModule.LogMessage("Инициализация модуля управления оружием робота успешно завершена.");
        }

        /// <summary>
        /// Called on player destruction; it clears the firing flags without stopping the audio
        /// source.
        /// </summary>
        private void Reset()
        {
            isFire = false;
            isStick = false;
            isPlaySound = false;
        }

        private void Fire()
        {
            ButtonWeaponSlot button = Messages.UI.GetActiveButtonWeaponSlot.Request();
            if (!isFire)
                return;
            WeaponRow weapon = button.Slot.Weapon;
            // Damage = weapon damage × body multiplier × model multiplier; e.g. 10 × 1.5 × 2 gives
            // 30 per projectile.
            float bodyDamageMultiplier = SettingsModule.User.Body.Current.DamageMultiplier;
            string ammoID = string.Empty;
            Vector3 startPosition = GetStartPosition(button.Slot.SlotID);
            Quaternion startRotation = GetStartRotation(button.Slot.SlotID);
            // Yaw offsets in degrees for the shotgun's seven projectiles, a 12-degree fan; the
            // count of 7 below matches the array's length.
            float[] ammoPositions = new float[] { -6f, -4f, -2f, 0f, 2f, 4f, 6f };
            int ammoCount = weapon.WeaponID == 2 ? 7 : 1;
           
            switch (weapon.WeaponID)
            {
                // The machine gun's looping sound is handled in Update, so this case sets no clip.
                case 1:
                    ammoID = "Player_Ammo_Machinegun";
                    break;
                case 2:
                    ammoID = "Player_Ammo_Shotgun";
                    _audio.clip = ShotgunSound;
                    _audio.loop = false;
                    _audio.volume = 0.3f;
                    _audio.Play();
                    break;
                case 3:
                    ammoID = "Player_Ammo_Rocketlauncher";
                    _audio.clip = RocketlauncherSound;
                    _audio.loop = false;
                    _audio.volume = 1f;
                    _audio.Play();
                    break;
                // Weapon ID 4 reuses the shotgun clip and volume.
                case 4:
                    ammoID = "Player_Ammo_Gauss";
                    _audio.clip = ShotgunSound;
                    _audio.loop = false;
                    _audio.volume = 0.3f;
                    _audio.Play();
                    break;
                default:
                    break;
            }
            for (int i = 0; i < ammoCount; i++)
            {
                // Each projectile gets up to ±0.3 units of position offset and ±1 degree of
                // rotation on each axis.
                Vector3 positionJitter = new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f));
                Quaternion rot = Quaternion.Euler(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)));

                GameObject ammo = UnitManager.Spawn(ammoID, startPosition + positionJitter, startRotation * rot, true);
                // A failed spawn skips that projectile; the shot still counts through button.Shot
                // below.
                if (ammo == null) continue;
                ammo.layer = LayerMask.NameToLayer("PlayerProjectiles");
                if (weapon.WeaponID == 2)
                    ammo.transform.eulerAngles += new Vector3(0f, ammoPositions[i], 0f);
                ammo.GetComponent<Ammo>().Init(weapon.Damage * bodyDamageMultiplier * model.DamageMultiplier);

                // One flash coroutine starts per projectile, so a shotgun shot starts seven.
                if (SettingsModule.User.Settings.QualityLevel != (int)QualityLevel.Low)
                    StartCoroutine(FireFlash());
            }
            // Reported once per Fire call, however many projectiles spawned.
            button.Shot();
            isFire = false;
        }

        private IEnumerator FireFlash()
        {
            // The coroutine body runs up to its first yield inside the Fire call, so it reads the
            // same active slot as Fire.
            ButtonWeaponSlot button = Messages.UI.GetActiveButtonWeaponSlot.Request();
            GameObject weapon = null;
            float delay = 0f;
            switch (button.Slot.SlotID)
            {
                case 1:
                    weapon = model.Weapon1;
                    // The flash lasts 0.1 s for slots 1 and 2 and 0.2 s for slots 3 and 4.
                    delay = 0.1f;
                    break;
                case 2:
                    weapon = model.Weapon2;
                    delay = 0.1f;
                    break;
                case 3:
                    weapon = model.Weapon3;
                    delay = 0.2f;
                    break;
                case 4:
                    weapon = model.Weapon4;
                    delay = 0.2f;
                    break;
                default:
                    break;
            }
            if (weapon == null) yield break;
            Gun gun = weapon.GetComponent<Gun>();
            if (gun == null) yield break;
            gun.Flash.SetActive(true);
            yield return new WaitForSeconds(delay);
            gun.Flash.SetActive(false);
        }

        private Vector3 GetStartPosition(int slotID)
        {
            // Muzzle point for slots 1–4; any other ID gives the world origin.
            switch (slotID)
            {
                case 1:
                    return model.Weapon1.GetComponent<Gun>().AmmoStartPosition.transform.position;
                case 2:
                    return model.Weapon2.GetComponent<Gun>().AmmoStartPosition.transform.position;
                case 3:
                    return model.Weapon3.GetComponent<Gun>().AmmoStartPosition.transform.position;
                case 4:
                    return model.Weapon4.GetComponent<Gun>().AmmoStartPosition.transform.position;
                default:
                    return Vector3.zero;
            }
        }

        private Quaternion GetStartRotation(int slotID)
        {
            // Projectiles start facing the weapon slot's forward; other IDs give the identity
            // rotation.
            switch (slotID)
            {
                case 1:
                    return Quaternion.LookRotation(model.WeaponSlot1.forward);
                case 2:
                    return Quaternion.LookRotation(model.WeaponSlot2.forward);
                case 3:
                    return Quaternion.LookRotation(model.WeaponSlot3.forward);
                case 4:
                    return Quaternion.LookRotation(model.WeaponSlot4.forward);
                default:
                    return Quaternion.identity;
            }
        }

        private void OnRotationStickData(Vector2 data)
        {
            if (!this.gameObject.activeSelf) return;
            ButtonWeaponSlot button = Messages.UI.GetActiveButtonWeaponSlot.Request();
            // Holding needs a non-zero vector, no game over and no weapon reload; anything else
            // counts as a release.
            if (!isGameOver && data.magnitude > 0f && !button.IsReloadWeapon)
            {
                isStick = true;
            }
            else
            {
                isStick = false;
                // Releasing the machine gun only ends its burst and sound; it does not fire.
                switch (button.Slot.Weapon.WeaponID)
                {
                    case 1:
                        isFire = false;
                        _audio.Stop();
                        isPlaySound = false;
                        return;
                    default:
                        break;
                }

                // Other weapons fire a single shot on release unless they are reloading or the game
                // is paused.
                if (!isFire && !_isGamePause && !button.IsReloadWeapon && !button.IsReloadAmmo)
                {
                    isFire = true;
                    Fire();
                }
            }
        }

        private void OnGamePause(bool value)
        {
            _isGamePause = value;
            // The loop sound starts again with the next frame that fires.
            isPlaySound = false;
            if (_audio != null)
                _audio.Stop();
        }

        /// <summary>
        /// Also makes every later stick message count as a release, and ends a machine-gun burst in
        /// Update.
        /// </summary>
        private void OnGameOver()
        {
            isGameOver = true;
            if (_audio != null)
                _audio.Stop();
        }

        private void OnDestroy()
        {
            Messages.UI.RotationStickData.Unscribe(OnRotationStickData);
            Messages.Player.PlayerDestroy.Unscribe(Reset);
            Messages.UI.GamePause.Unscribe(OnGamePause);
            Messages.Main.GameOver.Unscribe(OnGameOver);
            if (_audio != null)
                _audio.Stop();
        }
    }
}
