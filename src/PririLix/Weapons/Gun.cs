/*
 * Holds the Flash object and the point where ammo starts.
 */
using PririLix.Core.Modules;
using UnityEngine;

namespace PririLix.Weapons
{
	public class Gun : MonoBehaviour
	{
		public GameObject Flash;
		public GameObject AmmoStartPosition;

		public Gun()
		{
		}
	}
}
