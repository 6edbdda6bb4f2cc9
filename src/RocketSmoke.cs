/*
 * Starts a Timer for Delay seconds and, once the timer reports time, puts this object under
 * ParentTransform; the timer is checked every frame.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;
using UnityEngine;

public class RocketSmoke : MonoBehaviour
{
	public float Delay;
	public Transform ParentTransform;
	private readonly Timer _timer = new Timer();


	private void Start()
	{
		_timer.Start(Delay);
	}

	private void Update()
	{
		if (_timer.IsTime(Time.deltaTime))
		{
			transform.parent = ParentTransform;
		}
	}
}
