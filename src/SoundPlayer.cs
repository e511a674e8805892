/*
 * Plays one-shot clips on an AudioSource added in Awake, and looping clips on one extra
 * AudioSource per name, made on first use and reused so the same name can stop it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    private Dictionary<string, AudioSource> loopSources = new Dictionary<string, AudioSource>();
    //---------------------------------
    void Awake()
    {
        Instance = this;
        gameObject.AddComponent<AudioSource>();
    }
    //---------------------------------
    public void PlaySound(AudioClip clip)
    {
        // GetComponent finds the source from Awake, since loop sources are added after it.
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
    //---------------------------------
    public void PlayLoopSound(AudioClip clip, float delay, string name)
    {
        if (!loopSources.TryGetValue(name, out AudioSource source))
            source = loopSources[name] = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = true;
        source.PlayDelayed(delay);
    }
    //---------------------------------
    public void StopLoopSound(string name)
    {
        // Unknown names are ignored.
        if (loopSources.TryGetValue(name, out AudioSource source))
            source.Stop();
    }
}
