/*
 * Drives one player's tap-speed panel on top of the shared GameController. It shows the finished
 * game's average tap rate and the rank text. The rank points it receives from the arbiter are
 * added to the player's rank icon score.
 */
using UnityEngine;
using UnityEngine.UI;


public class TapFasterController : GameController
{
	private TapFasterGame m_tapFasterGame;
	[SerializeField]
	Text m_rateText;
	[SerializeField]
	Text m_rankText;
	[SerializeField]
	UnityEngine.UI.Image m_winnerLabel;
	[SerializeField]
	AudioClip m_falling;
	[SerializeField]
	AudioClip m_victory;
	[SerializeField]
	RankIconController m_rank;

	protected override void Awake ()
	{
		base.Awake ();

		if (m_game)
		{
			m_tapFasterGame = m_game.GetComponent<TapFasterGame> ();
			if (m_tapFasterGame)
			{
				// Unsubscribed in OnDestroy so the game no longer calls this controller after it
				// is destroyed.
				m_tapFasterGame.OnTapRateChanged += ChangeRate;
			}
		}
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();

		if (m_tapFasterGame)
		{
			m_tapFasterGame.OnTapRateChanged -= ChangeRate;
		}
	}

	public void ChangeRate (float p_rate)
	{
	}

	public void OnGameFinish()
	{
		// Shown with two decimals, for example an average of 4.567 displays as "4.57".
		m_rateText.text = m_tapFasterGame.m_averageTap.ToString ("0.00");
		m_rateText.gameObject.SetActive (true);
	}

	public override void Reset ()
	{
		base.Reset ();

		ChangeRate (0);
		m_rateText.gameObject.SetActive (false);
		// Font size is set back to 45 on each reset.
		m_rateText.fontSize = 45;

		m_winnerLabel.gameObject.SetActive (false);

		m_rankText.text  = string.Empty;
		m_rankText.gameObject.SetActive (false);
	}

	/// <summary>
	/// Only the top rank plays the falling and victory clips. Points build up on the rank icon
	/// across rounds until RankIconManager.ResetScore sets them back to 0.
	/// </summary>
	public void DisplayWinner (int p_point, string p_display, bool p_highest)
	{
		if (p_highest)
		{
			Debug.Log ("Winner" + transform.name);
			GetComponent<AudioSource>().PlayOneShot(m_falling,GameManager.m_sfx);
			GetComponent<AudioSource>().PlayOneShot(m_victory,GameManager.m_sfx);
		}
		m_rankText.gameObject.SetActive (true);
		m_rankText.text = p_display;
		m_rank.m_score +=  p_point;
		Debug.Log ("added " + p_point + " to " + transform.name + " with " + m_rank.m_score);
	}

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{

	}
}
