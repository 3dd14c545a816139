/*
 * A one-tap round in which the player strikes the gong while SymbolController shows symbols,
 * winning only if the shown symbol equals SelectedSymbol. A correct tap scores the time left and
 * stops the timer three seconds later; a wrong one sets LOSE. StartGame queues Tap and the symbol
 * controller's StopGame to run when the timer ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnalysisGame : Game {
    
    [SerializeField]
    private SymbolController m_symbolController;
    [SerializeField]
    private int m_tapAttempt;
    [SerializeField]
    private float m_tapTime;
    [SerializeField]
    private int m_selectedSymbol;

    [SerializeField]
    private GongStickController m_stick;
    [SerializeField]
    private AudioClip m_deflected;
    [SerializeField]
    private AudioClip m_hit;
    // --------------- swap sprites
    [SerializeField]
    private Image m_gong;
    [SerializeField]
    private Sprite gongDefault;
    [SerializeField]
    private Sprite gongHit;

    //===========================
    public System.Action OnTapped;
    private float m_stopTimeDelay = 3f;

    ////////////// Accessor
    public float TapTime {
        get { return m_tapTime; }
        private set { m_tapTime = value; }
    }

    public int SelectedSymbol {
        get {return m_selectedSymbol;}
        set {m_selectedSymbol = value;}
    }

    public override void Reset() {
        base.Reset();

        m_tapAttempt = 0;
        TapTime = 0f;
        SelectedSymbol = 0;

        m_stick.Reset();
    }

    public override void StartGame() {
        base.StartGame();

        // At a normal timer end TimeElapsed equals Duration, so this queued Tap does nothing; it
        // counts only when the timer is stopped early with no tap made.
        m_timer.AddListener(Tap);
        m_timer.AddListener(m_symbolController.StopGame);
    }

    // ============================= TAP
    public void Tap() {
        // m_tapAttempt allows one tap per round, and Reset sets it back to 0.
        if(m_timer.TimeElapsed != m_timer.Duration && m_tapAttempt <= 0) {
            m_tapAttempt++;
            TapTime = m_timer.TimeElapsed;
            if(m_symbolController.ShownSymbol == SelectedSymbol) {
                // Score is the time left: Duration 10 with a tap at 2.5 gives 7.5.
                Score = m_timer.Duration - m_timer.TimeElapsed;
                m_timer.DelayedStopTimer(m_stopTimeDelay);
                GetComponent<AudioSource>().PlayOneShot(m_hit, GameManager.m_sfx);
                m_gong.sprite = gongHit;
            }
            else {
                GetComponent<AudioSource>().PlayOneShot(m_deflected, GameManager.m_sfx);
                m_gong.sprite = gongHit;
                GameState = State.LOSE;
            }
            if(OnTapped!=null)
                OnTapped();
            m_stick.HitGong();
            // Restores the default gong sprite after half a second; the method is called by name.
            Invoke("ResetGongImage", 0.5f);
        }
    }

    //=========================== UPDATE
    void Update() {
        if(Input.GetButtonDown(m_debugButton)) {
            Tap();
        }
    }

    //=========================== RESET GONG IMAGE
    void ResetGongImage() {
        // swap sprites (gong stick and such)
        m_gong.sprite = gongDefault;
    }
}
