/*
 * Drives the robot head in the first fight control mode. Outside the hangar, Start detaches the
 * head so it turns independently of the body. FixedUpdate turns the head toward the rotation
 * stick's direction, taken relative to the camera, and keeps it over this object. Update turns the
 * camera's yaw with swipes that begin on the right half of the screen. Mode-change messages enable
 * or disable the component, and game over freezes both loops.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Tools;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PririLix.Player.Modules
{
    public class ModuleRotationFightMode1 : Module<PlayerModel>
    {
        public float HeadRotationSpeed = 1f;
        public float SwipeSensitivity = 1f;
        public GameObject Head;

        private Transform baseHeadParent;

        /// <summary>
        /// Set when the last touch began on the right half of the screen and outside UI; it gates
        /// camera swipes until that touch ends.
        /// </summary>
        private bool isCanDrag;
        private Quaternion rotation;

        private bool _isGameOver;

        public ModuleRotationFightMode1()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            LogModule.LogMessage("Старт инициализации модуля управления головой робота в режиме 1.");
            Messages.Main.ChangeControlMode.Subscribe(OnChangeControlMode);
            Messages.Player.PlayerDestroy.Subscribe(OnPlayerDestroy);
            Messages.Player.GetPlayerHeadTransform.Subscribe(OnGetPlayerHeadTransform);
            Messages.Main.GameOver.Subscribe(OnGameOver);
            // Captured before Start may reparent the head, so it holds the head's original parent.
            baseHeadParent = Head.transform.parent;
        }

        protected override void Start()
        {
            base.Start();
            if (Messages.Main.GetCurrentControlMode.Request() == ControlMode.Hangar)
            {
                Head.transform.SetParent(baseHeadParent);
                this.enabled = false;
            }
            else
            {
                // Moving the head to this object's parent stops it inheriting this object's
                // rotation; FixedUpdate copies back only the x and z position.
                Head.transform.SetParent(this.transform.parent);
                this.enabled = true;
            }
            IsInitialized = true;
            LogModule.LogMessage("Инициализация модуля управления головой робота в режиме 1 успешно завершена.");
        }

        private void FixedUpdate()
        {
            if (!IsInitialized || _isGameOver) return;
            if (model.RotationStickData.magnitude > 0f)
            {
                // The stick (x, y) becomes a direction on the XZ plane, and Utils.AngleAroundAxis
                // turns it into an angle about the up axis; that yaw is applied on top of the
                // camera's Euler rotation.
                float angle = Utils.AngleAroundAxis(Vector3.forward, new Vector3(model.RotationStickData.x, 0f, model.RotationStickData.y), Vector3.up);
                rotation = Quaternion.Euler(new Vector3(0f, angle, 0f)) * Quaternion.Euler(Messages.Camera.GetCameraEuler.Request());
                // In FixedUpdate, Time.deltaTime is the fixed step, so with a 0.02 s step and the
                // default speed of 1 the head turns at most 0.02 degrees per step.
                Head.transform.rotation = Quaternion.RotateTowards(Head.transform.rotation, rotation, Time.deltaTime * HeadRotationSpeed);
            }
            model.HeadRotation = Head.transform.rotation;
            Head.transform.position = new Vector3(this.transform.position.x, Head.transform.position.y, this.transform.position.z);
        }

        private void Update()
        {
            if (!IsInitialized || _isGameOver) return;
            Touch[] touches = Input.touches;
            if (touches.Length <= 0) return;
            Touch touch = touches.Last();
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
                        break;
                    // Swipes count only when they start on the right half, e.g. x > 540 on a
                    // 1080-pixel-wide screen.
                    if (touch.position.x > Screen.width / 2f)
                        isCanDrag = true;
                    break;
                case TouchPhase.Moved:
                    if (!isCanDrag) return;
                    Vector3 cameraEuler = Messages.Camera.GetCameraEuler.Request();
                    // Yaw change = horizontal finger delta × frame time × SwipeSensitivity; a
                    // 20-pixel move at 0.02 s with sensitivity 1 turns the camera 0.4 degrees.
                    Messages.Camera.SetCameraEuler.Send(new Vector3(cameraEuler.x, cameraEuler.y + touch.deltaPosition.x * Time.deltaTime * SwipeSensitivity, cameraEuler.z));
                    break;
                case TouchPhase.Ended:
                    isCanDrag = false;
                    break;
            }
        }

        private void OnChangeControlMode(ControlMode prevMode, ControlMode curMode)
        {
            if (!this.gameObject.activeSelf) return;
            switch (curMode)
            {
                // Hangar leaves enabled as it is; the head's parent is set only in Start and on
                // player destroy.
                case ControlMode.Hangar:
                    break;
                case ControlMode.Fight1:
                    this.enabled = true;
                    break;
                case ControlMode.Fight2:
                    this.enabled = false;
                    break;
            }
        }

        private void OnPlayerDestroy()
        {
            if (!this.gameObject.activeSelf) return;
            Head.transform.SetParent(baseHeadParent);
        }

        private Transform OnGetPlayerHeadTransform()
        {
            if (!this.gameObject.activeSelf) return null;
            return Head.transform;
        }

        private void OnGameOver() { _isGameOver = true; }

        private void OnDestroy()
        {
            Messages.Main.ChangeControlMode.Unscribe(OnChangeControlMode);
            Messages.Player.PlayerDestroy.Unscribe(OnPlayerDestroy);
            Messages.Player.GetPlayerHeadTransform.Unscribe(OnGetPlayerHeadTransform);
            Messages.Main.GameOver.Unscribe(OnGameOver);
        }
    }
}
