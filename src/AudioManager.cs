/*
 * Plays sound effects and background music through two AudioSource components that are created
 * lazily on one persistent GameObject and shared by all calls. Each public method calls Init
 * first, so no setup call is needed. The save's Sound and BGM flags gate playback, and the two
 * Switch methods apply those flags to what is already playing.
 */
using UnityEngine;

/// <summary>
/// 声音管理：音效只在存档的 Sound 打开时播放，背景音乐只在 BGM 打开时播放
/// </summary>
public class AudioManager
{
    private static AudioSource SoundSource;  //音效
    private static AudioSource MusicSource;  //背景音乐

    private static void Init()
    {
        // Only SoundSource is tested because both sources are created together; DontDestroyOnLoad
        // keeps them, and the music, alive across scene loads.
        if (SoundSource == null)
        {
            GameObject go = new GameObject("AudioManager");
            Object.DontDestroyOnLoad(go);
            SoundSource = go.AddComponent<AudioSource>();
            MusicSource = go.AddComponent<AudioSource>();
            MusicSource.loop = true;
            // The folder must hold at least one clip, because only element 0 of the loaded array
            // is used.
            MusicSource.clip = Resources.LoadAll<AudioClip>("Audio/Music")[0];
        }
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    public static void Play(AudioClip clip, float volume = 1f)
    {
        // The Sound flag is checked before Init, so with sound off this call creates no audio
        // object.
        if (clip == null || !Data.UsersInfo.Sound)
        {
            return;
        }
        Init();
        SoundSource.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// 按存档开关背景音乐
    /// </summary>
    public static void SwitchBGM()
    {
        Init();
        if (Data.UsersInfo.BGM)
        {
            MusicSource.Play();
        }
        else
        {
            MusicSource.Stop();
        }
    }

    /// <summary>
    /// 按存档开关音效，关闭时停下正在播放的音效
    /// </summary>
    public static void SwitchSound()
    {
        Init();
        if (!Data.UsersInfo.Sound)
        {
            SoundSource.Stop();
        }
    }
}
