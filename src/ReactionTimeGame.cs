/*
 * A coin-grab reaction round whose score is the timer duration minus the delay between SignalTime
 * and the tap. Grab plays the catch and blocks further taps; Tap either scores or, when early or
 * too late, sets LOSE. HandBack reads the SenseiHandController to show the hand with or without a
 * coin. StartGame queues Tap for the timer's end, so a round with no grab is judged then.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReactionTimeGame : Game {

    /////////////// Declaration of variables
    [SerializeField]
    private Image m_hand;
    [SerializeField]
    private Image m_closedHand;
    [SerializeField]
    private int m_tapAttempt; 
    private float m_signalTime;
    private float m_tapTime;

    [SerializeField]
    private SenseiHandController m_senseiHand;

    //-============ Hands
    [SerializeField]
    private Sprite m_noCoin;
    [SerializeField]
    private Sprite m_withCoin;
    [SerializeField]
    private Sprite m_grab;
    [SerializeField]
    private Sprite m_grabbed;
    [SerializeField]
    private AudioClip m_catchSound;

    //============ Events
    public System.Action OnTapped;
    private float m_stopTimeDelay = 3f;
    
    //////////// Accessor
    public float SignalTime {
        get {return m_signalTime;}
        set {m_signalTime = value;}
    }

    public float TapTime {
        get {return m_tapTime;}
        private set {m_tapTime = value;}
    }

    public override void Reset() {
        base.Reset();
        // Normal, non-biased method
        m_tapAttempt = 0;
        TapTime = 0;
        SignalTime = 0;
        transform.GetComponent<Image>().sprite = m_grab;
        HandBack();
    }

    public override void StartGame() {
        base.StartGame();

        // At a natural end IsRunning is still true and TimeElapsed equals Duration, so an
        // ungrabbed round is marked LOSE; after StopTimer IsRunning is false and the queued Tap
        // does nothing.
        m_timer.AddListener(Tap);
        
        HandBack();
    }

    // ====================== TAP
    public void Tap() {
        // Only Grab raises m_tapAttempt, so after a grab later Tap calls are ignored.
        if(m_timer.IsRunning && m_tapAttempt <= 0) {
            // Normal, non-biased method
            if(SignalTime <= m_timer.TimeElapsed && m_timer.TimeElapsed < m_timer.Duration) {
                // Reached only between the signal and the end; a tap before SignalTime goes to the
                // LOSE branch.
                TapTime = m_timer.TimeElapsed;
                // Duration 10, signal at 4 and tap at 4.3 give a score of 9.7; a faster reaction
                // scores higher.
                Score = m_timer.Duration - (m_tapTime - m_signalTime);
                m_timer.DelayedStopTimer(m_stopTimeDelay);
                m_senseiHand.EvaluateScore(Score);
                m_senseiHand.m_scores.Add(Score);
                m_senseiHand.CompareScores();
            }
            else {
                GameState = State.LOSE;
            }
            if(OnTapped!=null) {
                OnTapped();
                Debug.Log("Taped");
            }
        }
    }

    //=========================== GRAB
    public void Grab() {
        if(m_timer.IsRunning) {
            if(m_tapAttempt <= 0) {
                if(OnTapped!=null)
                    OnTapped();
                CatchCoin();
            }
            // Counted on every call while running, so only the first grab plays the catch.
            m_tapAttempt ++;
        }
    }

    //===========================
    void CatchCoin() {
        GetComponent<AudioSource>().PlayOneShot(m_catchSound, GameManager.m_sfx);
        m_hand.enabled = false;
        m_closedHand.enabled = true;
        transform.GetComponent<Image>().sprite = m_grabbed;
        // Reopens the hand after 0.2 seconds; the method is called by name.
        Invoke("HandBack", 0.2f);
    }

    //===========================
    void HandBack() {
        m_hand.enabled = true;

        // When the sensei hand is not empty but tied, the sprite is left as it was.
        if(!m_senseiHand.empty && !m_senseiHand.m_tie) {
            m_hand.sprite = m_withCoin;
            m_senseiHand.GetCoin();
            Debug.Log("Tap time" + Score);
        }
        else if(m_senseiHand.empty) {
            m_hand.sprite = m_noCoin;
        }
        m_closedHand.enabled = false;
    }

    //=========================== AWAKE (pre-mature)
    void Awake() {
    }

    //=========================== UPDATE
    void Update() {
        if(Input.GetButtonDown(m_debugButton)) {
            Tap();
        }
    }
}
