/*
 * Declares an empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;

namespace PririLix.Core.Modules.MusicModule
{
    public class MusicModule : MonoBehaviour
    {

    }
}
