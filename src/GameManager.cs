/*
 * Holds the session settings that other classes read through static fields: player count, game ID,
 * music and sfx volume, and the tournament and tie-breaker flags. UI actions change them, and the
 * volumes are saved to PlayerPrefs. InitializeGame turns on the game screen child that matches the
 * player count. NextTournamentGame then runs through game IDs 0 to 3 and ends with a random
 * tie-breaker game or the final ranking.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	public static int m_playerCount = 2;
	public static int m_gameID;

	public static float m_music = 0.5f;
	public static float m_sfx = 0.5f;
	[SerializeField]
	Sprite[] m_numbers;

	public static bool m_tournamentMode;
	[SerializeField]
	Image m_finalRanking;
	public static bool m_tieBreaker;

	// Use this for initialization
	void Start ()
	{
		SetAudioValue();
	}

	public static void SetAudioValue()
	{
		// A missing "Started" key reads as 0, so the first launch writes default volumes of 0.5
		// before they are loaded.
		if(PlayerPrefs.GetInt("Started")==0)
		{
			PlayerPrefs.SetFloat("Music", 0.5f);
			PlayerPrefs.SetFloat("SFX", 0.5f);
			PlayerPrefs.SetInt("Started", 1);
			Debug.Log("Defaults");
		}
		m_music = PlayerPrefs.GetFloat("Music");
		m_sfx = PlayerPrefs.GetFloat("SFX");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public static void GetInfo ()
	{
		Debug.Log ("GameID " + m_gameID + "\n");
		Debug.Log ("PlayerCount " + m_playerCount + "\n");
	}

	public void SetGameID (int p_id)
	{
		m_gameID = p_id;
		GetInfo ();
	}

	public void SetPlayerCount (int p_count)
	{
		m_playerCount = p_count;
		GetInfo ();
	}

	public void SetMusicVolume(float p_musicVolume)
	{
		m_music = p_musicVolume;
		PlayerPrefs.SetFloat("Music",p_musicVolume);
	}

	public void SetSFXVolume(float p_sfx)
	{
		m_sfx = p_sfx;
		PlayerPrefs.SetFloat("SFX",p_sfx);
	}

	public void InitializeGame ()
	{
		switch (m_playerCount)
		{
			case 2:
				// Children 0, 1 and 2 are the screens for 2, 3 and 4 players. Any other count
				// activates nothing.
				GameScreen gameScreenForTwo = transform.GetChild(0).GetComponent<GameScreen>();
				transform.GetChild(0).gameObject.SetActive(true);

				gameScreenForTwo.InitGame(m_gameID);
				break;
			case 3:
				GameScreen gameScreenForThree = transform.GetChild(1).GetComponent<GameScreen>();
				transform.GetChild(1).gameObject.SetActive(true);

				gameScreenForThree.InitGame(m_gameID);
				break;
			case 4:
				GameScreen gameScreenForFour = transform.GetChild(2).GetComponent<GameScreen>();
				transform.GetChild(2).gameObject.SetActive(true);

				gameScreenForFour.InitGame(m_gameID);
				break;
		}
	}

	public void NextTournamentGame()
	{
		m_gameID++;
		if(m_gameID <= 3)
		{
			InitializeGame();
		}
		else if(m_tieBreaker == true)
		{
			// The integer overload excludes the max, so the tie-breaker picks one of games 0 to 3.
			// The ID is then parked at 4 so the next call skips straight to the ranking check.
			m_gameID = Random.Range(0,4);
			InitializeGame();
			m_gameID = 4;
		}

		if(m_gameID>3 && m_tieBreaker == false)
		{
			m_finalRanking.gameObject.SetActive(true);
		}
	}

	public void IncreasePlayer ()
	{
		if (m_playerCount < 4)
		{
			m_playerCount++;
		}
		GetInfo ();
	}

	public void DecreasePlayer ()
	{
		if (m_playerCount > 2)
		{
			m_playerCount--;
		}
		GetInfo ();
	}

	public void UpdateMesh (Image p_image)
	{
		// Indexed by the player count (2 to 4), so m_numbers needs at least five entries.
		p_image.sprite = m_numbers [m_playerCount];

	}

	public void EnableTournament()
	{
		m_tournamentMode = true;
	}
	public void DisableTournament()
	{
		m_tournamentMode = false;
	}

	public void Pause()
	{
		Time.timeScale = 0;
	}
	public void Resume()
	{
		Time.timeScale = 1;
	}
}
