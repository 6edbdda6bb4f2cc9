/*
 * Runs the in-fight HUD. Awake subscribes to shot, armor, wave, AI-kill, control-mode and
 * game-over messages. Start collects child elements, orders the weapon and boost buttons by
 * ButtonID to match the robot's slots, wires the menu and result buttons, and sets the labels; On
 * repeats part of this setup when the panel comes back. Stick drags store pixel offsets, and a
 * coroutine sends their directions a few times a second, only when they change. On game over the
 * HUD hides and the score window counts up the results in parallel coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using PririLix.BaseClasses;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Data;


namespace PririLix.UI.Panels.Fight
{
    public class PanelFight : BasePanel
    {
        /// <summary>
        /// Checks per second; SendSticksData waits 1/3 ≈ 0.333 s between checks.
        /// </summary>
        const float SendStickDataFrequency = 3.00f;


        private ArmorBar ArmorBar;
        private List<ButtonBoostSlot> boostSlotButtons;

        /// <summary>
        /// Running total of AI-kill points, set to 0 in Start and On.
        /// </summary>
        private int scores;

        /// <summary>
        /// Last stick values sent, compared each tick so unchanged input is not resent.
        /// </summary>
        private Vector2 lastMotionData;
        private Vector2 lastRotationData;
        /// <summary>
        /// Current drag offset in pixels, clamped to the stick radius and zeroed on release.
        /// </summary>
        private Vector2 _motionData;
		private Vector2 _motionStickCenter;
		private MotionStick _motionStick;
        private Vector2 _rotationData;
        private Vector2 _rotationStickCenter;
		private RotationStick _rotationStick;

        private CanvasScaler _canvasScaler;
        private Canvas _canvas;

        private ScoreLabel ScoreLabel;
        private StartWaveLabel StartWaveLabel;
        private WaveLabel WaveLabel;

        private List<ButtonWeaponSlot> weaponSlotButtons;
        private WindowGameMenu windowMenu;
        private WindowScore windowScore;

        /// <summary>
        /// Animates the wave-start banner: it moves up 160 units per second (40 × 4), grows 0.02 in
        /// scale and loses 0.01 alpha per frame, so from full alpha it hides after about 100 frames
        /// and its text is cleared.
        /// </summary>
        private void Update()
        {
            if (StartWaveLabel == null || StartWaveLabel.gameObject.activeSelf == false) { return; }
            RectTransform rTransform = StartWaveLabel.GetComponent<RectTransform>();
            if (rTransform == null) { return; }
            rTransform.anchoredPosition += new Vector2(0,40) * Time.deltaTime * 4.0f;
            rTransform.localScale       += new Vector3(0.02f, 0.02f, 0.02f);

            StartWaveLabel.Label.color -= new Color(0, 0, 0, 0.01f);
            if (StartWaveLabel.Label.color.a <= 0)
            {
                StartWaveLabel.gameObject.SetActive(false);
                StartWaveLabel.Label.text = string.Empty;
            }
        }

        /// <summary>
        /// ResetPanelFight goes out first, so every subscribed weapon slot resets ammo and reload
        /// state before the base class turns the panel off.
        /// </summary>
        public override void Off()
        {
            Messages.UI.ResetPanelFight.Send();
            base.Off();
        }

        /// <summary>
        /// The base call can run before Start has found the elements; isInitialize stays false
        /// until the end of Start, so the rebuild below runs only on later activations.
        /// </summary>
        public override void On()
        {
            base.On();
            if(isInitialize == false) { return; }

            InitWeaponButtons();
            InitBoostButtons();
            InitMotionStick();
            InitRotationStick();
            
            StartCoroutine(SendSticksData());

            if (windowMenu != null) { windowMenu.gameObject.SetActive(false); }
            scores = 0;
            if (WaveLabel != null)
            {
                WaveLabel = GetElement<WaveLabel>();
                WaveLabel.Label.text = "WAVE 0";
            }
            if (ScoreLabel != null)
            {
                ScoreLabel = GetElement<ScoreLabel>();
                ScoreLabel.Label.text = "SCORE 0";
            }
        }

        /// <summary>
        /// Subscriptions here run once per panel instance; Start and On do not add more.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Messages.Player.Shot.Subscribe(OnShot);
            Messages.Player.PlayerArmor.Subscribe(OnPlayerArmor);
            Messages.UI.GetActiveButtonWeaponSlot.Subscribe(OnGetActiveButtonWeaponSlot);
            Messages.Waves.StartWave.Subscribe(OnStartWave);
            Messages.AI.AIDestroy.Subscribe(OnAIDestroy);
            Messages.Main.ChangeControlMode.Subscribe(OnChangeControlMode);
            Messages.Main.GameOver.Subscribe(OnGameOver);

            _canvas = GetComponentInParent<Canvas>();
            _canvasScaler = GetComponentInParent<CanvasScaler>();
        }

        protected override void Start()
        {
            base.Start();

            InitMotionStick();
            InitRotationStick();
            // Sorting by ButtonID makes button i match WeaponSlots[i] in InitWeaponButtons, so it
            // must come before that call; the same holds for the boost buttons.
            weaponSlotButtons = GetElements<ButtonWeaponSlot>().OrderBy(b => b.ButtonID).ToList();
            InitWeaponButtons();
            boostSlotButtons = GetElements<ButtonBoostSlot>().OrderBy(b => b.ButtonID).ToList();
            InitBoostButtons();
            ArmorBar = GetElement<ArmorBar>();
            windowMenu = GetElement<WindowGameMenu>();
            windowMenu.gameObject.SetActive(false);
            windowScore = GetElement<WindowScore>();
            windowScore.gameObject.SetActive(false);

            // Opening the menu freezes game time with timeScale 0, broadcasts the pause and locks
            // the panel; Resume below undoes each step.
            GetElement<ButtonOpenGameMenu>().Up.Subscribe(() =>
            {
                Time.timeScale = 0.0f;
                Messages.UI.GamePause.Send(true);
                windowMenu.gameObject.SetActive(true);
                Messages.UI.LockPanelFight.Send(true);
            });
            GetElement<ButtonResume>().Up.Subscribe(() =>
            {
                Time.timeScale = 1.0f;
                Messages.UI.GamePause.Send(false);
                windowMenu.gameObject.SetActive(false);
                Messages.UI.LockPanelFight.Send(false);
            });
            GetElement<ButtonExit>().Up.Subscribe(() =>
            {
                // Time scale is restored before the state change, because a zero scale would stay
                // in force in the hangar.
                Time.timeScale = 1.0f;
                
                Messages.UI.GamePause.Send(false);
                windowMenu.gameObject.SetActive(false);
                Messages.UI.LockPanelFight.Send(false);
                Messages.Main.NewGameState.Send(GameStates.LoadHangar);
            });
            // Each control-mode button sends its mode and swaps the highlight colors of the pair.
            GetElement<ButtonControlMode1>().Up.Subscribe(() =>
            {
                Messages.Main.NewControlMode.Send(ControlMode.Fight1);
                GetElement<ButtonControlMode1>().Image.color = GetElement<ButtonControlMode1>().ActiveColor;
                GetElement<ButtonControlMode2>().Image.color = GetElement<ButtonControlMode2>().NormalColor;
            });            
            GetElement<ButtonControlMode2>().Up.Subscribe(() =>
            {
                Messages.Main.NewControlMode.Send(ControlMode.Fight2);
                GetElement<ButtonControlMode2>().Image.color = GetElement<ButtonControlMode2>().ActiveColor;
                GetElement<ButtonControlMode1>().Image.color = GetElement<ButtonControlMode1>().NormalColor;
            });
            // Replay and Garage sit on the result window; they restore time and sound and bring
            // the HUD back (SwitchElements(true) also hides the score window) before loading the
            // next state.
            GetElement<ButtonReplay>().Up.Subscribe(() =>
            {
                Time.timeScale = 1.0f;
                SoundManager.UnPauseAll();
                SwitchElements(true);
                Messages.Main.NewGameState.Send(GameStates.LoadFight);
            });
            GetElement<ButtonGarage>().Up.Subscribe(() =>
            {
                Time.timeScale = 1.0f;
                SoundManager.UnPauseAll();
                SwitchElements(true);
                Messages.Main.NewGameState.Send(GameStates.LoadHangar);
            });
            



            StartWaveLabel = GetElement<StartWaveLabel>();
            StartWaveLabel.gameObject.SetActive(false);
            scores = 0;
            WaveLabel = GetElement<WaveLabel>();
            WaveLabel.Label.text = "WAVE 0";
            ScoreLabel = GetElement<ScoreLabel>();
            ScoreLabel.Label.text = "SCORE 0";

            StartCoroutine(SendSticksData());

            // Set last, so On and OnStartWave do nothing until every element above has been found.
            isInitialize = true;
            Refresh();
        }

        protected override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Blocked buttons are ignored; otherwise only the given button's slot ends up active and
        /// every other slot is cleared, which ButtonWeaponSlot.Update reads for its styling.
        /// </summary>
        private void ActivateWeaponSlotButton(ButtonWeaponSlot _button)
        {
            if(_button.isBlocked == true) { return; }
            foreach (var b in weaponSlotButtons)
            {
                b.Slot.IsActive = (b == _button);
            }
        }

        /// <summary>
        /// Returns null when no slot is active.
        /// </summary>
        private ButtonWeaponSlot GetActiveButtonWeaponSlot()
        {
            return GetElements<ButtonWeaponSlot>().FirstOrDefault(b => b.Slot.IsActive == true);
        }

        /// <summary>
        /// Needs at least as many boost slots on the current robot as there are buttons; a slot
        /// with boost ID 0 hides its button.
        /// </summary>
        private void InitBoostButtons()
        {
            for (int i = 0; i < boostSlotButtons.Count; i++)
            {
                ButtonBoostSlot button = boostSlotButtons[i];
                BoostSlotRow slotRow =  User.Robot.Current.BoostSlots[i];

                button.gameObject.SetActive(slotRow.Boost.BoostID != 0);

                button.Postinitialize(User, slotRow);

                // Clear keeps re-init from stacking handlers. Boost 1 starts at once as a passive;
                // every other boost waits for a tap.
                button.Up.Clear();
                if (slotRow.Boost.BoostID != (int)Id.Boost.Lasersight)
                {
                    button.Up.Subscribe((eventData) =>
                    {
                        button.StartBoost();
                    });
                }
                else
                {
                    button.StartBoost();
                }
            }
        }

		/// <summary>
		/// The drag limit is 0.3 of the stick width; a 200-wide stick allows 60 px. Drag stores the
		/// pointer's offset from the stick's world position, clamped to that radius. Release zeroes
		/// it, and the zero vector's normalized form is zero, so the sender reports a stop.
		/// </summary>
		private void InitMotionStick()
		{
			_motionStick = GetElement<MotionStick>();
            _motionStick.PostInitialize(0.3f);
			_motionStick.StickPointer.anchoredPosition = _motionData = Vector2.zero;
			_motionStickCenter = _motionStick.rectTransform.anchoredPosition;
            var maxDeltaPos = _motionStick.rectTransform.rect.width * _motionStick.MaxDeltaPos;
			_motionStick.Drag.Clear();
			_motionStick.Drag.Subscribe(eventData =>
			{
                var dragPosition = Vector2.ClampMagnitude(eventData.position - (Vector2)_motionStick.transform.position, maxDeltaPos);
                _motionStick.StickPointer.anchoredPosition = _motionData = dragPosition;
            });
			_motionStick.Down.Clear();
			_motionStick.Down.Subscribe(eventData =>
			{
                Messages.UI.MotionStickDown.Send();
			});
			_motionStick.Up.Clear();
			_motionStick.Up.Subscribe(eventData =>
			{
                _motionStick.StickPointer.anchoredPosition = _motionData = Vector2.zero;
                Messages.UI.MotionStickUp.Send();
            });
		}

        /// <summary>
        /// Works like InitMotionStick. It also zeroes lastRotationData, so a freshly reset stick
        /// sends nothing until it is dragged.
        /// </summary>
        private void InitRotationStick()
		{
			_rotationStick = GetElement<RotationStick>();
            _rotationStick.PostInitialize(0.3f, 1.0f);

			_rotationStick.StickPointer.anchoredPosition = _rotationData = lastRotationData = Vector2.zero;
			_rotationStickCenter = new Vector2(Screen.width + _rotationStick.rectTransform.anchoredPosition.x,
											   _rotationStick.rectTransform.anchoredPosition.y);
            var maxDeltaPos = _rotationStick.rectTransform.rect.width * _rotationStick.MaxDeltaPos;
			_rotationStick.Drag.Clear();
			_rotationStick.Drag.Subscribe(eventData =>
			{
                var dragPosition = Vector2.ClampMagnitude(eventData.position - (Vector2)_rotationStick.transform.position, maxDeltaPos);
                _rotationStick.StickPointer.anchoredPosition = _rotationData = dragPosition;

            });
			_rotationStick.Down.Clear();
			_rotationStick.Down.Subscribe(eventData =>
			{
                Messages.UI.RotationStickDown.Send();
			});
			_rotationStick.Up.Clear();
			_rotationStick.Up.Subscribe(eventData =>
			{
                _rotationStick.StickPointer.anchoredPosition = _rotationData = Vector2.zero;
                Messages.UI.RotationStickUp.Send();
            });
		}

		/// <summary>
		/// Needs at least one button and at least as many weapon slots as buttons. A tap activates
		/// the slot and sends its SlotID to the Lasersight boost; a double tap starts a manual
		/// reload. The final call activates the first button, but if that slot is blocked the call
		/// returns and slot flags stay unchanged.
		/// </summary>
		private void InitWeaponButtons()
        {
            for (int i = 0; i < weaponSlotButtons.Count; i++)
            {
                ButtonWeaponSlot button = weaponSlotButtons[i];
                WeaponSlotRow slotRow = User.Robot.Current.WeaponSlots[i];

                button.gameObject.SetActive(slotRow.Weapon.WeaponID != 0);

                button.Postinitialize(slotRow);


                button.Up.Clear();
                button.Up.Subscribe(eventData =>
                {
                    ActivateWeaponSlotButton(button);
                    Messages.Boosts.LasersightSlot.Send(button.Slot.SlotID);
                    Refresh();

                });
                button.DoubleClick.Clear();
                button.DoubleClick.Subscribe(evenData =>
                {
                    button.ReloadWeapon();
                });
            }

            ActivateWeaponSlotButton(weaponSlotButtons[0]);
        }

        /// <summary>
        /// Only directions are sent, for example an offset of (30, 40) becomes (0.6, 0.8). Rotation
        /// input is sent as rotation in Fight1 and as motion in Fight2; other modes send nothing
        /// but still update the last value. WaitForSeconds uses scaled time, so the loop stalls
        /// while timeScale is 0.
        /// </summary>
        private IEnumerator SendSticksData()
        {
            while(true)
            {
                if (lastMotionData != _motionData)
                {
                    lastMotionData = _motionData;
                    Messages.UI.MotionStickData.Send(_motionData.normalized);
                }
                if (lastRotationData != _rotationData)
                {
                    lastRotationData = _rotationData;
                    switch (Messages.Main.GetCurrentControlMode.Request())
                    {
                        case ControlMode.Fight1:
                            Messages.UI.RotationStickData.Send(_rotationData.normalized);
                            break;
                        case ControlMode.Fight2:
                            Messages.UI.MotionStickData.Send(_rotationData.normalized);
                            break;
                    }
                }
                yield return new WaitForSeconds(1 / SendStickDataFrequency);
            }
        }

        /// <summary>
        /// True shows the HUD and hides the score window; false does the opposite.
        /// </summary>
        private void SwitchElements(bool state)
        {
            _motionStick.gameObject.SetActive(state);
            _rotationStick.gameObject.SetActive(state);

            foreach (var button in weaponSlotButtons)
            {
                button.gameObject.SetActive(state);
            }

            foreach (var button in boostSlotButtons)
            {
                button.gameObject.SetActive(state);
            }

            ArmorBar.gameObject.SetActive(state);
            WaveLabel.gameObject.SetActive(state);
            ScoreLabel.gameObject.SetActive(state);
            GetElement<ButtonOpenGameMenu>().gameObject.SetActive(state);

            windowScore.gameObject.SetActive(!state);
        }

        //Game is Over
        private IEnumerator ResultScoreCounter(int value)
        {
            int start = 0;
            if (value > 500) { start = value - 500; }
            for (int i = start; i <= value; i += 5)
            {
                GetElement<ScoreValue>().Value.text = i.ToString();
                yield return new WaitForSeconds(0.007f);
            }
            GetElement<ScoreValue>().Value.text = value.ToString();
            SoundManager.PlaySound("Sound_End_Count", false);
        }

        /// <summary>
        /// A step of 1 ends the loop on the exact value, so no final assignment is needed.
        /// </summary>
        private IEnumerator ResultWavesCounter(int value)
        {
            int start = 0;
            if (value > 500) { start = value - 500; }
            for (int i = start; i <= value; i += 1)
            {
                GetElement<WavesValue>().Value.text = i.ToString();
                yield return new WaitForSeconds(0.007f);
            }
            SoundManager.PlaySound("Sound_End_Count", false);
        }

        private IEnumerator ResultBotsKilledCounter(int value)
        {
            int start = 0;
            if (value > 500) { start = value - 500; }
            for (int i = start; i <= value; i++)
            {
                GetElement<BotsKilledValue>().Value.text = i.ToString();
                yield return new WaitForSeconds(0.007f);
            }
            SoundManager.PlaySound("Sound_End_Count", false);
       }
       
        /// <summary>
        /// Counts up like ResultScoreCounter, with the same 500 cap and step of 5.
        /// </summary>
        private IEnumerator ResultExperienceCounter(int value)
        {
            int start = 0;
            if (value > 500) { start = value - 500; }
            for (int i = start; i <= value; i += 5)
            {
                GetElement<TotalExpValue>().Value.text = i.ToString();
                yield return new WaitForSeconds(0.007f);
            }
            GetElement<TotalExpValue>().Value.text = value.ToString();
            SoundManager.PlaySound("Sound_End_Count", false);
        }

        private IEnumerator ResultSilverCounter(int value)
        {
            int start = 0;
            if (value > 500) { start = value - 500; }
            for (int i = start; i <= value; i += 5)
            {
                GetElement<TotalSilverValue>().Value.text = i.ToString();
                yield return new WaitForSeconds(0.007f);
            }
            GetElement<TotalSilverValue>().Value.text = value.ToString();
            SoundManager.PlaySound("Sound_End_Count", false);
        }






        /// <summary>
        /// Adds the points to the total and shows the new sum in one expression.
        /// </summary>
        private void OnAIDestroy(GameObject robot, int point)
        {            
            ScoreLabel.Label.text = "SCORE " + (scores += point);
        }

        private void OnChangeControlMode(ControlMode prevMode, ControlMode curMode)
        {
            Debug.Log("Panel Fight. Control Mode: " + curMode);
        }

        private ButtonWeaponSlot OnGetActiveButtonWeaponSlot()
        {
            return GetActiveButtonWeaponSlot();
        }

        /// <summary>
        /// Armor is shown as a 0–1 fraction. Small positive values round up so a living player
        /// shows at least 1% (0.004 → "1%"), negatives clamp to 0, and the percent is truncated
        /// (0.456 → "45%").
        /// </summary>
        private void OnPlayerArmor(float value)
        {
            if (ArmorBar == null) { return; }

            if (value < 0.01f & value > 0)
            {
                value = 0.01f;
            }

            if (value <= 0f)
            {
                value = 0f;
            }

            ArmorBar.Filler.fillAmount = value;
            ArmorBar.Label.text = (int)(value * 100) + "%";
        }
        
        /// <summary>
        /// Changes ammo directly rather than through ButtonWeaponSlot.Shot, so no shot delay starts
        /// here; the slot's Update starts the reload when ammo reaches zero.
        /// </summary>
        private void OnShot()
        {
            ButtonWeaponSlot button = GetActiveButtonWeaponSlot();
            button.CurrentAmmo -= 1;
            button.Refresh();
        }

        /// <summary>
        /// Resetting position, scale and alpha restarts the banner animation in Update; the fixed
        /// wave label is updated too.
        /// </summary>
        private void OnStartWave(int number)
        {
            if (isInitialize == false) { return; }
            RectTransform rTransform = StartWaveLabel.GetComponent<RectTransform>();
            rTransform.anchoredPosition = new Vector2(0, 0);
            rTransform.localScale       = new Vector3(1.0f, 1.0f, 1.0f);

            StartWaveLabel.Label.text  = "WAVE " + number;
            StartWaveLabel.Label.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            StartWaveLabel.gameObject.SetActive(true);

            WaveLabel.Label.text = "WAVE " + number;
        }

        /// <summary>
        /// Reads the latest score entry. StopAllCoroutines stops the stick sender and any running
        /// counters before the five result counters start together.
        /// </summary>
        private void OnGameOver()
        {
            ScoreRow score = SettingsModule.User.Score.Last();
            SwitchElements(false);
            StopAllCoroutines();
            StartCoroutine(ResultScoreCounter(score.Points));
            StartCoroutine(ResultWavesCounter(score.Waves));
            StartCoroutine(ResultBotsKilledCounter(score.Killed));
            StartCoroutine(ResultExperienceCounter(Messages.Waves.GetCurrentExperience.Request()));
            StartCoroutine(ResultSilverCounter(Messages.Waves.GetCurrentSilver.Request()));
        }
    }
}
