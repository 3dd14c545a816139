using UnityEngine;
namespace Audio
{
    /// <summary>
    /// Triggerable player.
    /// </summary>
    public class AudioPlayer : MonoBehaviour
    {
        /// <summary>
        /// The clip to be played by the source.
        /// </summary>
        [SerializeField]
        private AudioClip m_clip;
        /// <summary>
        /// The designated channel for the audio clip.
        /// </summary>
        [SerializeField]
        private AudioManager.Audio m_channel;
        /// <summary>
        /// The source
        /// </summary>
        [SerializeField]
        private AudioSource m_source;
        /// <summary>
        /// trigger the audio player play the clip automatically
        /// </summary>
        [SerializeField]
        private bool m_auto;
        /// <summary>
        /// if it's to be played as a looping sound effect or as an audio clip
        /// </summary>
        [SerializeField]
        private bool m_loop;

        /// <summary>
        /// Plays the clip.
        /// </summary>
        public void PlayClip()
        {
            if (m_source)
            {
                // With a local source, the channel volume is applied per shot but that source's
                // mute is left as is.
                m_source.PlayOneShot(m_clip, Singleton<AudioManager>.Instance.GetVolume(m_channel));
            }
            else
            {
                AudioManager.PlayClip(m_channel, m_clip);
            }
        }
        /// <summary>
        /// Plays the looping clip.
        /// </summary>
        public void PlayLoopingClip()
        {            
            if (m_source)
            {
                // The local source's volume is a snapshot; it will not follow later changes unless
                // an AudioModifier is attached.
                m_source.clip = m_clip;
                m_source.loop = true;
                m_source.volume = Singleton<AudioManager>.Instance.GetVolume(m_channel);
                m_source.Play();
            }
            else
            {
                AudioManager.PlayLoopingClip(m_channel, m_clip);
            }
        }
        // Use this for initialization
        void Start()
        {
            if (m_auto)
            {
                if (m_loop)
                {
                    PlayLoopingClip();
                }
                else
                {
                    PlayClip();
                }
            }
        }
        // Update is called once per frame
        void Update()
        {

        }
    }
}
