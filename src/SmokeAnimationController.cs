/*
 * Plays a smoke puff each time the object is enabled: a poof sound, then a new sprite every 0.1 s.
 * When the frames run out, it deactivates m_object and cancels the invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmokeAnimationController : MonoBehaviour
{
    [SerializeField]
    private Sprite[] m_sprite;

    [SerializeField]
    private int m_index;

    [SerializeField]
    private Image m_image;

    [SerializeField]
    private GameObject m_object;

    [SerializeField]
    private AudioClip m_poof;

    void OnEnable()
    {
        m_index = 0;
        InvokeRepeating("Animate", 0.1f, 0.1f);

        GetComponent<AudioSource>().PlayOneShot(m_poof, GameManager.m_sfx);
    }

    void Animate()
    {
        m_index++;

        if (m_index >= m_sprite.Length)
        {
            m_object.SetActive(false);            
            CancelInvoke();
            m_index = 0;
        }
            // Past the last frame the index has already been reset, so the first sprite is shown
            // as the animation ends.
            m_image.sprite = m_sprite[m_index];
    }

	void Update ()
    {
	    
	}
}
