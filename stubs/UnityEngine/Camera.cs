// Stand-in for the Unity engine: Camera and Light. State only; nothing is drawn. A camera projects with a plain
// perspective (or orthographic) projection from its transform onto a screen of Screen.width x Screen.height.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in EngineLoop.LiveObjects())
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
                    foreach (var c in go.GetComponents<Camera>()) if (c.enabled) return c;
                }
                return null;
            }
        }

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

        // Half the view's extent at distance 1 (perspective) or in world units (orthographic).
        Vector2 HalfExtent(float distance)
        {
            var h = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var half = HalfExtent(local.z);
            if (Math.Abs(half.x) < 1e-12f || Math.Abs(half.y) < 1e-12f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3((local.x / half.x + 1f) * 0.5f, (local.y / half.y + 1f) * 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            var half = HalfExtent(position.z);
            var local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        /// <summary>A ray from the near plane through the screen point (its z is ignored).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }
    }

    public class Light : Behaviour
    {
        public float range { get; set; } = 10f;
        public Color color { get; set; } = Color.white;
    }
}
