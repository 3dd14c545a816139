using UnityEngine;

/// <summary>
/// Tree-punch game: the score counts taps, and TapRate follows taps per second and decays between
/// taps.
/// </summary>
public class TapFasterGame : Game {
    
    ////////////// Declaration of variables
    [SerializeField]
    private float m_tapTime;
    [SerializeField]
    private float m_tapRate;

    //---------- Extension of script
    [SerializeField]
    private TreeController m_tree;

    // -------------- Sounds
    [SerializeField]
    private AudioClip m_punch;
    [SerializeField]
    private AudioClip m_cracking;

    // -------------- Collected Rate and Average Rate
    [SerializeField]
    private float m_collectedTap;
    [SerializeField]
    public float m_averageTap;

    //---------- Secret events
    public System.Action<float> OnTapRateChanged;

    //---------- Initiate function (AWAKE, START)
    void Start() {
        m_tree = transform.GetComponent<TreeController>();
    }

    //---------- Accessor
    public float TapTime {
        get {return m_tapTime;}
        private set {m_tapTime = value;}
    }

    public float TapRate {
        get {return m_tapRate;}
        private set {m_tapRate = value;
            if(OnTapRateChanged != null)
                OnTapRateChanged(value);
        }
    }

    //---------- Instance Function
    public override void Reset() {
        base.Reset();
        TapTime = 0;
        TapRate = 0;

        m_averageTap = 0;
        if(m_tree) {
            m_tree.Reset();
        }
    }

    //========================= UPDATE
    void Update() {
        if(m_timer.IsRunning && !m_timer.TimerDone) {
            // Eases toward zero at a rate of about three times the frame time. Below 0.1 it snaps
            // to 0 so it never crawls along near zero.
            TapRate = TapRate > 0.1f ? Mathf.Lerp(TapRate, 0, Time.deltaTime * 3f) : 0;
        }
        if(Input.GetButtonDown("Jump")) {
        }
    }

    //========================= ON TAP
    public void Tap() {
        // Check if timer is not running or if timer is not equal to duration.
        if(m_timer.IsRunning && !m_timer.TimerDone) {
            Score ++;
            // The first tap measures from TapTime 0. Two taps in the same frame divide by zero and
            // give infinity.
            TapRate = 1.0f/(m_timer.TimeElapsed - TapTime);
            TapTime = m_timer.TimeElapsed;

            m_collectedTap += TapRate;
            m_averageTap = Score/10;    // giving a distraction time of 0.5 secs, there will be 10 taps expected for average

            m_tree.IncreaseCrack();
            // Play sounds
            GetComponent<AudioSource>().PlayOneShot(m_punch, GameManager.m_sfx);
            GetComponent<AudioSource>().PlayOneShot(m_cracking, GameManager.m_sfx);
        }
    }
}
