/*
 * Declares an empty MonoBehaviour component with no fields or methods of its own.
 */
using PririLix.BaseClasses;
using UnityEngine;

namespace PririLix.Core.Modules.NetworkModule
{
    public class NetworkModule : MonoBehaviour
    {
    }
}
