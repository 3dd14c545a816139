/*
 * Runs one analysis round on top of the shared GameController. It passes the symbol controller's
 * selection into the game and writes the reaction time, or OUT, when the game reports a tap.
 * DisplayWinner shows a rank text, adds points to the rank icon and plays a victory clip for the
 * top result. Start and stop go first to the game, then to the symbol controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalysisController : GameController {
	[SerializeField]
	private SymbolController m_symbolController;
	[SerializeField]
	private Text m_reactionTimeText;
	[SerializeField]
	private Text m_rankText;
	[SerializeField]
	private Image m_winnerLabel;

	[SerializeField]
	private AudioClip m_victory;

	[SerializeField]
	private RankIconController m_rank;

	private AnalysisGame m_analysisGame;

	//================================================
	protected override void Awake() {
		// base.Awake hooks the score display first. Reset runs last, so the texts and the winner
		// label start hidden before any round.
		base.Awake ();
		if (m_game) {
			m_analysisGame = m_game.GetComponent<AnalysisGame>();
			// The tap handler is hooked only when the game object carries an AnalysisGame. Tapped,
			// ChangeSelectedSymbol and GetReactionTime read m_analysisGame without a check.
			if(m_analysisGame) {
				m_analysisGame.OnTapped += Tapped;
			}
		}
		if (m_symbolController) {
			m_symbolController.OnChangeSymbol += ChangeSelectedSymbol;
		}

		Reset ();
	}
	
	protected override void OnDestroy() {
		base.OnDestroy ();
		if (m_analysisGame) {
			m_analysisGame.OnTapped -= Tapped;
		}
	}

	public override void Reset() {
		base.Reset();
		if (m_reactionTimeText) {
			m_reactionTimeText.text = string.Empty;
		}
		if (m_symbolController) {
			m_symbolController.Reset();
		}

		m_winnerLabel.gameObject.SetActive (false);

		m_rankText.text = string.Empty;
		m_rankText.gameObject.SetActive (false);
	}

	/// <summary>
	/// p_display becomes the rank label text and p_point is added to the rank icon's running score.
	/// p_highest decides whether the victory clip plays, at the GameManager.m_sfx volume, through
	/// an AudioSource on this same object.
	/// </summary>
	public void DisplayWinner(int p_point, string p_display, bool p_highest) {

		if (p_highest == true) {
			Debug.Log("Winner" + transform.name);
			GetComponent<AudioSource>().PlayOneShot(m_victory, GameManager.m_sfx);
		}
		m_rankText.gameObject.SetActive (true);
		m_rankText.text = p_display;
		m_rank.m_score += p_point;
		
	}
	
	public override void StartGame() {
		base.StartGame();
		if (m_symbolController) {
			m_symbolController.StartGame();
		}
	}
	
	public override void StopGame() {
		base.StopGame();
		if (m_symbolController) {
			m_symbolController.StopGame();
		}
	}

	private void ChangeSelectedSymbol(int p_selectedSymbol) {
		m_analysisGame.SelectedSymbol = p_selectedSymbol;
	}

	public float GetReactionTime() {
		// Seconds between the selected symbol's start and the tap, e.g. a tap at 3.42 after a
		// start at 2.90 gives 0.52. The symbols come round again, so the time is taken within
		// one slot, whose length is TimeStart(1).
		return (m_analysisGame.TapTime - m_symbolController.TimeStart(m_symbolController.SelectedSymbol)) % m_symbolController.TimeStart(1);
	}

	public void Tapped() {
		if (m_reactionTimeText) {
			// A score of zero or less counts as out, so a time is shown only for a positive score,
			// formatted to two decimals.
			m_reactionTimeText.text = m_analysisGame.Score > 0 ? GetReactionTime().ToString ("0.00 sec") : "OUT";
		}
	}
	//================================================
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
