/*
 * Wraps one pooled AudioSource. Play, Play3D and UnPause mark it as started, and Update returns it
 * to its pool once the source stops playing, sending one message before and one after moving it
 * back under the pool.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	public SoundPool Pool;
    public bool IsPlaying
    {
        get { return _source.isPlaying; }
    }
    public bool IsPaused;
    private AudioSource _source;
    /// <summary>
    /// True while playback is expected; Stop and Pause clear it so that a deliberately halted
    /// source is not handled as finished.
    /// </summary>
    private bool _isStarted;

	private void Update ()
	{
        if (!_isStarted)
            return;
        // A started source that no longer plays has ended on its own.
        if (IsPlaying) return;
        PririLix.Messages.SoundPool.BeforeStopSound.Send(gameObject);
        transform.position = Pool.transform.position;
        transform.SetParent(Pool.transform);
        gameObject.name = Pool.Prefab.name + "_(Inactive)";
        PririLix.Messages.SoundPool.StopSound.Send(gameObject);
        _isStarted = false;
    }

    void Awake()
    {
        _source = GetComponent<AudioSource>();
    }

    public void Play(bool loop)
    {
        _source.loop = loop;
        // A reverbZoneMix of 0 keeps 2D sounds out of reverb zones; Play3D uses 1 for the full
        // mix.
        _source.reverbZoneMix = 0;
        _source.Play();
        _isStarted = true;
    }

    public void Play3D(bool loop)
    {
        _source.loop = loop;
        _source.reverbZoneMix = 1f;
        _source.Play();
        _isStarted = true;
    }

    public void Stop()
    {
        _source.Stop();
        _isStarted = false;
    }

    public void Pause()
    {
        _source.Pause();
        IsPaused = true;
        // Paused sources report isPlaying false, so clearing the flag keeps Update from recycling
        // them.
        _isStarted = false;
    }

    public void UnPause()
    {
        _source.UnPause();
        IsPaused = false;
        _isStarted = true;
    }

    public void SetVolume(float volume)
    {
        _source.volume = volume;
    }

    public float GetVolume()
    {
        return _source.volume;
    }
}
