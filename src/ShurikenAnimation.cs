/*
 * Animates one thrown shuriken. Enabling it plays a toss sound, resets its scale, collider and
 * pivot, saves its parent and starts Animate on a repeating invoke. Each Animate call shrinks it
 * and cycles its frames until it reaches a minimum size, then it shows the hit sprite and hides
 * itself after 20 more calls. Touching an object named Clone ends the flight early: it plays a hit
 * sound at a random pitch, shows the hit sprite, moves up one level in the hierarchy, and BeGone
 * later hides it and restores its saved parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShurikenAnimation : MonoBehaviour
{
    [SerializeField]
    private Sprite[] m_sprites;

    [SerializeField]
    private Sprite m_hitShuriken;

    [SerializeField]
    private Image m_shurikenImage;

    [SerializeField]
    private int m_i;

    [SerializeField]
    private RectTransform m_rect;

    [SerializeField]
    private AudioClip m_hit;

    [SerializeField]
    private AudioClip m_toss;

    [SerializeField]
    private Transform m_parent;

    [SerializeField]
    private int m_timer;

    public AudioClip shootSound;
    AudioSource source;
    private float volLowRange = .5f;
    private float volHighRange = 1.0f;
    private float pitchLowRange;
    private float pitchHighRange = 3.0f;

    void Start()
    {
        InvokeRepeating("Animate", .1f, .1f);
    }

    public void StoreShuriken()
    {
        // Records the current parent for BeGone to restore after a hit moves the shuriken up a
        // level. The second line assigns the same parent back.
        m_parent = transform.parent;
        transform.parent = m_parent;        
    }

    void Update ()
    {

    }

    void Animate()
    {
        Vector3 scale = m_rect.transform.localScale;
        // A scale of 0.15 is the floor. Each call at that size adds one to m_timer, so 20 calls,
        // about 0.6 s at the 0.03 s interval set in OnEnable, hide the shuriken.
        if (scale.x <= 0.15f)
        {
            m_timer ++;            
            m_rect.transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
            m_shurikenImage.sprite = m_hitShuriken;
        } 
        else
        {            
            // The shrink uses the current frame's deltaTime, not the invoke interval. At 60 fps
            // each call removes about 0.117, so the scale goes from 1 to the 0.15 floor in about 8
            // calls.
            m_rect.transform.localScale = new Vector3(scale.x - Time.deltaTime * 7, scale.y - Time.deltaTime * 7, scale.z - Time.deltaTime * 7);
            m_i++;
            if (m_i >= m_sprites.Length)
            {
                m_i = 0;
            }
            m_shurikenImage.sprite = m_sprites[m_i];            
        }

        if (m_timer >= 20)
        {
            gameObject.SetActive(false);
        }        
    }

    void OnDisable()
    {
        // Clearing the counter and invokes here makes a re-enabled shuriken start a fresh cycle.
        m_timer = 0;
        CancelInvoke();
    }

    void OnEnable()
    {       
        AudioSource audio = GetComponent<AudioSource>();
        audio.pitch = 1;
        audio.PlayOneShot(m_toss, GameManager.m_sfx);

        m_rect.transform.localScale = new Vector3(1, 1, 1);
        InvokeRepeating("Animate", 0.03f, 0.03f);
        // The collider is switched back on because a hit turns it off.
        gameObject.GetComponent<Collider2D>().enabled = true;
        this.transform.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);

        StoreShuriken();
    }   

    void OnTriggerEnter2D(Collider2D other)
    {
        // A hit counts only for objects named exactly Clone.
        if (other.transform.name == "Clone")
        {
            m_rect.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            m_shurikenImage.sprite = m_hitShuriken;
            this.transform.GetComponent<RectTransform>().pivot = new Vector2(0.15f, 0.6f);
            CancelInvoke();
            Invoke("BeGone", 0.5f);
            // Turning off both colliders stops this pair from triggering a second hit.
            other.GetComponent<Collider2D>().enabled = false;
            gameObject.GetComponent<Collider2D>().enabled = false;
            playSound();
            // Moves the shuriken up to its grandparent, and BeGone later puts back the parent
            // saved in StoreShuriken.
            transform.parent = transform.parent.transform.parent;
        }
    }    

    void BeGone()
    {
        gameObject.SetActive(false);        
        transform.parent = m_parent;
    }

    void playSound ()
    {
        AudioSource audio = GetComponent<AudioSource>();

        // pitchLowRange is never assigned, so it stays 0 and the pitch is drawn between 0 and 3.
        audio.pitch = Random.Range(pitchLowRange, pitchHighRange);
        audio.PlayOneShot(m_hit, GameManager.m_sfx);
    }
}
