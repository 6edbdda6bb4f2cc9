/*
 * Lets touch drags in the hangar spin the robot about its vertical axis and tilt the camera.
 * Update reads only the first touch. It ignores that touch while LockOnDrag is set, or when the
 * topmost UI element under it is not the one named Vinette. A touch start records the camera's
 * pitch, and each move sets a target yaw and a clamped pitch. The body eases toward the target yaw
 * and its transform is broadcast on BodyTransform. The module runs only in the Hangar control
 * mode.
 */
using System.Collections.Generic;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Messages;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PririLix.Player.Modules
{
    // модуль управления ориентацией робота в ангаре (10 сцена)
    // параметры управления задаются через inspector
    // должен быть повешен на Body
    public class ModuleControlHangarMode1 : Module<PlayerModel>
    {
        #region Действия ангарного режима -- данные для робота

        public float RotationSpeed = 1f;
        public float HorizontalSwipeSensitivity = 0.1f;    // чувствительность касаний по горизонтали
        public float VerticalSwipeSensitivity = 0.1f;      // чувствительность касаний по вертикали
        /// <summary>
        /// This is the target the body slerps toward. It starts at the body's rotation from Awake,
        /// so nothing turns before the first drag.
        /// </summary>
        private Quaternion rotation = Quaternion.identity;

        #endregion

        #region Действия ангарного режима -- данные для камеры

        /// <summary>
        /// Bounds, in degrees, for the camera's X euler angle.
        /// </summary>
        public float verticalAngleMin, verticalAngleMax;   // граница поворота камеры по вертикальной оси
        #endregion

        private static readonly PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        private static readonly List<RaycastResult> touchObjects = new List<RaycastResult>();
        private bool lockOnDrag;
        /// <summary>
        /// The camera pitch being edited during a drag. It is reseeded from the camera whenever a
        /// touch begins.
        /// </summary>
        private float verticalAngle;

        protected override void Awake()
        {
            base.Awake();
            LogModule.LogMessage("Старт инициализации модуля контроля робота в ангаре.");
            Messages.Player.LockOnDrag.Subscribe(OnLockOnDrag);
            rotation = transform.rotation;
        }

        protected override void Start()
        {
            base.Start();
            enabled = Main.GetCurrentControlMode.Request() == ControlMode.Hangar;
            LogModule.LogMessage("Инициализация модуля контроля робота в ангаре успешно завершена.");
            IsInitialized = true;
        }

        private void Update()
        {
            if (!IsInitialized)
                return;
            if (UnityEngine.Input.touchCount <= 0 || lockOnDrag)
                return;

            // если в меню
            pointerEventData.position = UnityEngine.Input.touches[0].position;
            EventSystem.current.RaycastAll(pointerEventData, touchObjects);
            // A touch over UI counts only when the topmost hit is Vinette, and touches over no UI
            // pass. For example, a touch on a menu button blocks rotation.
            if (touchObjects.Count > 0)
            {
                if (touchObjects[0].gameObject.name != "Vinette")
                        return;
            }

            switch (UnityEngine.Input.touches[0].phase)
            {
                case TouchPhase.Began:      
                    verticalAngle = Messages.Camera.GetCameraEuler.Request().x;
                    break;
                case TouchPhase.Moved:
                    // The yaw comes from the current body angle minus the scaled horizontal drag.
                    // For example, deltaPosition.x 50 at 0.02 s with sensitivity 0.1 subtracts
                    // 0.1°.
                    rotation = Quaternion.Euler(new Vector3(
                        0f,
                        transform.eulerAngles.y - UnityEngine.Input.touches[0].deltaPosition.x * Time.deltaTime * HorizontalSwipeSensitivity,
                        0f));
                    // Dragging up lowers the pitch, and the clamp keeps it within verticalAngleMin
                    // to verticalAngleMax.
                    verticalAngle -= UnityEngine.Input.touches[0].deltaPosition.y * Time.deltaTime * VerticalSwipeSensitivity;
                    verticalAngle = Mathf.Clamp(verticalAngle, verticalAngleMin, verticalAngleMax);
                    Messages.Camera.SetCameraEuler.Send(new Vector3(verticalAngle, 0f, 0f));
                    break;

            }

            // This runs on every touched frame, not only on Moved. The body keeps easing while a
            // finger stays down and stops when no touch is present.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * RotationSpeed);
            Messages.Player.BodyTransform.Send(transform);

        }

        private void OnLockOnDrag(bool value)
        {
            if (!gameObject.activeSelf)
                return;
            lockOnDrag = value;
        }

        private void OnDestroy()
        {
            Messages.Player.LockOnDrag.Unscribe(OnLockOnDrag);
        }
    }
}
