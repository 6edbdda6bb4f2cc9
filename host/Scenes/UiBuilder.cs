// The host's part of a scene file: the UI root of the bootstrap scene (scene_Bootstrap), as the Unity
// scene would hold it - the canvas object with UIRootModule and CanvasScaler, its 13 panels and their
// elements with the project's components and the Inspector values the code needs. No game logic: the
// panels' own Start and the elements' Awake do the registering. The panels are in UiPanels.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PririLix.UI.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.Host
{
    public static partial class UiBuilder
    {
        /// <summary>The reference resolution of the canvas; UI positions are screen pixels from the bottom left.</summary>
        public static readonly Vector2 Resolution = new Vector2(1280f, 720f);

        /// <summary>Builds the UI root (kept across scene loads by UIRootModule) and returns it.</summary>
        public static GameObject Build()
        {
            var root = new GameObject("UIRoot");
            var rect = root.AddComponent<RectTransform>();
            rect.sizeDelta = Resolution;
            var scaler = root.AddComponent<CanvasScaler>();
            scaler.referenceResolution = Resolution;
            scaler.matchWidthOrHeight = 0.5f;
            root.AddComponent<UIRootModule>();

            // Sibling order is drawing order: the backdrop first, the loader and the fader on top.
            BuildPanels(root.transform);
            // The frame counter on top, which shows only with MainModule.ShowFPS (--fps).
            Node(root.transform, "FPSLabel", new Vector2(80f, 700f), new Vector2(140f, 30f), typeof(Text), typeof(FPSLabel));
            SetInspectorDefaults(root);
            return root;
        }

        // ---- Layout: a grid of cells over the screen (column 0..6 from the left, row 0..7 from the top).

        static Vector2 Cell(float col, float row)
        {
            return new Vector2(110f + col * 170f, 650f - row * 85f);
        }

        // ---- Objects

        /// <summary>A UI object (RectTransform) under the parent at a screen point, with the given components.</summary>
        static GameObject Node(Transform parent, string name, Vector2 at, Vector2 size, params Type[] components)
        {
            var go = new GameObject(name);
            var rect = go.AddComponent<RectTransform>();
            rect.sizeDelta = size;
            go.transform.SetParent(parent, false);
            go.transform.position = new Vector3(at.x, at.y, 0f);
            rect.anchoredPosition = (Vector2)go.transform.localPosition;
            foreach (var type in components) go.AddComponent(type);
            return go;
        }

        /// <summary>An element: an Image (its raycast target) and the element's script; named after the type and suffix.</summary>
        static Component Element(Transform parent, Type type, Vector2 at, string suffix = null, float width = 150f, float height = 70f)
        {
            var name = suffix == null ? type.Name : type.Name + "_" + suffix;
            return Node(parent, name, at, new Vector2(width, height), typeof(Image)).AddComponent(type);
        }

        static T Element<T>(Transform parent, Vector2 at, string suffix = null, float width = 150f, float height = 70f) where T : Component
        {
            return (T)Element(parent, typeof(T), at, suffix, width, height);
        }

        /// <summary>Elements side by side from a cell, wrapping to the next row after column 6.</summary>
        static void Elements(Transform parent, float col, float row, params Type[] types)
        {
            foreach (var type in types)
            {
                Element(parent, type, Cell(col, row));
                if (++col > 6f)
                {
                    col = 0f;
                    row++;
                }
            }
        }

        /// <summary>One button per data row, side by side from a cell; set gets each button with its index.</summary>
        static void Row<T>(Transform parent, IEnumerable<string> rows, float col, float row, Action<T, int> set = null, float step = 1f)
            where T : Component
        {
            var i = 0;
            foreach (var suffix in rows)
            {
                var button = Element<T>(parent, Cell(col + i * step, row), suffix, Mathf.Min(160f, step * 170f - 10f), 80f);
                set?.Invoke(button, i);
                i++;
            }
        }

        static IEnumerable<string> Numbers(int count)
        {
            return Enumerable.Range(1, count).Select(i => i.ToString());
        }

        /// <summary>A readable object-name suffix from a row name ("Machine Gun" -> "MachineGun").</summary>
        static string Suffix(string rowName)
        {
            return new string(rowName.Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary>A panel: a full-screen object under the root with the panel's script, shown or not at start.</summary>
        static Transform Panel(Transform root, Type type, bool active, params Type[] extra)
        {
            var go = Node(root, type.Name, Resolution / 2f, Resolution, extra);
            go.AddComponent(type);
            go.SetActive(active);
            return go.transform;
        }

        /// <summary>A window of a panel: active in the scene (its script hides it once it has registered).</summary>
        static Transform Window(Transform panel, Type type)
        {
            return Element(panel, type, Resolution / 2f, null, 640f, 420f).transform;
        }

        /// <summary>Sets a public field by name (for fields declared on a generic base such as HorizontalProgressBar).</summary>
        static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public).SetValue(target, value);
        }

        // ---- Inspector values that must not stay all-zero

        static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { "NormalColor", new Color(0.75f, 0.75f, 0.75f, 1f) },
            { "ActiveColor", new Color(1f, 0.7f, 0.1f, 1f) },
            { "ReloadColor", new Color(0.9f, 0.25f, 0.2f, 1f) },
            { "NormalIconSize", 80f },
            { "ActiveIconSize", 100f },
            { "IconSize", 80f },
        };

        /// <summary>
        /// Fills the colours and icon sizes that every such element has in the scene: an all-zero colour
        /// would make a robot or body name invisible when it is painted with it.
        /// </summary>
        static void SetInspectorDefaults(GameObject root)
        {
            foreach (var script in root.GetComponentsInChildren<MonoBehaviour>(true))
                foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (Defaults.TryGetValue(f.Name, out var value) && f.FieldType == value.GetType() && Equals(f.GetValue(script), Activator.CreateInstance(f.FieldType)))
                        f.SetValue(script, value);
        }
    }
}
