using PririLix.BaseClasses;
using PririLix.UI.Panels.DeveloperSettings;
using UnityEngine;

namespace PririLix.Core.Modules.NetworkModule
{
    /// <summary>
    /// Empty component; the using directives are not used by any code here.
    /// </summary>
    public class NetworkModule : MonoBehaviour
    {
    }
}
