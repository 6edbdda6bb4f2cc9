/*
 * Static helpers for signed vector angles, hierarchy searches, 0–255 color conversion and
 * measuring UI text width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PririLix.Core.Modules;

namespace PririLix.Tools
{
    public static class Utils
    {
        /// <summary>
        /// Returns the signed angle from dirA to dirB seen around axis. Example: dirA right, dirB
        /// forward, axis up; the cross product points down, its dot with up is -1, so 90 becomes
        /// -90.
        /// </summary>
        public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
        {
            // Project A and B onto the plane orthogonal target axis
            dirA = dirA - Vector3.Project(dirA, axis);
            dirB = dirB - Vector3.Project(dirB, axis);

            // Find (positive) angle between A and B
            float angle = Vector3.Angle(dirA, dirB);

            // Return angle multiplied with 1 or -1
            return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
        }

        public static GameObject FindInChildrenByTag(GameObject go, string tag)
        {
            // Includes go itself and, with this overload, skips inactive children; the first match
            // in the returned order wins.
            Transform[] trans = go.GetComponentsInChildren<Transform>();
            foreach (Transform t in trans)
            {
                if (t.gameObject.tag == tag)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindInChildrenByName(GameObject go, string name)
        {
            // Same traversal as FindInChildrenByTag but compares names; returns null when nothing
            // matches.
            Transform[] trans = go.GetComponentsInChildren<Transform>();
            foreach (Transform t in trans)
            {
                if (t.name == name)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        public static T FindInParents<T>(GameObject go) where T : Component
        {
            if (go == null)
                return null;

            // Checks go itself first, then each ancestor upward. The loop stops at the first hit
            // or past the root and returns null if no object has T.
            T comp = go.GetComponent<T>();
            if (comp != null)
                return comp;

            Transform t = go.transform.parent;
            while (t != null && comp == null)
            {
                comp = t.gameObject.GetComponent<T>();
                t = t.parent;
            }
            return comp;
        }

        public static List<Transform> GetAllChildren(Transform transform)
        {
            List<Transform> allChildren = new List<Transform>();
            // Enumerating a Transform yields only its direct children, so grandchildren are not
            // included.
            foreach (Transform child in transform)
            {
                allChildren.Add(child);
            }
            return allChildren;
        }

        /// <summary>
        /// return Color
        /// </summary>
        /// <param name="r">from 0 to 255</param>
        /// <param name="g">from 0 to 255</param>
        /// <param name="b">from 0 to 255</param>
        /// <param name="a">from 0 to 255</param>
        public static Color GetColor(int r, int g, int b, int a)
        {
            // Example: (255, 128, 0, 255) gives (1, about 0.502, 0, 1); inputs outside 0–255 are
            // not clamped here.
            float fr = r/255f;
            float fg = g/255f;
            float fb = b/255f;
            float fa = a/255f;
            return new Color(fr, fg, fb, fa);
        }

        public static float GetSizeOfText(Text text)
        {
            float textSize = 0;
            // Sums each character's advance at the Text's font size, so the result is a
            // single-line width with no wrapping; empty text gives 0.
            for (int i = 0; i < text.text.Length; i++)
            {
                char character = text.text[i];
                CharacterInfo info;
                text.font.GetCharacterInfo(character, out info, text.fontSize);
                textSize += info.advance;
            }
            return textSize;
        }

    }

}
