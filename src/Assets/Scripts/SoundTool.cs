/*
 * Lazily creates one AudioSource per channel on first use and keeps reusing it, so every play,
 * stop and volume call goes through Source. Starting a clip on a channel replaces whatever that
 * channel was playing.
 */
using UnityEngine;

//plays the clips MusicManager passes on audio sources: channel 0 is the BGM, 1..4 the sound effects; volumes are 0..100 (the pitch is left at 1)
public class SoundTool
{
    /// <summary>
    /// One slot per channel, indexed by channel number; a channel outside 0..4 throws
    /// IndexOutOfRangeException.
    /// </summary>
    static AudioSource[] _sources = new AudioSource[5];

    static AudioSource Source(int channel)
    {
        if (_sources[channel] == null)
        {
            GameObject go = new GameObject("SoundTool" + channel);
            // Keeps the source's object across scene loads, so it is created only once per
            // channel.
            Object.DontDestroyOnLoad(go);
            _sources[channel] = go.AddComponent(typeof(AudioSource)) as AudioSource;
        }
        return _sources[channel];
    }

    static void Play(int channel, AudioClip clip, float volume, float pitch, bool loop)
    {
        AudioSource s = Source(channel);
        s.clip = clip;
        // For example, 50 becomes 0.5.
        s.volume = volume / 100f;
        s.loop = loop;
        s.Play();
    }

    public static void PlaySoundBGM(AudioClip clip, float volume, float pitch, bool loop) { Play(0, clip, volume, pitch, loop); }
    public static void PlaySoundSE(AudioClip clip, float volume, float pitch, bool loop) { Play(1, clip, volume, pitch, loop); }
    public static void PlaySoundSE2(AudioClip clip, float volume, float pitch, bool loop) { Play(2, clip, volume, pitch, loop); }
    public static void PlaySoundSE3(AudioClip clip, float volume, float pitch, bool loop) { Play(3, clip, volume, pitch, loop); }
    public static void PlaySoundSE4(AudioClip clip, float volume, float pitch, bool loop) { Play(4, clip, volume, pitch, loop); }

    //stops the BGM
    public static void StopSound()
    {
        Source(0).Stop();
    }

    //stops the sound effects
    public static void StopSE()
    {
        // Going through Source means stopping before anything has played still creates the effect
        // sources.
        for (int i = 1; i < _sources.Length; i++) Source(i).Stop();
    }

    public static void setVolumeBGM(int volume)
    {
        Source(0).volume = volume / 100f;
    }

    public static void setVolumeSE(int volume)
    {
        // The next Play on a channel sets that channel's volume again from its own argument.
        for (int i = 1; i < _sources.Length; i++) Source(i).volume = volume / 100f;
    }
}
