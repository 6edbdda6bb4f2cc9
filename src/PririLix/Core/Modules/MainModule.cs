/*
 * Drives the game's top-level flow from one persistent component: a game-state machine loads the
 * hangar or fight scene, and scene-load callbacks advance it to the matching loaded state. After
 * the load completes, the player robot is built in the hangar or at a random respawn point, and
 * the state moves on to main menu or fight along with the control mode. It relays Unity's Update
 * and FixedUpdate as messages and answers requests for the current states and the Inspector
 * toggles. Robot selection changes rebuild the hangar robot, keeping its idle animation time and
 * its last reported position.
 */
using System.Linq;
using PririLix.Core;
using PririLix.Core.Common;
using PririLix.Core.Modules.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

namespace PririLix.Core.Modules
{
    public class MainModule : MonoBehaviour
    {
        #region Constants - Константы

        private const float RespawnDelay = 5f;

        #endregion

        /// <summary>
        /// Inspector toggles that other modules read through request messages; LogModule, for
        /// instance, checks LogOn before each write.
        /// </summary>
        public bool DevelopMode;
        public bool SoundsOn;
        public bool LogOn;
        public bool ShowFPS;

        #region Data - Данные

        private StateMachine<ControlMode> _controlModeMachine;
        /// <summary>
        /// Ensures the welcome greeting shows only on the first hangar load of a run.
        /// </summary>
        private bool _isStarted;
        private int _mapNumber;
        private StateMachine<GameStates> _stateMachine;
        private GameObject _userRobot;
        /// <summary>
        /// Root that the robot is parented to; it is not kept across scene loads, so
        /// InitializeHangar recreates it once Unity reports it destroyed.
        /// </summary>
        private GameObject _parentPlayerObject; // корневой объект игрока

        /// <summary>
        /// Player level last seen; a higher stored level on a hangar load triggers the level-up
        /// greeting once.
        /// </summary>
        private int _currentLevel;

        /// <summary>
        /// Last transform reported on Messages.Player.BodyTransform, used to place the hangar
        /// robot.
        /// </summary>
        private Transform _playerBodyTransform;

        #endregion

        #region Private and Protected methods - Закрытые и защищённые методы

        /// <summary>
        /// Начальная инициализация компонета
        /// </summary>
        private void Awake ()
        {
            // Keeps this object, its state machines and all subscriptions alive across the hangar
            // and fight scene loads.
            DontDestroyOnLoad(gameObject);

            _controlModeMachine = new StateMachine<ControlMode>(ControlMode.None, Messages.Main.ChangeControlMode);
            _stateMachine = new StateMachine<GameStates>(GameStates.Awake, Messages.Main.ChangeGameState);

            // Two hooks per state change: the OnChanged handler starts scene loads, and the
            // SendingComplete handler builds the player once a loaded state arrives.
            _stateMachine.OnChanged.Subscribe(OnChangeGameState);
            _stateMachine.SendingComplete.Subscribe(OnChangeGameStateSendingComplete);

            Messages.Main.NewGameState.Subscribe(OnNewGameState);
            Messages.Main.NewControlMode.Subscribe(OnNewControlMode);

            // All three selection messages rebuild the hangar robot the same way.
            Messages.UI.SelectRobot.Subscribe(OnChangetRobot);
            Messages.UI.SelectBody.Subscribe(OnChangetRobot);
            Messages.UI.ChangeWeapon.Subscribe(OnChangetRobot);

            Messages.Main.GetCurrentControlMode.Subscribe(OnGetCurrentControlMode);
            Messages.Main.GetCurrentGameState.Subscribe(OnGetCurrentGameState);
            Messages.Main.SetMapNumber.Subscribe(OnSetMapNumber);
            Messages.Main.GetCurrentDevelopMode.Subscribe(OnGetCurrentDevelopMode);
            Messages.Main.GetCurrentSoundsOn.Subscribe(OnGetSoundsOn);
            Messages.Main.GetCurrentLogOn.Subscribe(OnGetLogOn);
            Messages.Main.GetCurrentShowFPS.Subscribe(OnGetShowFPS);
            Messages.Player.BodyTransform.Subscribe(OnPlayerBodyTransform);

            CameraModule.Awake();

        }

