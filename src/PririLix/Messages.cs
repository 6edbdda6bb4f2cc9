/*
 * Declares the program's message channels as public static fields, grouped into static classes
 * inside the nested PririLix.Messages namespace and built from types under the AG alias. Message
 * fields list only payload types. RequestMessage fields put their result type last:
 * ResourcesModule answers RequestMessage<int, int, GameObject> with a handler taking two ints and
 * returning a GameObject. One field instance is shared between the code that subscribes a handler
 * and the code that sends on it, so both sides must name the same class and field. Each field is
 * created by its static initializer before its class is first used.
 */
using UnityEngine;
using AG = PririLix.Core;
using PririLix.UI.Panels.Fight;

namespace PririLix
{
    namespace Messages
    {
        /// <summary>
        /// Every boost channel carries one or two floats, except Lasersight, which pairs a float
        /// with a bool, and LasersightSlot, which carries an int. A handler must match these type
        /// arguments in order, so changing one here changes what every subscriber and sender must
        /// supply.
        /// </summary>
        public static class Boosts
        {
            public static AG.Message<float, float> MagneticWave = new AG.Message<float, float>();
            public static AG.Message<float> DamageUp = new AG.Message<float>();
            public static AG.Message<float> SpeedUp = new AG.Message<float>();
            public static AG.Message<float, float> RocketVolley = new AG.Message<float, float>();
            public static AG.Message<float, float> Mines = new AG.Message<float, float>();
            public static AG.Message<float, bool> Lasersight = new AG.Message<float, bool>();
            public static AG.Message<int> LasersightSlot = new AG.Message<int>();
            public static AG.Message<float> HealthUp = new AG.Message<float>();
            public static AG.Message<float> Medicine = new AG.Message<float>();
        }

        /// <summary>
        /// The three requests here carry the MessageRequest attribute from DalvoTra.Core, and the
        /// plain Message fields do not.
        /// </summary>
        public static class Camera
        {
            public static AG.Message<Vector3> SetCameraEuler = new AG.Message<Vector3>();
            public static AG.Message<GameObject> Screenshot = new AG.Message<GameObject>();

            /// <summary>
            /// Inside this namespace a bare Camera means Messages.Camera, so the result type spells
            /// out UnityEngine.Camera.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<UnityEngine.Camera> GetCamera = new AG.RequestMessage<UnityEngine.Camera>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Vector3> GetCameraEuler = new AG.RequestMessage<Vector3>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Vector3> GetCameraDirection = new AG.RequestMessage<Vector3>();
        }

        /// <summary>
        /// For code inside the Messages namespace, this class hides UnityEngine.Input, so such code
        /// must write UnityEngine.Input to reach Unity's input API.
        /// </summary>
        public static class Input
        {
            /// <summary>
            /// There is one channel per Unity TouchPhase value (Began, Canceled, Ended, Moved,
            /// Stationary), and all five share the payload of a Touch struct plus a GameObject.
            /// </summary>
            public static AG.Message<Touch, GameObject> BeganTouch = new AG.Message<Touch, GameObject>();
            public static AG.Message<Touch, GameObject> CanceledTouch = new AG.Message<Touch, GameObject>();
            public static AG.Message<Touch, GameObject> EndedTouch = new AG.Message<Touch, GameObject>();
            public static AG.Message<Touch, GameObject> MovedTouch = new AG.Message<Touch, GameObject>();
            public static AG.Message<Touch, GameObject> StationaryTouch = new AG.Message<Touch, GameObject>();
        }

