// The host's part of a scene file: Inspector references that a scene would have wired.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PririLix.Host
{
    /// <summary>
    /// Wires the Inspector references that the builders leave empty: a null field of a
    /// UnityEngine.Object type gets the object of that name or type in the same tree, else a child
    /// object with that component, else a blank placeholder asset.
    /// </summary>
    public static class Wiring
    {
        static readonly Texture2D BlankTexture = new Texture2D(1, 1) { name = "Blank" };

        public static Sprite BlankSprite(string name)
        {
            var sprite = Sprite.Create(BlankTexture, new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        public static Texture BlankTextureNamed(string name)
        {
            return new Texture2D(1, 1) { name = name };
        }

        /// <summary>Wires every script in the tree under root.</summary>
        public static void Wire(GameObject root)
        {
            foreach (var script in root.GetComponentsInChildren<MonoBehaviour>(true)) WireScript(script, root);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && typeof(Object).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static void WireScript(MonoBehaviour script, GameObject root)
        {
            foreach (var f in SerializedFields(script.GetType()))
            {
                if ((Object)f.GetValue(script) != null) continue;
                f.SetValue(script, Resolve(f.FieldType, f.Name, script.gameObject, root));
            }
        }

        static Object Resolve(Type type, string name, GameObject owner, GameObject root)
        {
            if (type == typeof(Sprite)) return BlankSprite(name);
            if (typeof(Texture).IsAssignableFrom(type)) return BlankTextureNamed(name);
            if (type == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
            if (type == typeof(AudioClip)) return Parts.Clip(name, 1f);
            var all = root.GetComponentsInChildren<Transform>(true);
            if (type == typeof(GameObject))
            {
                var named = all.FirstOrDefault(t => t.name == name);
                return named != null ? named.gameObject : Child(owner, name).gameObject;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                // A project script (a panel, another module) is the one in the tree; an engine
                // component (a Text, an Image) is the owner's own child of that name.
                if (type.Assembly != typeof(Object).Assembly)
                {
                    var existing = root.GetComponentsInChildren(type, true).FirstOrDefault();
                    if (existing != null) return existing;
                }
                var named = all.FirstOrDefault(t => t.name == name && t.IsChildOf(owner.transform) && t.GetComponent(type) != null);
                if (named != null) return named.GetComponent(type);
                var child = Child(owner, name);
                return type == typeof(Transform) ? child : child.gameObject.AddComponent(type);
            }
            return null;
        }

        static Transform Child(GameObject owner, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go.transform;
        }
    }
}