        /// <summary>
        /// Инициализация компонента перед первым вызовом Update
        /// </summary>
        private void Start ()
        {
            // Starts the flow: the state change loads scene_Hangar, and OnLevelWasLoaded then
            // moves on to HangarLoaded.
            _stateMachine.Change(GameStates.LoadHangar);

            QualitySettings.SetQualityLevel(SettingsModule.User.Settings.QualityLevel, true);
            SoundManager.Volume("Music_Hangar_Loop", SettingsModule.User.Settings.MusicVolume);

            // Captured here so the first hangar load compares against the starting level and shows
            // no level-up greeting.
            _currentLevel = SettingsModule.User.Level;
            
        }

        /// <summary>
        /// Обновление каждый кадр, но при этом аргумент deltaTime всегда равен 0.02 (на любом Устройстве)
        /// </summary>
        private void FixedUpdate ()
        {
            Messages.Main.FixedUpdate.Send();
        }

        /// <summary>
        /// Обновление каждый фрейм, каждый экземпляр с разной скоростью обновления
        /// </summary>
        private void Update ()
        {
            Messages.Main.Update.Send();
        }

        /// <summary>
        /// Иниализация битвы (загрузка игрока)
        /// </summary>
        private bool InitializeFight ()
        {
            // GetComponentsInChildren includes the tagged object's own Transform first, which is
            // why index 0 is skipped below.
            var respawnPoints = GameObject.FindWithTag("PlayerRespawns").GetComponentsInChildren<Transform>().ToList();
            // Random.Range with ints excludes the upper bound: a parent with three child points
            // gives Count 4, so the index is 1, 2 or 3.
            var respawnPoint = respawnPoints[Random.Range(1, respawnPoints.Count)]; //[0] - это родительский объект

            // 1. Создаем родительский объект игрока
            _parentPlayerObject = new GameObject
            {
                name = "Player"
            };

            var ammoRoot = new GameObject("AmmoRoot");

            // 3. Спавн игрока
            _userRobot = SpawnPlayerRobot(
                                          robotId: SettingsModule.User.Robot.Current.RobotID,
                                          bodyId: SettingsModule.User.Robot.Current.Body.BodyID,
                                          position: respawnPoint.position,
                                          rotation: respawnPoint.rotation,
                                          parentTransform: _parentPlayerObject.transform
                                         );

            // SpawnPlayerRobot instantiates without a parent, so the robot is attached under the
            // player root here.
            _userRobot.transform.SetParent(_parentPlayerObject.transform);

            // Физика робота
            var robotBody = _userRobot.GetComponent<Rigidbody>();
            // Keeps the fighting robot at a fixed height and lets it turn only around the vertical
            // axis.
            robotBody.constraints = RigidbodyConstraints.FreezePositionY
                                  | RigidbodyConstraints.FreezeRotationX
                                  | RigidbodyConstraints.FreezeRotationZ;

            // The fight robot starts its animations from time zero instead of carrying over a
            // hangar idle time.
            _userRobot.GetComponent<ModuleInitializer>().Init(0f);

            Messages.Boosts.LasersightSlot.Send(1);
            Messages.Boosts.Lasersight.Send(0f, false);

            // Reporting the respawn point also stores it as _playerBodyTransform through
            // OnPlayerBodyTransform.
            Messages.Player.BodyTransform.Send(respawnPoint);

            // Re-announces the current control mode through the same message that OnNewControlMode
            // turns into a state change.
            Messages.Main.NewControlMode.Send(_controlModeMachine.CurrentState);

            return true;
        }

