// Stand-in for the Unity engine: what the input module does with a real finger, driven by the host instead.
// Events reach only active objects and enabled components; a handler's exception is logged, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Stand-in only: the host's pointer. It says what lies under the pointer, presses and drags UI elements.</summary>
    public static class PointerSimulator
    {
        static readonly List<GameObject> s_Targets = new List<GameObject>();
        static PointerEventData s_Held;

        /// <summary>Stand-in only: the objects that EventSystem.RaycastAll reports from now on, topmost first (none: empty).</summary>
        public static void SetRaycastTargets(params GameObject[] targets)
        {
            s_Targets.Clear();
            if (targets != null) s_Targets.AddRange(targets);
        }

        /// <summary>Stand-in only: the pointer that is held down (between Down and Up), or null.</summary>
        public static PointerEventData held { get { return s_Held; } }

        /// <summary>Stand-in only: forgets the raycast targets and the held pointer (for tests).</summary>
        public static void Reset()
        {
            s_Targets.Clear();
            s_Held = null;
            EventSystem.current = null;
        }

        /// <summary>Stand-in only: where an element is on the screen (its position; UI positions are in pixels).</summary>
        public static Vector2 ScreenPoint(GameObject go) { return go.transform.position; }

        /// <summary>Stand-in only: a finger goes down on the element at its position (or the given one): pointer-down.</summary>
        public static PointerEventData Down(GameObject target, Vector2? position = null)
        {
            if (s_Held != null) Up();
            var at = position ?? ScreenPoint(target);
            var data = new PointerEventData(EventSystem.current) { position = at, eligibleForClick = true };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
            data.pointerEnter = target;
            data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data)) ?? GetEventHandler<IPointerClickHandler>(target);
            data.pointerDrag = GetEventHandler<IDragHandler>(target);
            s_Held = data;
            return data;
        }

        /// <summary>Stand-in only: the held finger moves to a position, over the given object if any (else over the
        /// same as before). The first move begins the drag (begin-drag), every move sends drag.</summary>
        public static void Move(Vector2 position, GameObject over = null)
        {
            var data = s_Held;
            if (data == null) return;
            data.position = position;
            var current = over ?? data.pointerCurrentRaycast.gameObject;
            data.pointerCurrentRaycast = new RaycastResult { gameObject = current };
            data.pointerEnter = current;
            if (data.pointerDrag == null) return;
            if (!data.dragging)
            {
                data.dragging = true;
                data.eligibleForClick = false;
                Execute<IBeginDragHandler>(data.pointerDrag, h => h.OnBeginDrag(data));
            }
            Execute<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
        }

        /// <summary>Stand-in only: the held finger lifts, over the given object if any: pointer-up on the pressed
        /// element, then a click if it was not dragged and is still over it, or else drop on the object under it,
        /// then end-drag.</summary>
        public static void Up(GameObject over = null)
        {
            var data = s_Held;
            if (data == null) return;
            s_Held = null;
            if (over != null)
            {
                data.pointerCurrentRaycast = new RaycastResult { gameObject = over };
                data.pointerEnter = over;
            }
            var current = data.pointerCurrentRaycast.gameObject;
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            if (data.eligibleForClick && data.pointerPress != null && data.pointerPress == GetEventHandler<IPointerClickHandler>(current))
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            else if (data.dragging && data.pointerDrag != null)
                ExecuteHierarchy<IDropHandler>(current, h => h.OnDrop(data));
            if (data.dragging && data.pointerDrag != null)
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            data.eligibleForClick = false;
            data.dragging = false;
            data.pointerPress = null;
            data.pointerDrag = null;
        }

        /// <summary>Stand-in only: presses the element: pointer-down, pointer-up, click (a Button's onClick).
        /// False if the element is not active or nothing on it takes the press.</summary>
        public static bool Press(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            var data = Down(target);
            var taken = data.pointerPress != null || data.pointerDrag != null;
            Up();
            return taken;
        }

        /// <summary>Stand-in only: drags one element onto another in a few moves: pointer-down on the source,
        /// begin-drag and drag on it, pointer-up, drop on the target, end-drag on the source.
        /// False if the source is not active or cannot be dragged.</summary>
        public static bool DragOnto(GameObject source, GameObject target, int moves = 4)
        {
            if (source == null || !source.activeInHierarchy) return false;
            var from = ScreenPoint(source);
            var to = target != null ? ScreenPoint(target) : from;
            var data = Down(source, from);
            var draggable = data.pointerDrag != null;
            moves = Math.Max(1, moves);
            for (var i = 1; i <= moves; i++) Move(Vector2.Lerp(from, to, (float)i / moves), i == moves ? target : null);
            Up(target);
            return draggable;
        }

        internal static void Raycast(PointerEventData eventData, List<RaycastResult> results)
        {
            results.Clear();
            foreach (var go in s_Targets)
            {
                if (go == null || !go.activeInHierarchy) continue;
                results.Add(new RaycastResult { gameObject = go });
            }
        }

        internal static bool IsOverGameObject()
        {
            foreach (var go in s_Targets) if (go != null && go.activeInHierarchy) return true;
            return s_Held != null && s_Held.pointerEnter != null && s_Held.pointerEnter.activeInHierarchy;
        }

        static bool Valid(Component c)
        {
            if (c == null || !c.gameObject.activeInHierarchy) return false;
            return !(c is Behaviour b) || b.enabled;
        }

        /// <summary>Calls the handlers of type T on the object's active, enabled components; true if there was one.</summary>
        static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            if (go == null) return false;
            var handlers = new List<T>();
            foreach (var c in go.GetComponents<Component>()) if (c is T h && Valid(c)) handlers.Add(h);
            foreach (var h in handlers)
            {
                try
                {
                    call(h);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            return handlers.Count > 0;
        }

        /// <summary>The first object from go up its parents that takes T; null if none.</summary>
        static GameObject GetEventHandler<T>(GameObject go) where T : class, IEventSystemHandler
        {
            for (var t = go != null ? go.transform : null; t != null; t = t.parent)
                foreach (var c in t.gameObject.GetComponents<Component>())
                    if (c is T && Valid(c)) return t.gameObject;
            return null;
        }

        /// <summary>Sends T to the first object from go up its parents that takes it; returns that object.</summary>
        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            var handler = GetEventHandler<T>(go);
            if (handler != null) Execute(handler, call);
            return handler;
        }
    }
}
