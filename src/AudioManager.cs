/*
 * Plays sound effects and background music from a single persistent component that is reached
 * through the static Instance. Awake registers the instance, creates a pool of maxAudioCount child
 * AudioSources, applies the mute flag and restores the music and effect on/off flags from
 * PlayerPrefs. Effects play on the next source in the pool, in turn. Music plays on a scene object
 * named "AudioSource". Each clip is loaded asynchronously through AssetCacheMgr, from a path built
 * from an integer id. Update applies the music volume on every frame and replays the last music id
 * whenever the music source has stopped.
 */
using System;
using UnityEngine;

public class AudioManager : MonoBase
{
    private static AudioManager m_Instance;
    private AudioSource musicSource;
    /// <summary>
    /// Pool size. It is read once, in init, so a change has to be made before Awake runs (for
    /// example in the inspector).
    /// </summary>
    public int maxAudioCount = 3;
    private AudioSource[] sources;
    private bool isMusicOpen;
    private int curAudioIndex = 0;
    private float audioVolume = 0.8f;
    private bool isAudioOpen;
    private float musicVolume = 0.8f;
    /// <summary>
    /// Zero means no music has been chosen yet. Update replays music only when this is above 0.
    /// </summary>
    private int lastMusicId = 0;
    /// <summary>
    /// The ids of the audio/audio_&lt;id&gt;.ogg clips that PlayAudio loads.
    /// </summary>
    public enum SOUND_ENUM
    {
        KNAPSACK = 6,
        EQUIP = 2,
    }

    void Awake()
    {
        // Setting Instance here means the getter's FindObjectOfType lookup is not needed once this
        // Awake has run.
        AudioManager.Instance = this;
        init();
        // Keeps the component and its child source pool alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    public void init()
    {
        // A GameObject named "AudioSource" that has an AudioSource component must exist when init
        // runs.
        musicSource = GameObject.Find("AudioSource").GetComponent<AudioSource>();
        musicSource.loop = true;
        sources = new AudioSource[maxAudioCount];
        for (int i = 0; i < maxAudioCount; i++)
        {
            GameObject go = NGUITools.AddChild(gameObject);
            go.name = i.ToString();
            AudioSource s = go.AddComponent<AudioSource>();
            s.playOnAwake = false;
            s.volume = audioVolume;
            sources[i] = s;
        }
        // SetMute walks the sources array, so it must run after the pool has been filled.
        SetMute(Singleton<GameData>.Instance.settingData.Mute);
        loadSettings();
        if (!isMusicOpen)
        {
            musicSource.volume = 0;
        }
        else
        {
            musicSource.volume = musicVolume;
        }
    }

    private void loadSettings()
    {
        // A missing key defaults to 1, so both flags start out on. Because the property setters
        // are used, the values read here are written back and saved.
        IsMusicOpen = PlayerPrefs.GetInt("AudioManager_IsMusicOpen", 1) == 1;
        IsAudioOpen = PlayerPrefs.GetInt("AudioManager_IsAudioOpen", 1) == 1;
        Debug.LogWarning("------------------------ Load Audio Settings ------------------------");
    }

    private AudioSource NextAudioSource()
    {
        // Round-robin selection. With maxAudioCount 3 the indices go 0, 1, 2, 0, and so on.
        // PlayOneShot on a source that is still playing layers the new clip over the old one.
        if (curAudioIndex >= maxAudioCount)
        {
            curAudioIndex = 0;
        }
        return sources[curAudioIndex++];
    }

    public void PlayAudio(int id)
    {
        // An id of 0 is treated as no sound.
        if (this.IsAudioOpen && id != 0)
        {
            string path = "audio/audio_" + id + ".ogg";
            Singleton<AssetCacheMgr>.Instance.LoadResource(path, delegate(AudioClip clip)
            {
                if (clip != null)
                {
                    // The source is picked when the load completes, so effects take pool slots in
                    // the order their loads finish.
                    Instance.NextAudioSource().PlayOneShot(clip);
                }
            });
        }
    }

    private void RealPlayMusic(int id)
    {
        string path = "audio/music_" + id + ".ogg";
        Singleton<AssetCacheMgr>.Instance.LoadResource(path, delegate(AudioClip clip)
        {
            // lastMusicId is recorded only when the load callback runs. A second PlayMusic call
            // with the same id made before then still starts another load.
            lastMusicId = id;
            if (clip != null)
            {
                if (musicSource.isPlaying)
                    musicSource.Stop();
                musicSource.PlayOneShot(clip);
            }
        });
    }

    public void PlayMusic(int id)
    {
        // Asking for the id that is already recorded does nothing, so repeated calls do not
        // restart the track.
        if (Instance != null && musicSource != null && lastMusicId != id)
        {
            RealPlayMusic(id);
        }
    }

    void Update()
    {
        if (musicSource != null)
        {
            // Applying the volume on every frame lets a change to IsMusicOpen take effect without
            // any other call.
            if (!isMusicOpen)
            {
                musicSource.volume = 0;
            }
            else
            {
                musicSource.volume = musicVolume;
            }

            // Starts the recorded track again whenever the source has stopped.
            if (lastMusicId > 0 && !musicSource.isPlaying)
                RealPlayMusic(lastMusicId);
        }
    }

    public static AudioManager Instance 
    {
        get
        {
            if (AudioManager.m_Instance == null)
            {
                AudioManager.m_Instance = UnityEngine.Object.FindObjectOfType<AudioManager>().GetComponent<AudioManager>();
            }
            return AudioManager.m_Instance;
        }
        set
        {
            AudioManager.m_Instance = value;
        }
    }

    public bool IsAudioOpen
    {
        get
        {
            return this.isAudioOpen;
        }
        set
        {
            // Each change is saved to PlayerPrefs right away, so it survives a restart.
            PlayerPrefs.SetInt("AudioManager_IsAudioOpen", (!value) ? 0 : 1);
            PlayerPrefs.Save();
            this.isAudioOpen = value;
        }
    }

    public bool IsMusicOpen
    {
        get
        {
            return this.isMusicOpen;
        }
        set
        {
            PlayerPrefs.SetInt("AudioManager_IsMusicOpen", (!value) ? 0 : 1);
            PlayerPrefs.Save();
            this.isMusicOpen = value;
        }
    }

    /// <summary>
    /// Mutes the whole effect pool and the music source together. This method does not save the
    /// mute state; init takes it from GameData settings.
    /// </summary>
    public void SetMute(bool mute)
    {
        foreach (AudioSource s in sources)
        {
            s.mute = mute;
        }
        musicSource.mute = mute;
    }
}