        /// <summary>
        /// Иниализация ангара (загрузка игрока)
        /// </summary>
        private bool InitializeHangar ()
        {
            // 1. Создаем родителя игрока
            if (_parentPlayerObject == null)
                _parentPlayerObject = new GameObject
                {
                    name = "Player"
                };

            // 2. Сохраняем информацию для анимационной синхронизации предыдущего и следующего объекта робота
            float animPlayTime = 0;
            // The idle time has to be read before spawning, because SpawnPlayerRobot destroys the
            // current robot.
            if (_userRobot != null)
            {
                var legsAnimation = _userRobot.GetComponent<Animation>();
                animPlayTime = legsAnimation["Idle"].time;
            }

            // 3. Спавн игрока

            if (_playerBodyTransform == null)
                _userRobot = SpawnPlayerRobot(
                                              robotId: SettingsModule.User.Robot.Current.RobotID,
                                              bodyId: SettingsModule.User.Body.Current.BodyID,
                                              position: new Vector3(0, 1.9f, 0),
                                              rotation: Quaternion.Euler(new Vector3(0, 200, 0)),
                                              parentTransform: _parentPlayerObject.transform
                                             );
            else
                _userRobot = SpawnPlayerRobot(
                                              robotId: SettingsModule.User.Robot.Current.RobotID,
                                              bodyId: SettingsModule.User.Body.Current.BodyID,
                                              position: _playerBodyTransform.position,
                                              rotation: _playerBodyTransform.rotation,
                                              parentTransform: _parentPlayerObject.transform
                                             );

            _userRobot.transform.SetParent(_parentPlayerObject.transform);


            var robotBody = _userRobot.GetComponent<Rigidbody>();
            // The hangar robot is a static display, so all movement and rotation are frozen.
            robotBody.constraints = RigidbodyConstraints.FreezeAll;

            // Passing the saved idle time keeps the new robot's animation in step with the one it
            // replaces, so a body swap does not restart the idle cycle.
            _userRobot.GetComponent<ModuleInitializer>().Init(animPlayTime);

            return true;
        }

        private GameObject SpawnPlayerRobot (
            int robotId,
            int bodyId,
            Vector3 position,
            Quaternion rotation,
            Transform parentTransform
           )
        {
            // The prefab is looked up by robot and body id through a request message; a null
            // answer aborts the spawn before the old robot is destroyed.
            var playerRobotPrefab = Messages.Resources.GetPlayerRobotPrefab.Request(robotId, bodyId);

            if (playerRobotPrefab == null)
            {
                LogModule.LogError("Ошибка! Не удалось получить префаб робота.");
                return null;
            }

            // The previous robot is destroyed only after a prefab was found, so a failed lookup
            // leaves it in place.
            Destroy(_userRobot);

            var userRobot = Instantiate(playerRobotPrefab, position, rotation);

            if (userRobot == null)
            {
                LogModule.LogError("Ошибка! Не удалось инстанцировать префаб робота.");
                return null;
            }

            // Adjusts each mesh renderer for the stored quality level; levels other than Low,
            // Medium and High keep the prefab's settings.
            foreach (var renderer in userRobot.GetComponentsInChildren<MeshRenderer>())
                switch (SettingsModule.User.Settings.QualityLevel)
                {
                    // Low turns shadows and reflection probes off and relies on light probes;
                    // Medium and High cast shadows but drop light probes.
                    case (int)QualityLevel.Low:
                        renderer.shadowCastingMode = ShadowCastingMode.Off;
                        renderer.receiveShadows = false;
                        renderer.useLightProbes = true;
                        renderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
                        break;
                    case (int)QualityLevel.Medium:
                    case (int)QualityLevel.High:
                        renderer.shadowCastingMode = ShadowCastingMode.On;
                        renderer.receiveShadows = false;
                        renderer.useLightProbes = false;
                        renderer.reflectionProbeUsage = ReflectionProbeUsage.Off;
                        break;
                }
            return userRobot;
        }

        private void OnChangeGameState (GameStates prevState, GameStates curState)
        {
            LogModule.LogMessage("Main Module Before: " + curState);
            // Only the two loading states act here: each plays the load-screen music and starts an
            // async scene load.
            switch (curState)
            {
                case GameStates.LoadHangar:
                    SoundManager.PlayMusic("Music_Load_Screen", true, SettingsModule.User.Settings.MusicVolume);
                    SceneManager.LoadSceneAsync("scene_Hangar");
                    break;
                case GameStates.LoadFight:
                    SoundManager.PlayMusic("Music_Load_Screen", true, SettingsModule.User.Settings.MusicVolume);
                    // The fight scene comes from the selected map's scene id; its load is then
                    // reported by OnLevelWasLoaded as index 2 or 3.
                    SceneManager.LoadSceneAsync(SettingsModule.Map.Value.SceneID);
                    break;
            }
        }

