using UnityEngine;

/// <summary>
/// the class responsible for changing the sound states and information. this can be attached to a gameObject and will adjust according
/// to the AudioController
/// </summary>
namespace Audio
{
    /// <summary>
    /// Keeps one extra AudioSource in step with the manager's channel settings through the static
    /// events.
    /// </summary>
    public class AudioModifier : MonoBehaviour
    {
        /// <summary>
        /// the source of the audio to manipulate.
        /// </summary>
        [SerializeField]
        private AudioSource m_source;
        /// <summary>
        /// The channel which the audio belongs to.
        /// </summary>
        [SerializeField]
        private AudioManager.Audio m_channel;

        /// <summary>
        /// Updates the mute by using toggle MUTE on the source component.
        /// </summary>
        /// <param name="p_channel"></param>
        /// <param name="p_mute"></param>
        public void UpdateMute(AudioManager.Audio p_channel, bool p_mute)
        {
            if (m_channel == p_channel)
            {
                m_source.mute = p_mute;
            }
        }
        /// <summary>
        /// Updates the volume.
        /// </summary>
        /// <param name="p_channel">the channel to check.</param>
        /// <param name="p_volume">The modified volume of the Audio Source</param>
        public void UpdateVolume(AudioManager.Audio p_channel, float p_volume)
        {
            Debug.Log(name + "Channel: p:" + p_channel + "  m:" + m_channel + " :: volume:" + p_volume);
            if (m_channel == p_channel)
            {
                m_source.volume = p_volume;
            }
        }
        // Use this for initialization
        void Awake()
        {
            // The events are static, so each subscription must be removed in OnDestroy or a
            // destroyed modifier would still be called.
            AudioManager.OnChangeMute += UpdateMute;
            AudioManager.OnChangedVolume += UpdateVolume;
            // Applies the current settings at once, since events fire only on later changes.
            UpdateMute(m_channel, Singleton<AudioManager>.Instance.GetMute(m_channel));
            UpdateVolume(m_channel, Singleton<AudioManager>.Instance.GetVolume(m_channel));
            Debug.Log(name + ".Awake");
        }
        /// <summary>
        /// Cleanup the callbacks
        /// </summary>
        void OnDestroy()
        {          
            AudioManager.OnChangeMute -= UpdateMute;
            AudioManager.OnChangedVolume -= UpdateVolume;
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
