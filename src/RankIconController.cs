/*
 * Shows a rank icon's score and lets icons that touch each other sort by score. When enabled, it
 * refreshes the label, saves its position, clears GameManager's tie-breaker flag and adds its
 * score to RankIconManager's shared list. While an object named RankIcon above it stays in
 * contact, a higher score here swaps the two positions, so higher scores move upward.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankIconController : MonoBehaviour
{
    [SerializeField]
    public int m_score;

    [SerializeField]
    private Text m_scoreText;

    [SerializeField]
    public Sprite m_avatar;

    private Vector3 m_currentPosition;

    // Use this for initialization
    void Start ()
    {
        InitPosition();
    }

    private void InitPosition()
    {
        // The saved position is where the other icon is sent during a swap.
        m_currentPosition = this.transform.position;
    }

    // Update is called once per frame
    void Update ()
    {
	    
	}

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.transform.name == "RankIcon" )
        {                                      
            if(other.transform.position.y > this.transform.position.y)
            {
                // The position is saved again just before a swap, because this icon may have moved
                // since the last save.
                InitPosition();              

                int score = other.transform.GetComponent<RankIconController>().m_score;
                if (m_score > score)
                {            
                    transform.position = other.transform.position;
                    other.transform.position = m_currentPosition;
                }

                if(m_score == score && GameManager.m_gameID == 3)
                {
                }                
            }            
        }       
    }        

    void OnEnable()
    {
        UpdateText();        
        InitPosition();        
        GameManager.m_tieBreaker = false;

        RankIconManager.m_scores.Add(m_score);
    }

    private void UpdateText()
    {
        // Joining the int to an empty string turns it into text.
        m_scoreText.text = string.Empty + m_score;
    }
}
