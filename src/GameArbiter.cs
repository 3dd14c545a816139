/*
 * Runs one round of a minigame for several players and ranks them. Enabling the object starts the
 * pre-game countdown, whose listeners call StartGame to reset and start every GameController. Each
 * game's state changes feed TryStopGame, which stops all games once every one has lost.
 * EvaluateGame collects the distinct scores, tallies positions, and records winners and high
 * scores in GetWinner. If any score is non-zero, it hands out rank points through NoTieBreaker; if
 * all are zero, it shows the no-contest panel. m_scores is shared state: it is filled by AddScore
 * and emptied by NoTieBreaker, ClearScores and Reset.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameArbiter : MonoBehaviour
{
	[SerializeField]
	GameObject m_gameWindow;
	[SerializeField]
	GameObject m_startButton;
	[SerializeField]
	GameObject m_noContest;
	[SerializeField]
	private List<GameController> m_games = new List<GameController> ();
	[SerializeField]
	private Timer m_timer;
	[SerializeField]
	private Timer m_preGameTimer;
#region AudioClips
	[SerializeField]
	AudioClip m_start;
#endregion
	[SerializeField]
	public bool m_oneWinner;
	[SerializeField]
	GameScreen m_gameScreen;

	private int winners;
	private float scoreTotal;

	[SerializeField]
	private List<float> m_scores = new List<float> ();
	[SerializeField]
	private string[] m_ranks = new string[]{ "1st", "2nd","3rd","4th" };

	[SerializeField]
	public string[] Ranks
	{
		get
		{
			// With three or four games, ordinal ranks are used. With two games, the first place
			// gets "Win" and every later place "Lose".
			if(m_games.Count >2)
			{

			return m_ranks;
			}else
			{
				return new string[]{ "Win", "Lose","Lose","Lose" };
			}
		}
	}

	void Awake ()
	{
		for (int i = 0; i < m_games.Count; i++)
		{
			// Subscribes once, for the object's lifetime, so every game's state change is checked
			// by TryStopGame.
			m_games [i].Game.OnChangeState += TryStopGame;
		}
	}



	void OnEnable ()
	{
		DelayedStartGame();
	}

	public bool WindowActive
	{
		get
		{
			return m_gameWindow.activeSelf;
		}

		set
		{
			m_gameWindow.SetActive (value);
		}
	}

	public void Reset ()
	{
		m_gameWindow.SetActive (false);
		m_startButton.SetActive(true);
		m_oneWinner = false;

		for (int i = 0; i < m_games.Count; i++)
		{
			m_games [i].Reset ();
		}

		m_scores.Clear ();

		if (m_timer)
		{
			m_timer.Reset ();
		}

		if (m_preGameTimer)
		{
			m_preGameTimer.Reset ();
			// Besides resetting, halts and hides the countdown so it is not left running on the
			// reset screen.
			m_preGameTimer.StopTimer ();
			m_preGameTimer.gameObject.SetActive (false);
		}
	}

	public void StartGame ()
	{
		m_gameWindow.SetActive (true);

		for (int i = 0; i < m_games.Count; i++)
		{
			m_games [i].Reset ();
			m_games [i].StartGame ();
			// Plays the start clip once per game, so four players hear four overlapping one-shots
			// at sfx volume.
			GetComponent<AudioSource>().PlayOneShot(m_start,GameManager.m_sfx);
		}
	}

	public void DelayedStartGame ()
	{
		// Without a pre-game timer the start button is hidden and nothing else starts the round
		// here.
		m_startButton.SetActive(false);
		if (m_preGameTimer)
		{
			m_preGameTimer.StartTimer ();
			m_preGameTimer.gameObject.SetActive (true);
			// StartGame and the hide callback are added again on each call, alongside any
			// registered before.
			m_preGameTimer.AddListener (StartGame);
			m_preGameTimer.AddListener (() => {
				m_preGameTimer.gameObject.SetActive(false);});
		}
	}

	public void StopGame ()
	{
		for (int i = 0; i < m_games.Count; i++)
		{
			m_games [i].StopGame ();
		}
	}

	public void EvaluateGame ()
	{
		// A non-empty score list marks the round as already evaluated, so a second call does
		// nothing.
		if (m_scores.Count > 0)
		{
			return;
		}
		m_gameScreen.ShowIcons ();
		for (int i = 0; i < m_games.Count; i++)
		{
			AddScore (m_games [i].Game.Score);
		}

		// Ascending sort: index j is a score's position counted from the lowest, so with scores 3,
		// 8, 5 the game with 8 gets tally 2.
		m_scores.Sort ();
		winners = 0;

		for (int i = 0; i < m_games.Count; i++)
		{
			for (int j = 0; j < m_scores.Count; j++)
			{
				Debug.Log("EvaluateGame: " + m_games [i].Game.Score + " ? " + m_scores [j]);
				if (m_games [i].Game.Score == m_scores [j])
				{
					m_games [i].AddTally (j);
					// Called once per game, because m_scores holds each score value only once.
					GetWinner(i,j);
				}
			}
		}
		Debug.Log("number of winners is " + winners);

		scoreTotal = 0;
		// Sums the distinct scores. Negative scores are not screened out, so a total of zero can
		// also mean scores that cancel out.
		CheckIfNoContest();


		if(scoreTotal>0)
		{
			// NoTieBreaker empties the list; it is filled again so a repeat call sees this round as
			// evaluated.
			List<float> scores = new List<float> (m_scores);
			NoTieBreaker ();
			m_scores.AddRange (scores);
		}
	}

	/// <summary>
	/// Shows the no-contest panel when the distinct scores add up to exactly zero, and marks the
	/// round as decided.
	/// </summary>
	void CheckIfNoContest()
	{
		for(int i = 0; i < m_scores.Count;i++)
		{
			scoreTotal += m_scores [i];
		}
		if(scoreTotal ==0)
		{
			m_noContest.gameObject.SetActive(true);
			m_oneWinner = true;
		}
		Debug.Log ("Score Total " + scoreTotal);
	}
	/// <summary>
	/// Finds the top score, blocks every game below it and shows the tie display on games that
	/// share it, with tally -1.
	/// </summary>
	private void TieBreaker ()
	{
		float highest = 0;
		for (int i = 0; i < m_scores.Count; i++)
		{

			if (m_scores [i] >= highest)
			{
				highest = m_scores [i];
			}
		}

		for (int i = 0; i < m_games.Count; i++)
		{
			if (m_games [i].Game.Score != highest)
			{
				m_games [i].transform.GetComponent<BlockController> ().ActivateBlock ();
			} else
			{
				m_games [i].AddTally (-1);
				m_games [i].transform.GetComponent<TieDisplayController> ().Display ();
			}
		}

		Debug.Log ("The Highest Score is " + highest);
		m_oneWinner = false;
	}




	/// <summary>
	/// Shares 12 points down the ranks, taking the highest remaining distinct score each pass.
	/// Example with scores 10, 7, 3: 10 gets 6, 7 gets 4 and 3 gets 2. With scores 10, 10, 5 the
	/// two tied games get 6-1=5 each, leaving total 2, and 5 then gets those 2. Each pass also
	/// advances the rank label.
	/// </summary>
	private void NoTieBreaker ()
	{
		int points = 6;

		int curRanks = 0;
		int tieCount = 0;
		int total = 12;
		bool highestScore = true;
		bool tied = false;

		do
		{
			float highest = 0;
			tieCount= 0;
			for (int i = 0; i < m_scores.Count; i++)
			{
				if (m_scores [i] >= highest)
				{
					highest = m_scores [i];
				}
			}

			for (int i = 0; i < m_games.Count; i++)
			{
				if (m_games [i].Game.Score == highest)
				{
					tieCount++;
				}
			}



			for (int i = 0; i < m_games.Count; i++)
			{
				m_games [i].transform.GetComponent<BlockController> ().DeactivateBlock ();
				if (m_games [i].Game.Score == highest)
				{

					// The canvas object's name picks which controller type receives the points. A
					// name matching none of the four gives no points, but the totals still change.
					if(transform.name == "TapFasterCanvas")
					{
					m_games [i].transform.GetComponent<TapFasterController> ().DisplayWinner (
						points - (tieCount - 1),
						Ranks [curRanks], highestScore);
					}

					if(transform.name == "ReactionTimeCanvas")
					{
					m_games [i].transform.GetComponent<ReactionTimeController> ().DisplayWinner (
						points - (tieCount - 1),
						Ranks [curRanks], highestScore);
					}

					if(transform.name == "AnalysisCanvas")
					{
					m_games [i].transform.GetComponent<AnalysisController> ().DisplayWinner (
						points - (tieCount - 1),
						Ranks [curRanks], highestScore);
					}
					if(transform.name == "AccuracyCanvas")
					{
					m_games [i].transform.GetComponent<AccuracyGame> ().DisplayWinner (
						points - (tieCount - 1),
						Ranks [curRanks], highestScore);
					}



					if (tieCount > 1)
					{
						m_games [i].transform.GetComponent<TieDisplayController> ().Display ();
						tied = true;
					}

					float preTotal = points-(tieCount - 1);
					total -= (points - (tieCount - 1));
					Debug.Log ("points-(tieCount-1) " + m_games [i].transform.name + " " + preTotal + " " + total);
				}
			}
			m_scores.Remove (highest);

			if (tied==false)
			{
				// Until a tie occurs, each lower rank gets 2 fewer points. After a tie, tied stays
				// true, so every later rank is offered whatever remains of the 12.
				points -= 2;
			}

			if (tied==true)
			{
				points = total;
			}

			curRanks++;
			highestScore = false;

		} while (m_scores.Count > 0);

		m_oneWinner = true;
	}

	/// <summary>
	/// The highest is taken over the distinct scores, so games that tie at the top all count as
	/// winners. A highest of 0 produces no winner.
	/// </summary>
	private void GetWinner (int i, int j)
	{
		float highest = 0;
		for (int x = 0; x < m_scores.Count; x++)
		{
			if (m_scores [x] >= highest)
			{
				highest = m_scores [x];
			}
		}

		string key;

		switch(transform.name)
		{
		case  ("TapFasterCanvas"):
			if(highest!=0)
			{
			if(m_games[i].Game.Score==highest)
			{
				key = "forestfrenzyHI";
				if(highest > PlayerPrefs.GetInt(key))
				{
					// The high score is stored as an int, so a fractional score is truncated
					// before it is saved.
					PlayerPrefs.SetInt(key,(int)highest);
				}
				
				m_games[i].transform.GetComponent<TreeController>().m_fall = true;
				winners++;
			}
			}
			// Runs for every game on this canvas, winner or not, so each one shows its average tap
			// rate.
			m_games[i].transform.GetComponent<TapFasterController>().OnGameFinish();
			break;

		case("ReactionTimeCanvas"):
			if(highest!=0)
			{
				if(m_games[i].Game.Score==highest)
				{
					winners++;
				}
			}
			break;

		case("AnalysisCanvas"):
			if(highest!=0)
			{
				if(m_games[i].Game.Score==highest)
				{
					winners++;
				}
			}
			break;

		case("AccuracyCanvas"):
			// Unlike the tap canvas, the shuriken record is checked before the zero test. A zero
			// top score cannot beat a stored value of 0 or more, though.
			key = "shurikenHI";
			if(highest > PlayerPrefs.GetInt(key))
			{
				PlayerPrefs.SetInt(key,(int)highest);
			}
			
			if(highest!=0)
			{
				if(m_games[i].Game.Score==highest)
				{
					winners++;
				}
			}
			break;





		}
	}

	public void ClearScores ()
	{
		m_scores.Clear ();
	}

	/// <summary>
	/// Keeps m_scores free of duplicates. For example, scores 8, 8, 3 give [8, 3], so tied games
	/// share one entry.
	/// </summary>
	public void AddScore (float p_score)
	{
		if (!m_scores.Contains (p_score))
		{

			for (int i = 0; i < m_scores.Count; i++)
			{
				if (p_score == m_scores [i])
				{
					return;
				}
			}

			m_scores.Add (p_score);
		}
	}

	/// <summary>
	/// The listener is dropped when no game timer is assigned.
	/// </summary>
	public void AddGameEndListener (System.Action p_action)
	{
		if (m_timer)
		{
			m_timer.AddListener (p_action);
		}
	}

	/// <summary>
	/// Reacts only to a LOSE report and stops everything only once every game is in LOSE.
	/// </summary>
	public void TryStopGame (Game.State p_state)
	{
		if (p_state == Game.State.LOSE)
		{
			for (int i = 0; i < m_games.Count; i++)
			{
				if (m_games [i].Game.GameState != Game.State.LOSE)
				{
					return;
				}
			}

			StopGame ();
		}
	}
}
