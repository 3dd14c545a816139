using UnityEngine;

public class SFXController : MonoBehaviour
{
    [SerializeField]
    private AudioClip m_button;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// The clip is played at the shared effects volume, so changing GameManager.m_sfx changes how
    /// loud the button is.
    /// </summary>
    public void Button()
    {
        GetComponent<AudioSource>().PlayOneShot(m_button, GameManager.m_sfx);
    }
}
