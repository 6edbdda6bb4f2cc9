using UnityEngine;

namespace PririLix.Core.Modules.FightModule
{
	/// <summary>Fight module, controller.</summary>
	public class FightModule : MonoBehaviour
	{

	}
}
