/*
 * Plays background music, one-shot sounds and named looping sounds from Resources, and checks the
 * music or effect switch in Game.optionData before playing. Awake registers it in Game.musicMgr
 * and adds one looping source for music and one source for sounds. Each loop gets its own child
 * object, tracked by name until StopLoop destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音乐管理器：背景音乐、音效和循环音效
/// </summary>
public class MusicMgr : MonoBehaviour
{
    [HideInInspector]
    public bool isBossMusic;

    private AudioSource musicSource;
    private AudioSource soundSource;
    private eMusicType musicType = eMusicType.none;
    private Dictionary<string, AudioSource> loopDict = new Dictionary<string, AudioSource>();

    private void Awake()
    {
        Game.musicMgr = this;
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
        soundSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放背景音乐，resume为重新播放当前的音乐（设置里打开音乐时）
    /// </summary>
    public void PlayMusic(eMusicType type)
    {
        // The new type is stored even when music is off, so a later resume plays it; resume itself
        // skips the setting check and reuses the stored type.
        if (type != eMusicType.resume)
        {
            musicType = type;
            if (!Game.optionData.GetMusic())
            {
                return;
            }
        }
        if (musicType == eMusicType.none)
        {
            return;
        }
        musicSource.clip = Resources.Load("music/" + musicType, typeof(AudioClip)) as AudioClip;
        musicSource.Play();
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    /// <summary>
    /// 播放一次音效
    /// </summary>
    public void PlaySound(string name)
    {
        if (!Game.optionData.GetEffect())
        {
            return;
        }
        // PlayOneShot lets several sounds overlap on the one source.
        soundSource.PlayOneShot(Resources.Load("sound/" + name, typeof(AudioClip)) as AudioClip);
    }

    /// <summary>
    /// 在某个位置循环播放音效，直到StopLoop
    /// </summary>
    public void PlayLoop(string name, Transform pos)
    {
        // Only one loop runs per name: a second call with a name that is already playing does
        // nothing.
        if (!Game.optionData.GetEffect() || loopDict.ContainsKey(name))
        {
            return;
        }
        GameObject loopObj = new GameObject(name);
        loopObj.transform.SetParent(transform);
        loopObj.transform.position = pos.position;
        AudioSource source = loopObj.AddComponent<AudioSource>();
        source.clip = Resources.Load("sound/" + name, typeof(AudioClip)) as AudioClip;
        source.loop = true;
        source.Play();
        loopDict.Add(name, source);
    }

    public void StopLoop(string name)
    {
        if (loopDict.ContainsKey(name))
        {
            // Destroying the child object stops its sound.
            Destroy(loopDict[name].gameObject);
            loopDict.Remove(name);
        }
    }
}
