// Stand-in for the Unity engine: the EventSystem. Nothing is drawn, so nothing can be hit by a ray:
// what lies under the pointer is what the host says (PointerSimulator.SetRaycastTargets).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            if (current == null) current = this;
        }

        void OnDisable()
        {
            if (ReferenceEquals(current, this)) current = null;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            PointerSimulator.Raycast(eventData, raycastResults);
        }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

        public bool IsPointerOverGameObject(int pointerId) { return PointerSimulator.IsOverGameObject(); }
    }
}