        public static class Main
        {
            /// <summary>
            /// ChangeControlMode carries two ControlMode values while NewControlMode carries one,
            /// and ChangeGameState and NewGameState follow the same pattern for GameStates.
            /// </summary>
            public static AG.Message<ControlMode, ControlMode> ChangeControlMode = new AG.Message<ControlMode, ControlMode>();
            /// <summary>
            /// Core resolves to PririLix.Core because this code sits inside the PririLix namespace,
            /// the same namespace the AG alias names.
            /// </summary>
            public static AG.Message<Core.GameStates, Core.GameStates> ChangeGameState = new AG.Message<Core.GameStates, Core.GameStates>();
            /// <summary>
            /// FixedUpdate, Update and GameOver use the non-generic Message, which carries no
            /// payload.
            /// </summary>
            public static AG.Message FixedUpdate = new AG.Message();
            public static AG.Message<ControlMode> NewControlMode = new AG.Message<ControlMode>();
            public static AG.Message<Core.GameStates> NewGameState = new AG.Message<Core.GameStates>();
            public static AG.Message<int> SetMapNumber = new AG.Message<int>();
            public static AG.Message Update = new AG.Message();

            public static AG.Message GameOver = new AG.Message();

            /// <summary>
            /// These requests have a single type argument, which is the result, so they take no
            /// argument: GetVersion returns a string. Unlike the request fields in Camera, Minimap,
            /// Player, Resources and UI, they carry no MessageRequest attribute, and Waves is the
            /// same.
            /// </summary>
            public static AG.RequestMessage<ControlMode> GetCurrentControlMode = new AG.RequestMessage<ControlMode>();
            public static AG.RequestMessage<Core.GameStates> GetCurrentGameState = new AG.RequestMessage<Core.GameStates>();
            public static AG.RequestMessage<string> GetVersion = new AG.RequestMessage<string>();
            public static AG.RequestMessage<bool> GetCurrentDevelopMode = new AG.RequestMessage<bool>();
            public static AG.RequestMessage<bool> GetCurrentSoundsOn = new AG.RequestMessage<bool>();
            public static AG.RequestMessage<bool> GetCurrentLogOn = new AG.RequestMessage<bool>();
            public static AG.RequestMessage<bool> GetCurrentShowFPS = new AG.RequestMessage<bool>();
        }

        /// <summary>
        /// Show carries a GameObject and a bool, and both requests here carry the MessageRequest
        /// attribute.
        /// </summary>
        public static class Minimap
        {
            public static AG.Message<GameObject, bool> Show = new AG.Message<GameObject, bool>();

            /// <summary>
            /// This is a separate field and instance from Camera.GetCameraDirection despite the
            /// same name and type, so senders and subscribers must both use the Minimap one.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Vector3> GetCameraDirection = new AG.RequestMessage<Vector3>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Transform> GetRadarTransform = new AG.RequestMessage<Transform>();
        }

        /// <summary>
        /// BodyTransform and HeadTransform each carry a Transform, matching the result type of the
        /// GetPlayerBodyTransform and GetPlayerHeadTransform requests below. ReloadWeapon and
        /// Reload both carry a single float.
        /// </summary>
        public static class Player
        {
            public static AG.Message<Transform> BodyTransform = new AG.Message<Transform>();
            public static AG.Message<float> ReloadWeapon = new AG.Message<float>();
            public static AG.Message<Transform> HeadTransform = new AG.Message<Transform>();
            public static AG.Message<bool> LockOnDrag = new AG.Message<bool>();
            public static AG.Message<float> PlayerArmor = new AG.Message<float>();
            public static AG.Message PlayerDestroy = new AG.Message();
            public static AG.Message<float> Reload = new AG.Message<float>();
            public static AG.Message Shot = new AG.Message();

            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Transform> GetPlayerBodyTransform = new AG.RequestMessage<Transform>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Transform> GetPlayerHeadTransform = new AG.RequestMessage<Transform>();
        }

