/*
 * Drives the robot head in the second fight control mode, where the player aims by dragging a
 * finger across the scene. LateUpdate starts a drag for a touch that hits no UI and shows an aim
 * marker under the finger. It then raycasts from the main camera and stores a target yaw from the
 * active weapon slot to the hit point, which Update turns the head toward. Each move publishes the
 * head's forward direction as rotation-stick data, and a release or panel lock publishes zero,
 * which the weapon module reads as stick held and released.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using PririLix.UI.Modules;

namespace PririLix.Player.Modules
{
    public class ModuleRotationFightMode2 : Module<PlayerModel>
    {
        public float HeadRotationSpeed = 1f;
        public float SwipeSensitivity = 1f;
        public GameObject Head;
        public GameObject AimPrefab;

        private Transform baseHeadParent;
        /// <summary>
        /// Aim marker shown under the dragging finger; it is created once in Awake and destroyed in
        /// OnDestroy.
        /// </summary>
        private GameObject dragObject;
        private bool isCanDrag;
        private bool isLockPanelFight;
        private Quaternion rotation;
        /// <summary>
        /// Finger ID of the touch that started the drag, so moves follow that finger even when
        /// other touches are on screen.
        /// </summary>
        private int touchID;

        private bool _isGameOver;

        public ModuleRotationFightMode2()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            LogModule.LogMessage("Старт инициализации модуля управления головой робота в режиме 1.");
            Messages.Main.ChangeControlMode.Subscribe(OnChangeControlMode);
            Messages.Player.PlayerDestroy.Subscribe(OnPlayerDestroy);
            Messages.UI.LockPanelFight.Subscribe(OnLockPanelFight);
            Messages.Player.GetPlayerHeadTransform.Subscribe(OnGetPlayerHeadTransform);
            Messages.Main.GameOver.Subscribe(OnGameOver);
            baseHeadParent = Head.transform.parent;

            if (dragObject == null)
            {
                dragObject = Instantiate(AimPrefab, Vector3.zero, Quaternion.identity);
                if (dragObject == null) return;
                dragObject.name = "dragObject";
                // Parented under the UI root object rather than this one; LateUpdate places it at
                // touch screen positions.
                dragObject.transform.SetParent(FindObjectOfType<UIRootModule>().transform);
                dragObject.SetActive(false);
            }
        }

        protected override void Start()
        {
            base.Start();
            this.enabled = !(Messages.Main.GetCurrentControlMode.Request() == ControlMode.Hangar);
            IsInitialized = true;
            LogModule.LogMessage("Инициализация модуля управления головой робота в режиме 1 успешно завершена.");
        }

        private void Update()
        {
            if (!this.enabled || _isGameOver) return;
            if (isCanDrag)
                Head.transform.rotation = Quaternion.RotateTowards(Head.transform.rotation, rotation, Time.deltaTime * HeadRotationSpeed);
            model.HeadRotation = Head.transform.rotation;
            // Keeps the head over this object in x and z while leaving its height alone.
            Head.transform.position = new Vector3(this.transform.position.x, Head.transform.position.y, this.transform.position.z);
        }

        private void LateUpdate()
        {
            // Runs after Update, so a target set here is turned toward from the next frame's
            // Update.
            if (!this.enabled || !IsInitialized || isLockPanelFight || _isGameOver) return;
            Touch[] touches = Input.touches;
            if (touches.Length <= 0) return;
            Touch touch = touches.Last();
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    // A new touch beginning during a drag does not restart it.
                    if (isCanDrag) return;
                    // With no EventSystem, no drag can start.
                    if (EventSystem.current != null)
                    {
                        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
                        eventDataCurrentPosition.position = touches.Last().position;
                        List<RaycastResult> results = new List<RaycastResult>();
                        // Any UI element under the touch, found with a full UI raycast, means the
                        // touch belongs to the UI and no drag starts.
                        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
                        if (results.Count != 0)
                            return;

                        touchID = touches.Last().fingerId;
                        dragObject.SetActive(true);
                        dragObject.transform.position = touches.Last().position;
                        isCanDrag = true;
                    }
                    break;
                case TouchPhase.Moved:
                    if (!isCanDrag) return;
                    // If the recorded finger is no longer listed, FirstOrDefault yields a default
                    // Touch at screen position (0, 0).
                    Touch dragTouch = touches.Where(candidate => candidate.fingerId == touchID).FirstOrDefault();
                    dragObject.transform.position = dragTouch.position;
                    Transform weaponSlot = model.WeaponSlot1;
                    // Picks the weapon slot the aim is measured from; slot IDs outside 1–4 keep
                    // WeaponSlot1.
                    switch (SettingsModule.User.WeaponSlot.Current.SlotID)
                    {
                        case 1:
                            weaponSlot = model.WeaponSlot1;
                            break;
                        case 2:
                            weaponSlot = model.WeaponSlot2;
                            break;
                        case 3:
                            weaponSlot = model.WeaponSlot3;
                            break;
                        case 4:
                            weaponSlot = model.WeaponSlot4;
                            break;
                    }

                    Ray touchRaycast = Camera.main.ScreenPointToRay(dragTouch.position);
                    RaycastHit touchRayHit;
                    // With no hit (sky, or nothing under the finger) the head keeps its aim.
                    if (!Physics.Raycast(touchRaycast, out touchRayHit)) return;
                    Quaternion lookRotation = Quaternion.LookRotation(touchRayHit.point - weaponSlot.position);

                    // Only the yaw of the look rotation is kept; the head's own pitch and roll
                    // stay.
                    rotation = Quaternion.Euler(new Vector3(Head.transform.eulerAngles.x, lookRotation.eulerAngles.y, Head.transform.eulerAngles.z));
                    // The head's current forward on the XZ plane is a non-zero vector unless the
                    // head points straight up or down, and the weapon module treats a non-zero
                    // vector as the stick being held.
                    Messages.UI.RotationStickData.Send(new Vector2(Head.transform.forward.x, Head.transform.forward.z));
                    break;
                case TouchPhase.Ended:
                    if (!isCanDrag) return;
                    dragObject.SetActive(false);
                    // Zero stick data marks release; for weapons other than the machine gun, the
                    // weapon module fires on this.
                    Messages.UI.RotationStickData.Send(new Vector2(0f, 0f));
                    isCanDrag = false;
                    break;
            }
        }

        private void OnChangeControlMode(ControlMode prevMode, ControlMode curMode)
        {
            if (!this.gameObject.activeSelf) return;
            switch (curMode)
            {
                case ControlMode.Hangar:
                    break;
                case ControlMode.Fight1:
                    // Mirror of ModuleRotationFightMode1: Fight1 disables this module and Fight2
                    // enables it.
                    this.enabled = false;
                    break;
                case ControlMode.Fight2:
                    this.enabled = true;
                    break;
            }
        }

        private void OnLockPanelFight(bool value)
        {
            if (!this.gameObject.activeSelf) return;
            // While the fight panel is locked, touches are ignored and the marker is hidden; a drag
            // in progress ends as a release does.
            isLockPanelFight = value;
            if (dragObject != null)
                dragObject.SetActive(false);
            if (value && isCanDrag)
            {
                Messages.UI.RotationStickData.Send(new Vector2(0f, 0f));
                isCanDrag = false;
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
            Messages.UI.LockPanelFight.Unscribe(OnLockPanelFight);
            Messages.Player.GetPlayerHeadTransform.Unscribe(OnGetPlayerHeadTransform);
            Messages.Main.GameOver.Unscribe(OnGameOver);
            // The marker lives under the UI root, not under this object, so it is destroyed
            // explicitly.
            Destroy(dragObject);
        }
    }
}