        private void OnChangeGameStateSendingComplete (GameStates oldState, GameStates newState)
        {
            LogModule.LogMessage("Main Module After: " + newState);

            // Loaded states finish setup and then move straight on, so HangarLoaded and
            // FightLoaded are passing states.
            switch (newState)
            {
                case GameStates.HangarLoaded:
                    if (InitializeHangar())
                    {
                        if (!_isStarted)
                        {
                            _isStarted = true;
                            Messages.UI.ShowGirl.Send("Hi soldier!\n\rWelcome to PririLix.\n\rEnemies are coming.\n\rDestroy them!", 0, false);
                        }

                        // Example: a level of 3 at start and 4 after a fight shows "You reached 4
                        // level!" with that level's bonus gold, then stores 4 so the greeting is
                        // not repeated.
                        if (_currentLevel != SettingsModule.User.Level)
                        {
                            _currentLevel = SettingsModule.User.Level;
                            Messages.UI.ShowGirl.Send("Congratulations!\n\rYou reached " + _currentLevel + " level!", SettingsModule.GetBonusGold(SettingsModule.User.Level), true);
                        }

                        // The state change comes only after the robot is built, so the main menu
                        // starts with a robot present.
                        _stateMachine.Change(GameStates.HangarMainMenu);
                        _controlModeMachine.Change(ControlMode.Hangar);
                        SoundManager.PlayMusic("Music_Hangar_Loop", true, SettingsModule.User.Settings.MusicVolume);
                    }
                    break;
                case GameStates.FightLoaded:
                    if (InitializeFight())
                    {
                        _stateMachine.Change(GameStates.Fight);
                        _controlModeMachine.Change(ControlMode.Fight1);
                    }
                    
                    // The load-screen music fades out whether or not the fight setup succeeded.
                    SoundManager.FadeOutMusic(0f, 1f);
                    break;
            }
        }

        private void OnChangetRobot ()
        {
            // Rebuilds the hangar robot in place with the current selection, keeping the root,
            // idle time and last reported position.
            InitializeHangar();
        }

        private void OnPlayerBodyTransform (Transform playerBodyTransform)
        {
            _playerBodyTransform = playerBodyTransform;
        }

        private ControlMode OnGetCurrentControlMode ()
        {
            return _controlModeMachine.CurrentState;
        }

        private GameStates OnGetCurrentGameState ()
        {
            return _stateMachine.CurrentState;
        }

        private void OnLevelWasLoaded (int level)
        {
            LogModule.LogMessage("Main Module. Level ID: " + level + " was loaded.");
            // Scene build indices map to states: 1 is the hangar, and 2 and 3 are both fight maps;
            // any other index leaves the state unchanged.
            switch (level)
            {
                case 1: // Ангар
                    _stateMachine.Change(GameStates.HangarLoaded);
                    break;
                case 2: // Бой Underground
                    _stateMachine.Change(GameStates.FightLoaded);
                    break;
                case 3: // Фон Бой Сity
                    _stateMachine.Change(GameStates.FightLoaded);
                    break;
            }
        }

        private void OnNewControlMode (ControlMode newMode)
        {
            // Lets other modules switch control mode by message, since the machine itself is
            // private.
            _controlModeMachine.Change(newMode);
        }

        private void OnNewGameState (GameStates newState)
        {
            _stateMachine.Change(newState);
        }

        private void OnSetMapNumber (int number)
        {
            _mapNumber = number;
        }

        /// <summary>
        /// The getters below answer request messages, letting other modules read the current states
        /// and toggles without a reference to this component.
        /// </summary>
        private bool OnGetCurrentDevelopMode ()
        {
            return DevelopMode;
        }

        private bool OnGetSoundsOn ()
        {
            return SoundsOn;
        }

        private bool OnGetLogOn ()
        {
            return LogOn;
        }

        private bool OnGetShowFPS ()
        {
            return ShowFPS;
        }

        #endregion
    }
}
