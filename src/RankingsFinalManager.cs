using UnityEngine;

public class RankingsFinalManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_icons;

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
        for (int i = 0; i < m_icons.Length; ++i)
        {
            // Only the first m_playerCount icons are shown; the rest are hidden, so the array
            // order has to match player order.
            m_icons[i].gameObject.SetActive(i < GameManager.m_playerCount);
        }
        Debug.Log("" + GameManager.m_playerCount);
    }

    void OnDisable()
    {

    }
}
