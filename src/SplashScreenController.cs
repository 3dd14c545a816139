/*
 * Hides the splash object m_duration seconds after start, then turns on the background music
 * object if one is assigned.
 */
using UnityEngine;

public class SplashScreenController : MonoBehaviour
{
    [SerializeField]
    private GameObject m_bgm;

    [SerializeField]
    private float m_duration;

	// Use this for initialization
	void Start ()
    {
        Invoke("RemoveSplash", m_duration);
    }

    void RemoveSplash()
    {
        transform.gameObject.SetActive(false);

        if (m_bgm)
        {
            m_bgm.transform.gameObject.SetActive(true);
        }
    }
}
