/*
 * Loads each sound from Resources/Sound onto its own AudioSource on this object and plays or stops
 * it by name, ignoring names never loaded. _Destroy clears the table, sparing sounds set with Keep
 * unless All is true; Instance finds and caches the first AudioManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the loaded sounds, one AudioSource each, by name.
/// </summary>
public class AudioManager : MonoBehaviour
{
    static private AudioManager myInstance;
    static public AudioManager Instance
    {
        get
        {
            // A destroyed instance also compares equal to null here, so a later call looks up the
            // next one.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(AudioManager)) as AudioManager;
            }
            return myInstance;
        }
    }

    private Dictionary<string, AudioSource> SoundList = new Dictionary<string, AudioSource>();

    // Sounds kept by _Destroy(false)
    private List<string> KeepList = new List<string>();

    /// <summary>
    /// Loads Resources/Sound/<name> onto its own AudioSource.
    /// </summary>
    public void _SetData(string Name, enumSoundType Type, bool Keep, float Volume, bool Loop)
    {
        // A repeated name changes nothing, even with another volume, loop or Keep.
        if (SoundList.ContainsKey(Name))
            return;

        AudioSource Source = gameObject.AddComponent<AudioSource>();
        // A missing file leaves clip null, yet the name is still taken.
        Source.clip = Resources.Load("Sound/" + Name) as AudioClip;
        Source.volume = Volume;
        Source.loop = Loop;
        SoundList.Add(Name, Source);

        if (Keep)
            KeepList.Add(Name);
    }

    public void _Play(string Name)
    {
        if (SoundList.ContainsKey(Name))
            SoundList[Name].Play();
    }

    public void _Stop(string Name)
    {
        if (SoundList.ContainsKey(Name))
            SoundList[Name].Stop();
    }

    /// <summary>
    /// true: removes every sound. false: removes all but the kept ones.
    /// </summary>
    public void _Destroy(bool All)
    {
        // Copied keys, because removing from the dictionary while enumerating Keys would throw.
        foreach (string Name in SoundList.Keys.ToArray())
        {
            if (!All && KeepList.Contains(Name))
                continue;

            Destroy(SoundList[Name]);
            SoundList.Remove(Name);
            KeepList.Remove(Name);
        }
    }

    public float AudioVolumeReturn()
    {
        return AudioListener.volume;
    }

    public void AudioVolumeSet(float Volume)
    {
        AudioListener.volume = Volume;
    }
}
