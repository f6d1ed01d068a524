/*
 * Loads every AudioClip under the Resources "Audio" folder into a name-keyed dictionary, then
 * takes the main camera's first two AudioSource components as a looping background player and a
 * one-shot effect player. PlayBGAudio and PlayAudioEffect look a clip up by name and check the
 * bgmBool or soundBool flag on MediatorTools. They play the clip only when that flag is on. An
 * unknown name only logs an error. Initialize runs in Awake right after base.Awake registers the
 * instance, so the dictionary and sources are ready before other scripts call in.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音的管理
/// </summary>
public class AudioManager : UnityInstanceBase<AudioManager>
{
    /// <summary>
    /// 声音的字典
    /// </summary>
    private Dictionary<string, AudioClip> _soundDictionary;

    /// <summary>
    /// 摄像机上的两个声源组件
    /// </summary>
    private AudioSource[] audioSources;

    /// <summary>
    /// BG音效源
    /// </summary>
    public AudioSource bgAudioSource;

    /// <summary>
    /// 音效源
    /// </summary>
    public AudioSource audioSourceEffect;

    protected override void Awake()
    {
        base.Awake();
        Initialize();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Initialize()
    {
        //加载声音
        LoadAudio();

        //获取声源
        audioSources = Camera.main.GetComponents<AudioSource>();

        // Index 0 is the background source and index 1 the effect source, so the main camera needs
        // at least two AudioSource components in that order or this indexing throws.
        bgAudioSource = audioSources[0]; //BG声音播放器

        //播放设置
        bgAudioSource.playOnAwake = true;
        bgAudioSource.loop = true;

        audioSourceEffect = audioSources[1]; //音效声音播放器
        //播放设置
        audioSourceEffect.playOnAwake = false;
        audioSourceEffect.loop = false;
    }

    /// <summary>
    /// 加载声音
    /// </summary>
    private void LoadAudio()
    {
        _soundDictionary = new Dictionary<string, AudioClip>();
        AudioClip[] clips = Resources.LoadAll<AudioClip>("Audio");//获取资源文件夹里得资源
        foreach(AudioClip clip in clips)
        {
            // Clip names must be unique across the Audio folder, because Dictionary.Add throws on
            // a repeated key.
            _soundDictionary.Add(clip.name, clip); //放入字典里面
        }
    }

    #region 自己定义的方法

    /// <summary>
    /// 播放BG音效
    /// </summary>
    public void PlayBGAudio(string audioName)
    { 
        //判断字典里面有没有这个音效名字
        if (_soundDictionary.ContainsKey(audioName)) //确保字典有这个音效
        {
            bgAudioSource.clip = _soundDictionary[audioName];
            if (!MediatorTools.Instance.bgmBool)
            {
                // With music off, the new clip is assigned at volume 0 and Play is not called.
                bgAudioSource.volume = 0;
            }
            else
            {
                bgAudioSource.volume = 1;
                bgAudioSource.Play();
            }
        }
        else
        {
            Debug.LogError("没有这个背景音乐");
        }
    }


    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlayAudioEffect(string audioEffectName)
    {
        //判断字典里面有没有这个音效名字
        if (_soundDictionary.ContainsKey(audioEffectName)) //确保字典有这个音效
        {
            AudioClip clip = _soundDictionary[audioEffectName];
            float volume;
            // With sound off nothing is played; the effect only sounds on the other branch,
            // through PlayOneShot at volume 1.
            if (!MediatorTools.Instance.soundBool)
            {
                volume = 0;
            }
            else
            {
                volume = 1;
                audioSourceEffect.PlayOneShot(clip, volume);
            }
        }
        else
        {
            Debug.LogError("没有这个音效");
        }
    }

    #endregion
}
