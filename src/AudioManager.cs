/*
 * Plays clips loaded by resource path or taken from existing AudioSources, keeping one
 * AudioClipItem per key that moves through loading, playing, a one-second fade and stopped states.
 * AudioManager keeps the items in a map for lookup by key and in a list for per-frame iteration.
 * Its OnUpdate must run every frame, because loads finish, non-looping clips end and fades
 * progress only inside AudioClipItem.OnUpdate. OnInit loads the static mute flags and volume from
 * PlayerPrefs, the setters write them back, and each item reads them whenever it starts playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class AudioClipItem
{
    public GameObject go;

    public AudioSource audioSource;

    public AudioClip audioClip;

    public AudioType audioType;

    public bool isMusic;

    /// <summary>
    /// Loop flag kept from OnLoad so that the deferred Play after loading can use it.
    /// </summary>
    private bool _isloop;

    /// <summary>
    /// Pending asynchronous load. It is non-null only between OnLoad and the frame on which
    /// OnUpdate sees it done, and while it is non-null Play only records the loop flag.
    /// </summary>
    private ResourceRequest _rr;

    /// <summary>
    /// Seconds played while Playing; while Stoping it becomes the fade-out volume, counting down
    /// from 1.
    /// </summary>
    private float _tick;

    public AudioClipItem()
    {

    }

    /// <summary>
    /// Starts an asynchronous load of the clip and creates a child object named after the path to
    /// carry a new AudioSource. No sound plays until OnUpdate sees the load done.
    /// </summary>
    public void OnLoad(string path, bool isLoop, Transform parent, bool isMusic = false)
    {
        _isloop = isLoop;
        this.isMusic = isMusic;

        _rr = Resources.LoadAsync(path, typeof(AudioClip));
        go = new GameObject();
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.name = path;
        audioSource = go.AddComponent<AudioSource>();
        audioType = AudioType.Loading;
    }

    /// <summary>
    /// Wraps an AudioSource that already holds a clip and plays it at once. Unlike Play, the volume
    /// here is 0.6 for music or 1 for sound, with no global volume factor.
    /// </summary>
    public void OnInit(AudioSource audioSource, bool isMusic, bool isLoop)
    {
        _isloop = isLoop;
        this.isMusic = isMusic;

        go = audioSource.gameObject;
        this.audioSource = audioSource;
        audioSource.volume = isMusic ? 0.6f : 1;
        audioSource.mute = isMusic ? AudioManager.isMusicMute : AudioManager.isSoundMute;
        audioSource.Play();
        audioClip = audioSource.clip;
        _tick = 0;
        audioType = AudioType.Playing;
    }

    public void OnUpdate()
    {
        switch (audioType)
        {
            case AudioType.Loading:
              
                 if (_rr != null)
                {
                    // When the request completes, the clip is attached and Play applies the stored
                    // loop flag, volume and mute.
                    if (_rr.isDone)
                    {
                        audioClip = (AudioClip)_rr.asset;
                        audioSource.clip = audioClip;
                        _rr = null;
                        Play(_isloop);
                    }
                    return;
                }
                break;
            case AudioType.Playing:

                // Looping items never time out; they leave Playing only through Stop.
                if (_isloop)
                    break;
                // Example: a 2.5 second clip stops on the first frame where the accumulated time
                // exceeds 2.5. A null clip stops on the first update.
                _tick += Time.deltaTime;
                if (audioClip == null || audioClip.length < _tick)
                {
                    Stop();
                }
                break;
            case AudioType.Stoping:
                // Fade-out: the volume falls from 1 by elapsed time and reaches zero after about
                // one second, after which Stopped halts the source.
                _tick -= Time.deltaTime;
                audioSource.volume = _tick;
                if (0 > _tick)
                {
                    Stopped();
                }
                break;
            case AudioType.Stoped:
               
                break;
        }
    }

    /// <summary>
    /// Applies loop, volume and mute from the current static settings and resets the timer.
    /// Example: music with AudioManager.volume 0.5 gets 0.6 × 0.5 = 0.3.
    /// </summary>
    public void Play(bool isLoop)
    {
        _isloop = isLoop;
        // Still loading: OnUpdate starts playback once the clip arrives.
        if (_rr != null)
            return;
        audioSource.loop = isLoop;
        audioSource.volume = (isMusic ? 0.6f : 1) * AudioManager.volume;
        audioSource.mute = isMusic ? AudioManager.isMusicMute : AudioManager.isSoundMute;
        _tick = 0;
        audioType = AudioType.Playing;

        // The coroutine runs on Main's instance, so Main must exist. The source starts on the next
        // frame.
        Main.GetInstance().StartCoroutine(PlayCor());
    }

    IEnumerator PlayCor()
    {
        yield return null;
        audioSource.Play();
    }

    /// <summary>
    /// Only begins the fade; the source keeps sounding until OnUpdate drives _tick below zero.
    /// </summary>
    public void Stop()
    {
        _tick = 1;
        audioType = AudioType.Stoping;
    }

    public void Stopped()
    {
        audioType = AudioType.Stoped;
        if (audioSource != null)
        {
            audioSource.Stop();
            // Resets the volume after the fade has driven it to zero.
            audioSource.volume = 1;
        }
    }

    public void Mute(bool mute)
    {
        audioSource.mute = mute;
    }

    public void SoundMute(bool mute)
    {
        if (!isMusic)
        {
            audioSource.mute = mute;
        }
    }

    public void MusicMute(bool mute)
    {
        if (isMusic)
        {
            audioSource.mute = mute;
        }
    }

    /// <summary>
    /// Sets the raw value, without the 0.6 music factor that Play applies.
    /// </summary>
    public void SetVolumn(float volume)
    {
        audioSource.volume = volume;
    }
}

public class AudioManager
{
    public static bool isMusicMute;

    public static bool isSoundMute;

    /// <summary>
    /// Keyed by the path or name passed to PlayAudio or AddAudio. A key is added once, and its item
    /// is reused on later calls, including after it has stopped.
    /// </summary>
    public Dictionary<string, AudioClipItem> audioClipMap = new Dictionary<string, AudioClipItem>();

    /// <summary>
    /// Holds the same items as the map, in insertion order, for per-frame updates and broadcast
    /// changes.
    /// </summary>
    public List<AudioClipItem> clipList = new List<AudioClipItem>();

    public static float volume = 1;

    public AudioManager()
    {

    }

    /// <summary>
    /// A stored value of 1 means muted and any other value means unmuted. Missing keys are written
    /// with defaults (unmuted, volume 1), and the mute fields keep their current values.
    /// </summary>
    public void OnInit()
    {
        string key = "music_mute";
        string key2 = "sound_mute";

        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 0);
        }
        else
        {
            isMusicMute = PlayerPrefs.GetInt(key) == 1 ? true : false;
        }

        if (!PlayerPrefs.HasKey(key2))
        {
            PlayerPrefs.SetInt(key2, 0);
        }
        else
        {
            isSoundMute = PlayerPrefs.GetInt(key2) == 1 ? true : false;
        }

        string key3 = "volume";
        if (!PlayerPrefs.HasKey(key3))
        {
            PlayerPrefs.SetFloat(key3, 1);
            volume = 1;
        }
        else
        {
            volume = PlayerPrefs.GetFloat(key3);
        }
    }

    public void AddAudio(AudioSource audioSource, string audioPath, bool isMusic = false)
    {
        // An existing key is replayed as looping with the new music flag; the passed audioSource
        // is ignored.
        if (audioClipMap.ContainsKey(audioPath))
        {
            audioClipMap[audioPath].isMusic = isMusic;
            audioClipMap[audioPath].Play(true);
            return;
        }

        AudioClipItem item = new AudioClipItem();
        item.OnInit(audioSource, isMusic, true);

        audioClipMap.Add(audioPath, item);
        clipList.Add(item);
    }

    public void PlayAudio(string audioName, bool isLoop = false, Transform parent = null, bool isMusic = false)
    {
        // A known key restarts its item with the new loop and music flags, and parent is ignored.
        // While the item is still loading, playback waits for the load.
        if (audioClipMap.ContainsKey(audioName))
        {
            AudioClipItem item = audioClipMap[audioName];
            item.isMusic = isMusic;
            item.Play(isLoop);
            return;
        }

        AudioClipItem audioItem = new AudioClipItem();

        audioItem.OnLoad(audioName, isLoop, parent, isMusic);

        audioClipMap.Add(audioName, audioItem);

        clipList.Add(audioItem);
    }

    public void StopAudio(string audioName)
    {
        // Unknown names are ignored.
        if (audioClipMap.ContainsKey(audioName))
        {
            audioClipMap[audioName].Stop();
        }
    }

    public void SetMusicMute()
    {
        isMusicMute = !isMusicMute;

        string key = "music_mute";
        PlayerPrefs.SetInt(key, isMusicMute ? 1 : 0);

        // Every item receives the call, but only music items change.
        for (int i = 0; i < clipList.Count; i++)
        {
            clipList[i].MusicMute(isMusicMute);
        }
    }

    public void SetSoundMute()
    {
        isSoundMute = !isSoundMute;

        string key = "sound_mute";
        PlayerPrefs.SetInt(key, isSoundMute ? 1 : 0);

        for (int i = 0; i < clipList.Count; i++)
        {
            clipList[i].SoundMute(isSoundMute);
        }
    }

    public void SetVolume(float volume)
    {
        AudioManager.volume = volume;
        string key = "volume";
        PlayerPrefs.SetFloat(key, volume);

        // Applies to every item, including stopped ones.
        for (int i = 0; i < clipList.Count; i++)
        {
            clipList[i].SetVolumn(volume);
        }
    }

    /// <summary>
    /// Must be called once per frame by the owner.
    /// </summary>
    public void OnUpdate()
    {
        for (int i = 0; i < clipList.Count; i++)
        {
            clipList[i].OnUpdate();
        }
    }
}
