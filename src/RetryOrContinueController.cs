/*
 * Each time the object is enabled, it reads GameManager's tournament flag and shows the continue
 * sprite in tournament mode or the retry sprite otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetryOrContinueController : MonoBehaviour
{

    [SerializeField]
    private Sprite m_retry;

    [SerializeField]
    private Sprite m_continue;

    [SerializeField]
    private Image m_image;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    void OnEnable()
    {
        bool tournamentMode = GameManager.m_tournamentMode;

        if (tournamentMode == false) 
        {
            m_image.sprite = m_retry;
        }
        else if (tournamentMode == true)
        {
            m_image.sprite = m_continue;
        }
    }
}
