/*
 * Counts down a Timer started with 1 in Start. Once IsTime reports it due, it stops any
 * ParticleSystem on the object and despawns the object.
 */
using UnityEngine;
using PririLix.Core.Common;
using PririLix.Core.Modules;

public class DelayedDespawn : MonoBehaviour
{
    private readonly Timer _timer = new Timer();

    private void Start()
    {
        _timer.Start(1);
    }

    private void Update()
    {
        if (_timer.IsTime(Time.deltaTime))
        {
            var ps = GetComponent<ParticleSystem>();
            if (ps != null)
            {
                ps.Stop();
            }
            gameObject.Despawn();
        }
    }
}
