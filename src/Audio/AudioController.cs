using UnityEngine;
using UnityEngine.UI;

namespace Audio
{
    /// <summary>
    /// manages the audio options, triggers when UI elements such as, mute toggle, and volume adjust is pressed, 
    /// and saves the states of these inputs using preferences.
    /// </summary>
    public class AudioController : MonoBehaviour
    {
        /// <summary>
        /// The channel
        /// </summary>
        [SerializeField]
        private AudioManager.Audio m_channel;
        /// <summary>
        /// slider that adjusts the volume of the selected channel
        /// </summary>
        [SerializeField]
        private Slider m_volume;
        /// <summary>
        /// toggle to mute the selected channel of audio
        /// </summary>
        [SerializeField]
        private Toggle m_mute;

        void Awake()
        {
            if (m_volume)
            {
                // Listeners are added before Init, so setting the slider and toggle in Init also
                // pushes those values back into AudioManager.
                m_volume.onValueChanged.AddListener((float x) => 
                {
                    UpdateVolume(); 
                });
            }
            if (m_mute)
            {
                m_mute.onValueChanged.AddListener((bool x) => 
                {
                    UpdateMute();
                });
            }
            Init();
        }

        /// <summary>
        /// initializes the control after awake, with respect to the current values set in preferences and
        /// runs them into the slider and toggle.
        /// </summary>
        public void Init()
        {
            if (m_volume)
            {
                // A stored volume overrides the manager's current value when this control starts;
                // the key is the channel name plus ".volume", matching AudioManager.Save.
                if (Utility.ElementPrefs.HasKey(m_channel.ToString() + ".volume"))
                {
                    Singleton<AudioManager>.Instance.SetVolume(m_channel, Utility.ElementPrefs.GetFloat(m_channel.ToString() + ".volume"));
                }
                m_volume.value = Singleton<AudioManager>.Instance.GetVolume(m_channel);
            }
            if (m_mute)
            {
                // The toggle shows "sound on", so it is the inverse of the mute flag; UpdateMute
                // inverts it back.
                m_mute.isOn = !Singleton<AudioManager>.Instance.GetMute(m_channel);
            }
        }
        /// <summary>
        /// Triggered when ever the toggle is pressed.
        /// </summary>
        public void UpdateMute()
        {
            Singleton<AudioManager>.Instance.SetMute(m_channel, !m_mute.isOn);
        }
        /// <summary>
        /// Triggered whenever the volume adjust is pressed.
        /// </summary>
        public void UpdateVolume()
        {
            Singleton<AudioManager>.Instance.SetVolume(m_channel, m_volume.value);
        }

        void OnDisable()
        {
            // During shutdown the manager may already be gone, so saving is skipped then.
            if (Singleton<AudioManager>.Instance)
            {
                Singleton<AudioManager>.Instance.Save();
            }
        }
    }
}