        /// <summary>
        /// For code inside the Messages namespace, this class hides UnityEngine.Resources.
        /// ResourcesModule.Awake subscribes most of these requests by writing Messages.Resources
        /// from PririLix.Core.Modules.
        /// </summary>
        public static class Resources
        {
            /// <summary>
            /// ResourcesModule answers the AI requests with its Bot handlers: GetAIAmmoPrefab with
            /// OnGetBotAmmoPrefab, and GetAIRobotPrefab and GetAIDestroyedRobotPrefab with the bot
            /// robot lookups.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, GameObject> GetAIAmmoPrefab = new AG.RequestMessage<int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, int, GameObject> GetAIDestroyedRobotPrefab = new AG.RequestMessage<int, int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, int, GameObject> GetAIRobotPrefab = new AG.RequestMessage<int, int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, GameObject> GetBoostPrefab = new AG.RequestMessage<int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<string, Material> GetMaterial = new AG.RequestMessage<string, Material>();
            /// <summary>
            /// ResourcesModule reads the ID arguments in different ways. Ammo and boost IDs index
            /// their lists from 1, texture IDs index Textures from 0, and robot and weapon IDs are
            /// matched against identifier components.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, GameObject> GetPlayerAmmoPrefab = new AG.RequestMessage<int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, int, GameObject> GetPlayerDestroyedRobotPrefab = new AG.RequestMessage<int, int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, int, GameObject> GetPlayerRobotPrefab = new AG.RequestMessage<int, int, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<SpriteType, Sprite> GetSprite = new AG.RequestMessage<SpriteType, Sprite>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<string, Texture> GetTextureByName = new AG.RequestMessage<string, Texture>();
            /// <summary>
            /// GetTextureByID is 0-based where the ammo and boost requests are 1-based, so the same
            /// number can pick a different position depending on the channel.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, Texture> GetTextureByID = new AG.RequestMessage<int, Texture>();
            /// <summary>
            /// Inside Messages a bare Resources would mean this class, so UIElementTypes is named
            /// by its Core.Modules.Resources namespace path.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<Core.Modules.Resources.UIElementTypes, GameObject> GetUIElementPrefab = new AG.RequestMessage<Core.Modules.Resources.UIElementTypes, GameObject>();
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<int, GameObject> GetWeaponPrefab = new AG.RequestMessage<int, GameObject>();
        }

        /// <summary>
        /// Paired channels for playing and stopping sounds, each carrying the GameObject concerned.
        /// UnitPool below has the same shape for spawning and despawning.
        /// </summary>
        public static class SoundPool
        {
            public static AG.Message<GameObject> BeforeStopSound = new AG.Message<GameObject>();
            public static AG.Message<GameObject> StopSound = new AG.Message<GameObject>();
            public static AG.Message<GameObject> BeforePlaySound = new AG.Message<GameObject>();
            public static AG.Message<GameObject> PlaySound = new AG.Message<GameObject>();
        }

        public static class UI
        {
            /// <summary>
            /// Only these two UI requests carry the MessageRequest attribute. All the other UI
            /// members are plain Message fields.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<ButtonWeaponSlot> GetActiveButtonWeaponSlot = new AG.RequestMessage<ButtonWeaponSlot>();
            /// <summary>
            /// CanvasScaler needs its full UnityEngine.UI path, because only UnityEngine is
            /// imported and a bare UI inside this class would name Messages.UI itself.
            /// </summary>
            [DalvoTra.Core.MessageRequest] public static AG.RequestMessage<UnityEngine.UI.CanvasScaler> GetCanvasScaler = new AG.RequestMessage<UnityEngine.UI.CanvasScaler>();

