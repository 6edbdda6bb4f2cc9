// Stand-in for the Unity engine: what Object.Instantiate does. A GameObject is cloned with its whole tree;
// serialized fields are copied and references inside the tree are pointed at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly s_Engine = typeof(Object).Assembly;
        static readonly object s_Keep = new object();
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component, Component)>();
            EngineLoop.SuppressAwake(true);
            GameObject root;
            try
            {
                root = CloneTree(go, map, pairs);
                foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
                root.name = go.name + "(Clone)";
                root.m_ActiveSelf = go.m_ActiveSelf;
                if (parent != null) root.transform.SetParent(parent, false);
                if (position.HasValue) root.transform.position = position.Value;
                if (rotation.HasValue) root.transform.rotation = rotation.Value;
            }
            finally
            {
                EngineLoop.SuppressAwake(false);
            }
            EngineLoop.ActivateTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var transform = (Transform)Activator.CreateInstance(src.transform.GetType(), true);
            var dst = new GameObject(src.name, false, transform);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            map[src.transform] = transform;
            pairs.Add((src.transform, transform));
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.m_Children)
            {
                var childClone = CloneTree(child.gameObject, map, pairs);
                childClone.transform.m_Parent = transform;
                transform.m_Children.Add(childClone.transform);
            }
            return dst;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NoCloneAttribute), false)) continue;
                    if (t.Assembly != s_Engine && !IsSerialized(f)) continue;
                    list.Add(f);
                }
            }
            return s_Fields[type] = list.ToArray();
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsNotSerialized) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            // Arrays and lists whose elements are arrays or lists pass as serialized here and are
            // copied, whereas Unity's serializer skips such nested collections.
            if (t.IsArray) return IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Assembly == s_Engine || t.IsSerializable;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(src.GetType()))
            {
                var value = CopyValue(f.GetValue(src), f.FieldType, map, f.DeclaringType.Assembly == s_Engine, 0);
                if (value != s_Keep) f.SetValue(dst, value);
            }
        }

        static object CopyValue(object value, Type type, Dictionary<Object, Object> map, bool engine, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            var vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string || vt.IsValueType) return value;
            // Any class, array or list value more than 8 steps below a copied field comes out null
            // here, each array or list counting as a step; Unity's serializer instead stops
            // nesting serialized classes at 10 levels.
            if (depth > 8) return null;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(vt.GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), vt.GetElementType(), map, engine, depth + 1), i);
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)value) list.Add(CopyValue(item, vt.GetGenericArguments()[0], map, engine, depth + 1));
                return list;
            }
            if (vt.IsSerializable && !typeof(Delegate).IsAssignableFrom(vt))
            {
                var copy = Activator.CreateInstance(vt, true);
                foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || (!engine && !IsSerialized(f))) continue;
                    var v = CopyValue(f.GetValue(value), f.FieldType, map, engine, depth + 1);
                    if (v != s_Keep) f.SetValue(copy, v);
                }
                return copy;
            }
            // Engine state held in other classes (event listeners, caches) starts fresh in the clone.
            return engine ? s_Keep : value;
        }
    }
}
