/*
 * Awake creates PreInstantiate copies of the prefab as children, each given a Sound component that
 * points back at this pool. PlaySound and Play3DSound take a free copy, or add one when
 * IsAllowExpandPool is set, and wrap the start between BeforePlaySound and PlaySound messages. The
 * music methods work only on Sounds[0] and share SoundManager.CurrentMusic as the one track
 * playing, changing volumes by the frame time at each step. The StopSound overloads return copies
 * to the pool with the matching stop messages, and the timed overload does so through a coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PririLix.Core.Modules;
using PririLix.Messages;
using UnityEngine;
using SoundPoolMessages = PririLix.Messages.SoundPool;

/// <summary>
/// Keeps a list of sound objects built from one prefab, hands out the first one neither playing nor
/// paused and renames each as "_(Active)" or "_(Inactive)" to show its state in the hierarchy.
/// </summary>
public class SoundPool : MonoBehaviour
{
    public readonly List<GameObject> Sounds = new List<GameObject>();
    public string PoolName;
    public GameObject Prefab;
    public bool IsAllowExpandPool;
    /// <summary>
    /// With 0, Sounds starts empty and the methods that use Sounds[0] throw until a copy has been
    /// added by expansion.
    /// </summary>
    public int PreInstantiate;
    public int InPool;


    private void Awake()
    {
        if (Prefab != null)
        {
            for (var i = 0; i < PreInstantiate; i++)
            {
                InstantiateObject();
            }
        }
        else
        {
            LogModule.LogError("Error of instance objects in pool "
                               + this.name + "! Not found prefab.");
        }
    }

    private GameObject InstantiateObject()
    {
        var soundObject = Instantiate(Prefab, Vector3.zero, Quaternion.identity);
        if (soundObject == null)
        {
            return null;
        }
        
        soundObject.transform.SetParent(this.transform);
        soundObject.name = Prefab.name + "_(Inactive)";
        // The prefab must carry an AudioSource, as it is used with no null check; playOnAwake is
        // cleared so a new copy stays silent.
        var source = soundObject.GetComponent<AudioSource>();
        source.playOnAwake = false;
        source.loop = false;
        var sound = soundObject.AddComponent<Sound>();
        sound.Pool = this;
        Sounds.Add(soundObject);
        InPool = Sounds.Count;
        return soundObject;
    }

    public void PlaySound(bool loop)
    {

        var soundObject = GetFirstInactiveSound();
        if (soundObject != null)
        {
            // Listeners get BeforePlaySound while the copy still has its _(Inactive) name, and
            // PlaySound once it is playing and renamed.
            SoundPoolMessages.BeforePlaySound.Send(soundObject);
                soundObject.GetComponent<Sound>().Play(loop);
                soundObject.name = Prefab.name + "_(Active)";
            SoundPoolMessages.PlaySound.Send(soundObject);
            return;
        }

        // When every copy is busy and expansion is off, the request is dropped without a log.
        if (!IsAllowExpandPool)
        {
            return;
        }

        // Expansion adds one copy per unserved request, so the pool grows to the peak number of
        // sounds playing together.
        soundObject = InstantiateObject();
        SoundPoolMessages.BeforePlaySound.Send(soundObject);
        soundObject.GetComponent<Sound>().Play(loop);
            soundObject.name = Prefab.name + "_(Active)";
        SoundPoolMessages.PlaySound.Send(soundObject);
    }

    /// <summary>
    /// Returns the copy so the caller can stop it later with StopSound(GameObject), or null when
    /// none is free and the pool cannot grow.
    /// </summary>
    public GameObject Play3DSound(Vector3 position, bool loop)
    {
        var soundObject = GetFirstInactiveSound();
        if (soundObject != null)
        {
            SoundPoolMessages.BeforePlaySound.Send(soundObject);
                soundObject.transform.position = position;
                soundObject.GetComponent<Sound>().Play3D(loop);
                soundObject.name = Prefab.name + "_(Active)";
            SoundPoolMessages.PlaySound.Send(soundObject);
            return soundObject;
        }

        if (!IsAllowExpandPool)
        {
            return null;
        }

        soundObject = InstantiateObject();
        SoundPoolMessages.BeforePlaySound.Send(soundObject);
            soundObject.transform.position = position;
            soundObject.GetComponent<Sound>().Play3D(loop);
            soundObject.name = Prefab.name + "_(Active)";
        SoundPoolMessages.PlaySound.Send(soundObject);

        return soundObject;
    }

    public void Volume(float volume)
    {
        Sounds[0].GetComponent<Sound>().SetVolume(volume);
        // The name follows the volume, not playback: a volume of 0 marks the first copy
        // _(Inactive).
        if (volume > 0f)
        {
            Sounds[0].name = Prefab.name + "_(Active)";
            return;
        }
        Sounds[0].name = Prefab.name + "_(Inactive)";
    }

    public void PlayMusic(bool loop, float volume)
    {
        if (SoundManager.CurrentMusic != null)
        {
            SoundManager.CurrentMusic.Stop();
            SoundManager.CurrentMusic.gameObject.name = Prefab.name + "_(Inactive)";
        }
        SoundManager.CurrentMusic = Sounds[0].GetComponent<Sound>();
        SoundManager.CurrentMusic.SetVolume(volume);
        SoundManager.CurrentMusic.Play(loop);
        SoundManager.CurrentMusic.gameObject.name = Prefab.name + "_(Active)";
    }

    public void CrossfadeMusic(bool loop, float volume, float crossfadeSpeed)
    {
        StartCoroutine(CrossfadeMusic(Sounds[0].GetComponent<Sound>(), loop, volume, crossfadeSpeed));
    }

    public void FadeInMusic(bool loop, float volume, float crossfadeSpeed)
    {
        StartCoroutine(FadeInMusic(Sounds[0].GetComponent<Sound>(), loop, volume, crossfadeSpeed));
    }

    public void FadeOutMusic(Sound music, float volume, float crossfadeSpeed)
    {
        StartCoroutine(FadeOutTargetMusic(music, volume, crossfadeSpeed));
    }

    public void FadeOutMusic(float volume, float crossfadeSpeed)
    {
        StartCoroutine(FadeOutCurrentMusic(volume, crossfadeSpeed));
    }


    /// <summary>
    /// Nothing happens when the new track is already current. Both volumes move by one frame's
    /// deltaTime per step, and CurrentMusic keeps the old track until the loop ends, so another
    /// call made in the meantime still sees the old one.
    /// </summary>
    private IEnumerator CrossfadeMusic(Sound newMusic, bool loop, float volume, float crossfadeSpeed)
    {
        if (SoundManager.CurrentMusic == newMusic)
        {
            yield break;
        }

        if (SoundManager.CurrentMusic != null)
        {
            newMusic.SetVolume(0f);
            newMusic.Play(loop);
            while (SoundManager.CurrentMusic.GetVolume() > 0f || newMusic.GetVolume() < volume)
            {
                if (SoundManager.CurrentMusic.GetVolume() > 0f)
                {
                    SoundManager.CurrentMusic.SetVolume(SoundManager.CurrentMusic.GetVolume()-Time.deltaTime);
                }
                if (newMusic.GetVolume() < volume)
                {
                    newMusic.SetVolume(newMusic.GetVolume() + Time.deltaTime);
                }
                // Each step waits 0.01 × crossfadeSpeed seconds but never less than a frame, while
                // the change per step stays one frame's deltaTime. At 60 fps with volume 1 about
                // 60 steps are needed: crossfadeSpeed 1 gives about one step per frame, near 1
                // second, and crossfadeSpeed 10 waits 0.1 s per step, near 6 seconds.
                yield return new WaitForSeconds(0.01f *crossfadeSpeed);
            }

            SoundManager.CurrentMusic.Stop();
            SoundManager.CurrentMusic.gameObject.name = Prefab.name + "_(Inactive)";
            SoundManager.CurrentMusic = newMusic;
            SoundManager.CurrentMusic.gameObject.name = Prefab.name + "_(Active)";
        }
        else
        {
            // With no current track, the fade-in runs as its own coroutine and sets CurrentMusic
            // when it finishes.
            StartCoroutine(FadeInMusic(newMusic, loop, volume, crossfadeSpeed));
        }
    }

    /// <summary>
    /// Any existing CurrentMusic keeps playing here; the reference is simply replaced once the
    /// target volume is reached.
    /// </summary>
    private IEnumerator FadeInMusic(Sound music, bool loop, float volume, float crossfadeSpeed)
    {
        music.SetVolume(0f);
        music.Play(loop);
        while (music.GetVolume() < volume)
        {
            music.SetVolume(music.GetVolume() + Time.deltaTime);
            yield return new WaitForSeconds(0.01f * crossfadeSpeed);
        }

        SoundManager.CurrentMusic = music;
        SoundManager.CurrentMusic.gameObject.name = Prefab.name + "_(Active)";
    }

    private IEnumerator FadeOutTargetMusic(Sound music, float volume, float crossfadeSpeed)
    {
        // A track already at or below the target volume stops at once; CurrentMusic is left as it
        // is, unlike in FadeOutCurrentMusic.
        while (music.GetVolume() > volume)
        {
            music.SetVolume(music.GetVolume() - Time.deltaTime);
            yield return new WaitForSeconds(0.01f * crossfadeSpeed);
        }

        music.Stop();
        music.gameObject.name = Prefab.name + "_(Inactive)";
    }

    private IEnumerator FadeOutCurrentMusic(float volume, float crossfadeSpeed)
    {
        if (SoundManager.CurrentMusic == null)
        {
            yield break;
        }
        
        while (SoundManager.CurrentMusic.GetVolume() > volume)
        {
            SoundManager.CurrentMusic.SetVolume(SoundManager.CurrentMusic.GetVolume() - Time.deltaTime);
            yield return new WaitForSeconds(0.01f * crossfadeSpeed);
        }

        // Clearing CurrentMusic means a later PlayMusic or crossfade starts from no track.
        SoundManager.CurrentMusic.Stop();
        SoundManager.CurrentMusic.gameObject.name = Prefab.name + "_(Inactive)";
        SoundManager.CurrentMusic = null;
    }


    /// <summary>
    /// Scans in creation order, so earlier copies are reused first; null entries and copies without
    /// a Sound are logged and skipped rather than ending the scan.
    /// </summary>
    private GameObject GetFirstInactiveSound()
    {
        foreach (var sound in Sounds)
        {
            if (sound != null)
            {
                var soundComponent = sound.GetComponent<Sound>();
                if (soundComponent != null)
                {
                    // A paused copy counts as busy, so it can still be resumed without being
                    // handed out again.
                    if (!soundComponent.IsPlaying && !soundComponent.IsPaused)
                    {
                        return sound;
                    }
                    continue;
                }

                LogModule.LogError("Error of getting component \"Sound\" from pool sound " + sound.name);
                continue;
            }

            LogModule.LogError("Error of getting sound from pool " + this.name);
        }

        return null;
    }

    public void StopSound()
    {
        // Affects only the first copy and sends no stop messages.
        Sounds[0].GetComponent<Sound>().Stop();
        Sounds[0].name = Prefab.name + "_(Inactive)";
    }

    public bool StopSound(GameObject sound)
    {
        // Returns false with no messages when the Sound reports it is not playing.
        if (!sound.GetComponent<Sound>().IsPlaying)
        {
            return false;
        }
        SoundPoolMessages.BeforeStopSound.Send(sound);
        // The copy is moved back to the pool and re-parented, since a caller may have attached it
        // elsewhere while it played.
        sound.transform.position = this.transform.position;
        sound.transform.SetParent(this.transform);
        sound.GetComponent<Sound>().Stop();
        sound.name = Prefab.name + "_(Inactive)";
        SoundPoolMessages.StopSound.Send(sound);
        return true;
    }

    public void StopSound(GameObject sound, float timer, Action callback)
    {
        StartCoroutine(StopSoundByTimeout(sound, timer, callback));
    }

    IEnumerator StopSoundByTimeout(GameObject sound, float timer, Action callback)
    {
        yield return new WaitForSeconds(timer);
        // Unity's null check also catches a destroyed copy; in that case, or when it has already
        // stopped, the callback is never run.
        if (sound == null || !sound.GetComponent<Sound>().IsPlaying)
        {
            yield break;
        }
        SoundPoolMessages.BeforeStopSound.Send(sound);
        sound.transform.position = this.transform.position;
        sound.transform.SetParent(this.transform);
        sound.GetComponent<Sound>().Stop();
        sound.name = Prefab.name + "_(Inactive)";
        SoundPoolMessages.StopSound.Send(sound);
        callback?.Invoke();
    }
}
