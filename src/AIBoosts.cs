/*
 * Freezes this AI unit when a magnetic wave is broadcast and the unit is within the wave's range
 * of the object tagged Player. When that happens, motion stops, a timer runs for the freeze time
 * and sparks appear 5 units above the unit as its child. Update feeds the frame time to the timer
 * and, when it fires, resumes motion and removes the sparks. Init must run before any wave is
 * handled, because the handler reads _player and _motionModule.
 */
using PririLix.AI;
using PririLix.Core.Common;
using PririLix.Messages;
using UnityEngine;

public class AIBoosts : MonoBehaviour
{
    public GameObject MagneticWaveSparks;
    
    private GameObject _player;
    private AIMotion _motionModule;
    private GameObject _sparks;
    private readonly Timer _MagneticWaveFreezeTimer = new Timer();

    void Awake()
    {
        Boosts.MagneticWave.Subscribe(OnMagneticWave);
    }

    public void Init()
    {
        _player = GameObject.FindGameObjectWithTag("Player");
        _motionModule = GetComponent<AIMotion>();
    }

    void OnDestroy()
    {
        Boosts.MagneticWave.Unscribe(OnMagneticWave);
    }

    void Update()
    {
        if (_MagneticWaveFreezeTimer.IsTime(Time.deltaTime))
        {
            _motionModule.Resume();
            Destroy(_sparks);
        }
    }

    void OnMagneticWave(float range, float freeze)
    {
        // The test is inclusive, so a unit exactly range away is frozen.
        if (Vector3.Distance(this.transform.position, _player.transform.position) <= range)
        {
            _motionModule.Stop();
            _MagneticWaveFreezeTimer.Start(freeze);
            // A second wave before the first freeze ends replaces _sparks, so the earlier sparks
            // go first.
            Destroy(_sparks);
            _sparks = Instantiate(
                MagneticWaveSparks, 
                this.transform.position + Vector3.up * 5,
                Quaternion.identity);
            if (_sparks == null)
            {
                return;
            }
            _sparks.transform.SetParent(this.transform);
        }
    }
}
