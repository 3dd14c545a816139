/*
 * Runs one player's reaction-time round on top of GameController. Awake subscribes to the
 * ReactionTimeGame tap event and to SignalController's change and fire events. StartGame has the
 * signal controller pick a signal time, and that time is pushed into the game through
 * ChangeSignalTime. When the signal fires, the signal image appears and fades each frame, and the
 * sensei hand opens with its coin. A tap then shows the reaction time or OUT, and DisplayWinner
 * adds the round's points to the linked rank icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReactionTimeController : GameController
{
    private ReactionTimeGame m_reactionTimeGame;

    [SerializeField]
    private CanvasGroup m_signal;

    [SerializeField]
    private SenseiHandController m_senseiHand;

    [SerializeField]
    private SignalController m_signalController;

    [SerializeField]
    private Text m_reactionTimeText;

    [SerializeField]
    private Text m_rankText;

    [SerializeField]
    private Image m_hand;

    [SerializeField]
    private Sprite m_openHand;

    [SerializeField]
    private Image m_winnerLabel;

    [SerializeField]
    private AudioClip m_victory;

    [SerializeField]
    private RankIconController m_rank;

    [SerializeField]
    private float m_fadeRate = 5;

    protected override void Awake()
    {
        base.Awake();
        // OnChangeSignal is hooked only when the game component exists, because ChangeSignalTime
        // writes into it. OnFireSignal is hooked either way.
        if (m_game)
        {
            m_reactionTimeGame = m_game.GetComponent<ReactionTimeGame>();
            if (m_reactionTimeGame)
            {
                m_reactionTimeGame.OnTapped += Tapped;
            }
            if (m_signalController)
            {
                m_signalController.OnChangeSignal += ChangeSignalTime;
            }
        }
        if (m_signalController)
        {
            m_signalController.OnFireSignal += FireSignal;
        }
        // Reset runs here so the signal, texts and hand start hidden before the first round.
        Reset();
    }

    protected override void OnDestroy()
    {
        // Removes each handler added in Awake. Removing a handler that was never added, such as
        // ChangeSignalTime without a game, has no effect.
        base.OnDestroy();
        if (m_reactionTimeGame)
        {
            m_reactionTimeGame.OnTapped -= Tapped;
        }

        if (m_signalController)
        {
            m_signalController.OnFireSignal -= FireSignal;
            m_signalController.OnChangeSignal -= ChangeSignalTime;
        }
    }    

    public override void Reset()
    {
        base.Reset();

        if (m_signal)
        {
            m_signal.alpha = 0;
        }

        if (m_reactionTimeText)
        {
            m_reactionTimeText.text = string.Empty;
        }

        if (m_signalController)
        {
            m_signalController.Reset();
        }

        // Unlike the guarded fields above, the hand, rank text and winner label are used without
        // null checks, so they must be assigned.
        m_senseiHand.Reset();

        m_hand.sprite = m_openHand;

        m_winnerLabel.gameObject.SetActive(false);

        m_rankText.text = string.Empty;
        m_rankText.gameObject.SetActive(false);
    }

    /// <summary>
    /// p_point is added to the rank icon's score, so calling this once per round builds up a total.
    /// The victory sound plays only when p_highest is true.
    /// </summary>
    public void DisplayWinner(int p_point, string p_display, bool p_highest)
    {
        if (p_highest)
        {            
            Debug.Log("Winner" + transform.name);
            GetComponent<AudioSource>().PlayOneShot(m_victory, GameManager.m_sfx);
        }

        m_rankText.gameObject.SetActive(true);
        m_rankText.text = p_display;
        m_rank.m_score += p_point;
    }

    public override void StartGame()
    {
        base.StartGame();

        if (m_signalController)
        {
            m_signalController.StartGame();
        }
    }

    public override void StopGame()
    {
        base.StopGame();

        if (m_signalController)
        {
            m_signalController.StopGame();
        }
    }

    private void ChangeSignalTime(float p_signalTime)
    {
        m_reactionTimeGame.SignalTime = p_signalTime;
    }
      
    public void Tapped()
    {
        if (m_reactionTimeText)
        {
            // When the game score is positive, shows elapsed time minus the signal time in the
            // custom format, so 0.254 becomes 0.25 sec. Otherwise it shows OUT.
            m_reactionTimeText.text = m_reactionTimeGame.Score > 0 ? m_signalController.GetReactionTime().ToString("0.00 sec") : "OUT";
        }
    }

    public void FireSignal()
    {
        // The hand and coin only change when a signal image is assigned.
        if (m_signal)
        {
            m_signal.alpha = 1;
            m_senseiHand.OpenHand();
            m_senseiHand.m_coin.enabled = true;
        }
    }

    void Update()
    {
        if (m_signal)
        {
            if (m_signal.alpha > 0)
            {
                // Each frame moves alpha a fraction deltaTime*fadeRate toward 0. At 60 fps with a
                // rate of 5 that is about 8% per frame, so alpha drops from 1 to 0.1 in roughly
                // 0.44 s and then snaps to 0, which Lerp alone would only approach.
                m_signal.alpha = m_signal.alpha <= 0.1f ? 0 : Mathf.Lerp(m_signal.alpha, 0, Time.deltaTime * m_fadeRate);
            }
        }
    }
}
