/*
 * Turns pointer input into messages by raycasting through the current EventSystem at the mouse
 * position or at each touch and reporting every hit object. Fire1, Fire2 and Fire3 presses go out
 * as left, right and middle clicks through the GameObject extension. Each touch goes out through
 * that extension and through the input message for its phase, along with the hit object. One
 * PointerEventData is reused for every raycast, with its position overwritten first. Awake hooks
 * Update onto the main per-frame message.
 */
using System.Collections.Generic;
using PririLix.Core;
using UnityEngine.EventSystems;

namespace PririLix.Core.Modules
{
    public static class InputModule
    {

        #region Private data - Приватные данные

        /// <summary>
        /// Refilled by MouseManager's raycast at the mouse position each frame.
        /// </summary>
        private static readonly List<RaycastResult> clickObjects = new List<RaycastResult>();
        /// <summary>
        /// Built from the EventSystem that is current when the class first initializes; only its
        /// position changes between raycasts.
        /// </summary>
        private static readonly PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
        /// <summary>
        /// RaycastAll clears this list before filling it, so it holds only the hits for the touch
        /// being handled.
        /// </summary>
        private static readonly List<RaycastResult> touchObjects = new List<RaycastResult>();

        #endregion

        #region Public methods - Пулбичные методы

        /// <summary>
        /// Update runs only after this subscription; MainModule sends Messages.Main.Update from its
        /// own Update each frame.
        /// </summary>
        public static void Awake()
        {
            Messages.Main.Update.Subscribe(Update);
        }

        /// <summary>
        /// Метод, который будет вызываться каждый кадр
        /// </summary>
        private static void Update ()
        {
        }

        /// <summary>
        /// Raycasts the mouse position once, then for each of the three buttons pressed this frame
        /// sends that button for every hit; pressing two buttons in one frame sends two clicks per
        /// hit object.
        /// </summary>
        private static void MouseManager ()
        {
            pointerEventData.position = UnityEngine.Input.mousePosition;
            EventSystem.current.RaycastAll(pointerEventData, clickObjects);

            // GetButtonDown is true only in the frame the button goes down, so holding it does not
            // repeat the click.
            if (UnityEngine.Input.GetButtonDown("Fire1"))
            {
                UnityEngine.Debug.Log("Fire 1");
                foreach (var foundObject in clickObjects)
                {
                    UnityEngine.Debug.Log("Fire 1. GameObject: " + foundObject.gameObject);
                    foundObject.gameObject.MouseAction(MouseButtons.LeftButton);
                }
            }

            if (UnityEngine.Input.GetButtonDown("Fire2"))
            {
                UnityEngine.Debug.Log("Fire 2");
                foreach (var foundObject in clickObjects)
                {
                    UnityEngine.Debug.Log("Fire 2. GameObject: " + foundObject.gameObject);
                    foundObject.gameObject.MouseAction(MouseButtons.RightButton);
                }
            }

            if (UnityEngine.Input.GetButtonDown("Fire3"))
            {
                UnityEngine.Debug.Log("Fire 3");
                foreach (var foundObject in clickObjects)
                {
                    UnityEngine.Debug.Log("Fire 3. GameObject: " + foundObject.gameObject);
                    foundObject.gameObject.MouseAction(MouseButtons.MiddleButton);
                }
            }
        }

        private static void TouchManager ()
        {
            // With no touches nothing is raycast, and the shared pointer position keeps its last
            // value.
            if (UnityEngine.Input.touchCount == 0) return;

            foreach (UnityEngine.Touch touch in UnityEngine.Input.touches)
            {
                // Each touch overwrites the shared position and hit list, so its hits are all
                // handled before the next touch is raycast.
                pointerEventData.position = touch.position;

                EventSystem.current.RaycastAll(pointerEventData, touchObjects);
                foreach (var foundObject in touchObjects)
                {
                    // Each phase takes the same two steps and differs only in which input message
                    // receives the touch; a touch over three objects yields three sends of each.
                    switch (touch.phase)
                    {
                        case UnityEngine.TouchPhase.Began:
                            foundObject.gameObject.TouchAction(touch);
                            Messages.Input.BeganTouch.Send(touch, foundObject.gameObject);
                            break;
                        case UnityEngine.TouchPhase.Moved:
                            foundObject.gameObject.TouchAction(touch);
                            Messages.Input.MovedTouch.Send(touch, foundObject.gameObject);
                            break;
                        case UnityEngine.TouchPhase.Stationary:
                            foundObject.gameObject.TouchAction(touch);
                            Messages.Input.StationaryTouch.Send(touch, foundObject.gameObject);
                            break;
                        case UnityEngine.TouchPhase.Ended:
                            foundObject.gameObject.TouchAction(touch);
                            Messages.Input.EndedTouch.Send(touch, foundObject.gameObject);
                            break;
                        case UnityEngine.TouchPhase.Canceled:
                            foundObject.gameObject.TouchAction(touch);
                            Messages.Input.CanceledTouch.Send(touch, foundObject.gameObject);
                            break;
                    }
                }
            }
        }
        #endregion

    }
}
