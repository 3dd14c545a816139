/*
 * Shows a rank icon and rank text for each player while enabled. Half a second after being
 * enabled, it counts repeated values in the shared static score list. From game ID 3 onward, that
 * count sets GameManager.m_tieBreaker, which decides whether NextTournamentGame plays a
 * tie-breaker.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankIconManager : MonoBehaviour
{
	[SerializeField]
	GameObject[] m_icons;
	[SerializeField]
	GameObject[] m_rankText;
	public static List<int> m_scores = new List<int>();
	[SerializeField]
	List<int> m_score = new List<int>();
	[SerializeField]
	int repeats;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ResetScore()
	{
		for(int i = 0; i<GameManager.m_playerCount;i++)
		{
			m_icons[i].transform.GetComponent<RankIconController>().m_score = 0;
		}
	}

	void OnEnable()
	{
		for(int i = 0;i< GameManager.m_playerCount; i++)
		{
			m_icons[i].gameObject.SetActive(true);
			m_rankText[i].gameObject.SetActive(true);
		}
		Debug.Log(string.Empty + GameManager.m_playerCount);
		// This assigns the list reference, so clearing m_scores in OnDisable also empties m_score.
		m_score = m_scores;
		Invoke("CheckTiedScore",0.5f);	


	}

	void OnDisable()
	{
		for(int i = 0;i< GameManager.m_playerCount; i++)
		{
			m_icons[i].gameObject.SetActive(false);
			m_rankText[i].gameObject.SetActive(false);
		}
		m_scores.Clear();
		repeats = 0;
	}

	void CheckTiedScore()
	{
		repeats = 0;
		for(int i = 0; i<m_score.Count;i++)
		{
			for(int j = 0; j < m_score.Count;j++)
			{
				// Counts ordered pairs, so two equal scores give 2 and three equal scores give 6.
				// Only zero versus non-zero matters.
				if(m_score[i] == m_score[j] && i!=j)
				{
					repeats++;

				}
			}
		}

		if(GameManager.m_gameID>2)
		{
			if(repeats!=0)
			{
				GameManager.m_tieBreaker = true;
			}else
			{
				GameManager.m_tieBreaker=false;
			}
		}
	}
}
