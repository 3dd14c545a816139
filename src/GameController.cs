/*
 * Base for per-player game panels. It wraps a Game, mirrors the game's score changes into a text
 * as "N points", and passes reset, start and stop on to that game. Awake subscribes the score
 * handler and OnDestroy unsubscribes it, so subclasses that override them call the base versions.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	[SerializeField]
	protected Game m_game;

	[SerializeField]
	protected Text m_scoreText;

	[SerializeField]
	protected PlayerController m_player;

	public Game Game {
		get{ return m_game; }
	}

	public PlayerController Player {
		get {
			return m_player;
		}
		protected set {
			m_player = value;
		}
	}
	
	protected virtual void Awake() {
		if (m_game != null) {
			m_game.OnChangeScore += ChangeScore;
		}
	}
	
	protected virtual void OnDestroy() {
		if (m_game != null) {
			m_game.OnChangeScore -= ChangeScore;
		}
	}

	public virtual void Reset() {
		// The text reads "0 points" before the game itself is reset.
		ChangeScore (0);
		m_game.Reset ();
	}
	
	public virtual void StartGame() {
		m_game.StartGame ();
	}
	
	public virtual void StopGame() {
		m_game.StopGame ();
	}

	public void ChangeScore(float p_score) {
		if (m_scoreText != null) {
			m_scoreText.text = p_score + " points";
		}
	}

	public void AddTally(int p_score) {
		if (m_player) {
			m_player.AddTally(p_score);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
