/*
 * Flashes a splinter sprite. Each Activate enables the object for 0.2 s and alternates between the
 * first two sprites, and Update hides it when that time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class SplinterAnimationController : MonoBehaviour
{
    private float m_duration;

    private int m_index;

    [SerializeField]
    private Image m_image;

    [SerializeField]
    private Sprite[] m_sprite;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_duration -= Time.deltaTime;

        if(m_duration <= 0)
        {
            gameObject.SetActive(false);
        }
	}

    public void Activate()
    {
        gameObject.SetActive(true);
        // Toggles between 0 and 1, so m_sprite needs at least two entries. The first call shows
        // index 1.
        if(m_index == 0)
        {
            m_index = 1;
        }
        else if (m_index == 1)
        {
            m_index = 0;
        }
        m_duration = .2f;
        m_image.sprite = m_sprite[m_index];
    }
}