            public static AG.Message<bool> LockOnUI = new AG.Message<bool>();
            /// <summary>
            /// Each InitializePanel channel carries a BaseClasses.BasePanel, where BaseClasses
            /// resolves to PririLix.BaseClasses from inside PririLix.
            /// </summary>
            public static AG.Message<BaseClasses.BasePanel> InitializePanelDevelopSettings = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message<string> ConsoleMessage = new AG.Message<string>();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelScore = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarSelectSkin = new AG.Message<BaseClasses.BasePanel>();          
            /// <summary>
            /// SelectSkin, SelectBoost, SelectWeapon, ChangeWeapon, SelectBody and SelectRobot use
            /// the non-generic Message, so they carry no payload.
            /// </summary>
            public static AG.Message SelectSkin = new AG.Message();            
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarSelectBoosts = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message SelectBoost = new AG.Message();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarSelectWeapons = new AG.Message<BaseClasses.BasePanel>();            
            public static AG.Message SelectWeapon = new AG.Message();
            public static AG.Message ChangeWeapon = new AG.Message();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarSelectBody = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message SelectBody = new AG.Message();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarSelectEquipment = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarSelectGame = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message<BaseClasses.BasePanel> InitializePanelHangarMainMenu = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message SelectRobot = new AG.Message();
            public static AG.Message<Vector2> HeadDirection = new AG.Message<Vector2>();
            public static AG.Message<Vector2> MovementDirection = new AG.Message<Vector2>();
            public static AG.Message<PointerEvents> PointerEvent = new AG.Message<PointerEvents>();
            public static AG.Message<string, int, bool> ShowGirl = new AG.Message<string, int, bool>();

            public static AG.Message<BaseClasses.BasePanel> InitializePanelFight = new AG.Message<BaseClasses.BasePanel>();
            public static AG.Message<bool> LockPanelFight = new AG.Message<bool>();
            /// <summary>
            /// Each stick has a Vector2 data channel plus payload-free Down and Up channels:
            /// MotionStickData with MotionStickDown and MotionStickUp, and RotationStickData with
            /// RotationStickDown and RotationStickUp.
            /// </summary>
            public static AG.Message<Vector2> MotionStickData = new AG.Message<Vector2>();
            public static AG.Message MotionStickDown = new AG.Message();
            public static AG.Message MotionStickUp = new AG.Message();
            public static AG.Message RotationStickDown = new AG.Message();
            public static AG.Message RotationStickUp = new AG.Message();            
            public static AG.Message ResetPanelFight = new AG.Message();
            public static AG.Message<Vector2> RotationStickData = new AG.Message<Vector2>();
            public static AG.Message RefreshHeader = new AG.Message();
            /// <summary>
            /// GamePause carries a bool, while ResetPanelFight and RefreshHeader carry nothing.
            /// </summary>
            public static AG.Message<bool> GamePause = new AG.Message<bool>();
        }

        /// <summary>
        /// Like SoundPool, these are paired channels for spawning and despawning, each carrying the
        /// GameObject concerned.
        /// </summary>
        public static class UnitPool
        {
            public static AG.Message<GameObject> BeforeDespawn = new AG.Message<GameObject>();
            public static AG.Message<GameObject> Despawn = new AG.Message<GameObject>();
            public static AG.Message<GameObject> BeforeSpawn = new AG.Message<GameObject>();
            public static AG.Message<GameObject> Spawn = new AG.Message<GameObject>();
        }

        /// <summary>
        /// StartWave carries an int, and each request here returns an int with no argument and no
        /// MessageRequest attribute.
        /// </summary>
        public static class Waves
        {
            public static AG.Message<int> StartWave = new AG.Message<int>();
            public static AG.RequestMessage<int> GetBonusPoints = new AG.RequestMessage<int>();
            public static AG.RequestMessage<int> GetBonusExperience = new AG.RequestMessage<int>();
            public static AG.RequestMessage<int> GetCurrentExperience = new AG.RequestMessage<int>();
            public static AG.RequestMessage<int> GetCurrentSilver = new AG.RequestMessage<int>();
            public static AG.RequestMessage<int> GetCurrentWaveNumber = new AG.RequestMessage<int>();
        }

        public static class Weapon
        {
            /// <summary>
            /// Damage pairs a GameObject with a float amount.
            /// </summary>
            public static AG.Message<GameObject, float> Damage = new AG.Message<GameObject, float>();
        }

        public static class AI
        {
            /// <summary>
            /// AIDestroy pairs a GameObject with an int.
            /// </summary>
            public static AG.Message<GameObject, int> AIDestroy = new AG.Message<GameObject, int>();
        }
    }
}
