/*
 * Drives the sensei's hand and coin. Reset closes the hand, hides the coin and clears score
 * tracking. OpenHand plays a sound, shows the open sprite and marks the hand as holding something,
 * and GetCoin empties it only while the open sprite is showing. EvaluateScore keeps the highest
 * score seen, and CompareScores counts how many entries in m_scores equal it, to flag a tie.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SenseiHandController : MonoBehaviour
{
    [SerializeField]
    private Sprite m_close;

    [SerializeField]
    private Sprite m_open;

    [SerializeField]
    public Image m_image;

    [SerializeField]
    public Image m_coin;

    [SerializeField]
    public bool empty;

    [SerializeField]
    private AudioClip m_veal;

    [SerializeField]
    public float m_highestScore;

    [SerializeField]
    public List<float> m_scores;

    [SerializeField]
    private int m_highestEquals;

    [SerializeField]
    public bool m_tie;

    void Start()
    {
        Reset();
    }
    
    void Update ()
    {

    }

    public void Reset()
    {
        empty = true;

        m_image.sprite = m_close;

        m_highestScore = 0;
        m_scores.Clear();
        m_highestEquals = 0;
        m_tie = false;
        m_coin.enabled = false;
    }

    public void OpenHand()
    {
        GetComponent<AudioSource>().PlayOneShot(m_veal, GameManager.m_sfx);
        m_image.sprite = m_open;
        empty = false;
    }

    public void GetCoin()
    {
        if(m_image.sprite == m_open)
        {
            empty = true;
            m_coin.enabled = false;
        }
    }

    public void EvaluateScore(float p_score)
    {
        // The >= test also lets equal scores through without changing the value. Because the
        // highest starts at 0 after Reset, negative scores never replace it.
        if (p_score >= m_highestScore)
        {
            m_highestScore = p_score;            
        }
    }

    public void CompareScores()
    {
        m_highestEquals = 0;
        for (int i = 0; i < m_scores.Count; ++i)
        {
            if(m_highestScore == m_scores[i])
            {
                m_highestEquals++;
            }
        }
        // The flag is only set here, never cleared, so a tie stays until Reset. For example,
        // scores 2.1, 3.0 and 3.0 with a highest of 3.0 give a count of 2 and a tie.
        if(m_highestEquals > 1)
        {
            m_tie = true;
        }
    }
}
