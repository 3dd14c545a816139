using UnityEngine;

namespace Audio
{
    /// <summary>
    /// The Main control for Sound clip Player, channels, and incorporates the audio settings using preferences.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        /// <summary>
        /// The action when the sound level was changed.
        /// </summary>
        public static System.Action<Audio, float> OnChangedVolume;
        /// <summary>
        /// The action when the sound level was toggled on or off.
        /// </summary>
        public static System.Action<Audio, bool> OnChangeMute;
        /// <summary>
        /// Audio Source array
        /// </summary>
        [SerializeField]
        private AudioSource[] sources = new AudioSource[(int)Audio.MAX];

        /// <summary>
        /// The values double as indices into sources; MAX sizes the array and NONE must never be
        /// used as an index.
        /// </summary>
        public enum Audio
        {
            NONE = -1,
            BGM,
            SFX,
            VOICE,
            MAX
        }

        /// <summary>
        /// Initialize the sources.
        /// </summary>
        public void Init()
        {
            Debug.Log("Init");
            // Sources missing at start are created on demand; every getter and setter calls this
            // first, so a slot is filled before use.
            for (int i = 0; i < sources.Length; ++i)
            {
                if (sources[i] == null)
                {
                    Audio c = (Audio)i;
                    Debug.Log("Init: " + c.ToString());
                    sources[i] = gameObject.AddComponent<AudioSource>();
                    if (Utility.ElementPrefs.HasKey(c.ToString() + ".volume"))
                    {
                        // Save writes the volume and the mute flag together; both are restored here.
                        sources[i].volume = Utility.ElementPrefs.GetFloat(c.ToString() + ".volume");
                        sources[i].mute = Utility.ElementPrefs.GetBool(c.ToString() + ".mute");
                    }
                }
            }
        }
        /// <summary>
        /// saves the audio settings to Preferences.
        /// </summary>
        public void Save()
        {
            Debug.Log("Save: " + sources.Length);
            for (int i = 0; i < sources.Length; ++i)
            {
                if (sources[i] == null)
                {
                    sources[i] = gameObject.AddComponent<AudioSource>();
                }
                Audio c = (Audio)i;
                // Keys are the channel name plus ".mute" or ".volume", and must match the keys
                // read in Init and AudioController.
                Utility.ElementPrefs.SetBool(c.ToString() + ".mute", Singleton<AudioManager>.Instance.GetMute(c));                
                Utility.ElementPrefs.SetFloat(c.ToString() + ".volume", Singleton<AudioManager>.Instance.GetVolume(c));
            }

        }

        /// <summary>
        /// Gets the mute state.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <returns></returns>
        public bool GetMute(Audio p_audio)
        {
            Init(); 
            // A source that is null or destroyed reads as not muted.
            return sources[(int)p_audio] ? sources[(int)p_audio].mute : false;
        }

        /// <summary>
        /// Gets the volume.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <returns></returns>
        public float GetVolume(Audio p_audio)
        {
            Init();
            // A missing source reads as full volume, 1.0.
            return sources[(int)p_audio] ? sources[(int)p_audio].volume : 1.0f;
        }
        /// <summary>
        /// Sets the mute.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <param name="p_mute"></param>
        public void SetMute(Audio p_audio, bool p_mute)
        {
            Singleton<AudioManager>.Instance.Init();
            sources[(int)p_audio].mute = p_mute;
            if (OnChangeMute != null)
            {
                OnChangeMute(p_audio, p_mute);
            }
        }
        /// <summary>
        /// Sets the volume.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <param name="p_volume"></param>
        public void SetVolume(Audio p_audio, float p_volume)
        {
            Singleton<AudioManager>.Instance.Init();
            sources[(int)p_audio].volume = p_volume;
            if (OnChangedVolume != null)
            {
                OnChangedVolume(p_audio, p_volume);
            }
        }
        /// <summary>
        /// Sets the enabled.
        /// </summary>
        public void SetEnabled(bool p_enabled)
        {
            Singleton<AudioManager>.Instance.Init();
            for (int i = 0; i < sources.Length; ++i)
            {
                // Assumes Init has filled every slot; it does not create new sources.
                sources[i].enabled = p_enabled;
            }
        }
        /// <summary>
        /// Plays the clip.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <param name="p_clip"></param>
        public static void PlayClip(Audio p_audio, AudioClip p_clip)
        {
            PlayClip(p_audio, p_clip, Singleton<AudioManager>.Instance.GetVolume(p_audio));
        }
        /// <summary>
        /// Plays the clip.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <param name="p_clip"></param>
        public static void PlayClip(Audio p_audio, AudioClip p_clip, float p_volume)
        {
            Singleton<AudioManager>.Instance.Init();
            Debug.Log("PlayClip: " + (p_clip ? p_clip.name : "null"));
            // PlayOneShot leaves the source's clip in place, so a looping clip on the same channel
            // keeps playing alongside; only a channel with no such clip is set not to loop.
            Singleton<AudioManager>.Instance.sources[(int)p_audio].PlayOneShot(p_clip, p_volume);
            if (!Singleton<AudioManager>.Instance.sources[(int)p_audio].clip)
            {
                Singleton<AudioManager>.Instance.sources[(int)p_audio].loop = false;
            }
        }
        /// <summary>
        /// Plays the looping clip.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <param name="p_clip"></param>
        /// <param name="p_volume"></param>
        public static void PlayLoopingClip(Audio p_audio, AudioClip p_clip, float p_volume)
        {
            Singleton<AudioManager>.Instance.SetVolume(p_audio, p_volume);
            PlayLoopingClip(p_audio, p_clip);
        }

        /// <summary>
        /// Stops the looping clip.
        /// </summary>
        /// <param name="p_audio"></param>
        public static void StopLoopingClip(Audio p_audio)
        {
            Singleton<AudioManager>.Instance.Init(); 
            Singleton<AudioManager>.Instance.sources[(int)p_audio].Stop();
            Singleton<AudioManager>.Instance.sources[(int)p_audio].clip = null;
        }
        /// <summary>
        /// Plays the looping clip.
        /// </summary>
        /// <param name="p_audio"></param>
        /// <param name="p_clip"></param>
        public static void PlayLoopingClip(Audio p_audio, AudioClip p_clip)
        {
            Singleton<AudioManager>.Instance.Init();
            Debug.Log("PlayLoopingClip: " + (p_clip ? p_clip.name : "null") + " Equals (" + (Singleton<AudioManager>.Instance.sources[(int)p_audio].clip ? Singleton<AudioManager>.Instance.sources[(int)p_audio].clip.name : "null") + ")");
            Singleton<AudioManager>.Instance.sources[(int)p_audio].loop = true;
            // A null p_clip throws here, while the log above allows null.
            if (!p_clip.Equals(Singleton<AudioManager>.Instance.sources[(int)p_audio].clip))
            {
                Singleton<AudioManager>.Instance.sources[(int)p_audio].clip = p_clip;
            }

            // A clip already playing is not restarted, so calling this every frame is harmless.
            if (!Singleton<AudioManager>.Instance.sources[(int)p_audio].isPlaying)
            {
                Singleton<AudioManager>.Instance.sources[(int)p_audio].Play();
            }
        }

        // Use this for initialization
        void Start()
        {
            Init();
        }
        /// <summary>
        /// When the application quits, trigger save.
        /// </summary>
        void OnApplicationQuit()
        {
            Save();
        }
        // Update is called once per frame
        void Update()
        {

        }//end Update
    }//end AudioManager
}
