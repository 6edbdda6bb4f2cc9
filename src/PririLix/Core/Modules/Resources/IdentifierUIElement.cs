/*
 * Tags a GameObject with a UIElementTypes value stored in its Type field.
 */
using UnityEngine;

namespace PririLix.Core.Modules.Resources
{
    public class IdentifierUIElement : MonoBehaviour
    {
        public UIElementTypes Type;
    }
}
