/*
 * Counts elapsed time up to Duration, either clamping or wrapping, and holds a queue of one-shot
 * end listeners. Games queue listeners in StartGame. They run when elapsed reaches Duration, when
 * StopTimer is called, or when a delayed-stop deadline passes, and the queue is emptied each time.
 * Every change of TimeElapsed goes through its setter and raises OnTimerUpdated.
 */
using UnityEngine;
using System.Collections.Generic;

public class Timer : MonoBehaviour {
    
    ////////////////// Declarations
    [SerializeField]
    private float m_timeElapsed;
    [SerializeField]
    private float m_duration = 10;
    [SerializeField]
    private bool m_looping;
    [SerializeField]
    private bool m_isRunning;

    ////// Events
    public System.Action<float> OnTimerUpdated;
    public Queue<System.Action> OnTimerEnd = new Queue<System.Action>();
    [SerializeField]
    private float m_timeStopDelay = float.MaxValue;

    //////// Accessors
    public float TimeElapsed {
        get {return m_timeElapsed;}
        private set {
            m_timeElapsed = value;
            if(OnTimerUpdated != null)
                OnTimerUpdated(value);
        }
    }

    public float Duration {
        get {
            // The 0.1 floor keeps the modulo and the end test working when the inspector value is
            // 0 or negative.
            return Mathf.Max(0.1f, m_duration);
        }
        private set {
            m_duration = value;
        }
    }

    public bool IsLooping {
        get {return m_looping;}
        set {m_looping = value;}
    }

    public bool IsRunning {
        get {return m_isRunning;}
        private set {m_isRunning = value;}
    }

    public bool TimerDone {
        get {
            return (!IsLooping && TimeElapsed >= Duration);
        }
    }

    /////// Instance function
    private void UpdateTime(float p_deltaTime) {
        TimeElapsed += p_deltaTime;
        if(m_looping) {
            // When looping, the remainder is always below Duration, so the end listeners never
            // fire from here.
            TimeElapsed %= Duration;
        }
        else {
            // Without looping, Duration 10 and elapsed 9.98 plus 0.05 clamp to 10 and fire the end
            // listeners. The check passes again every later frame while running, but the queue is
            // empty by then.
            TimeElapsed = Mathf.Min(Duration, TimeElapsed);
        }
        TimeElapsed = Mathf.Max(0, TimeElapsed);
        if(TimeElapsed >= Duration) {
            OnTimerEndAction();
        }
    }

    public void OnTimerEndAction() {
        // Each listener runs once and is removed, and one enqueued during this loop also runs in
        // it. Null entries are skipped.
        while(OnTimerEnd.Count > 0) {
            System.Action action = OnTimerEnd.Dequeue();
            if(action != null) {
                Debug.Log("OnTimerEndAction: " + action.Method.Name);
                action();
            }
        }
    }

    ///
    /// Starting the game
    ///
    public void StartTimer() {
        TimeElapsed = 0;
        IsRunning = true;
    }

    public void StopTimer() {
        IsRunning = false;
        OnTimerEndAction();
    }

    public void DelayedStopTimer(float p_delay) {
        // Elapsed 2.5 and delay 3 stop the timer once elapsed passes 5.5. Without looping, elapsed
        // never exceeds Duration, so a deadline at or past it is never reached.
        m_timeStopDelay = TimeElapsed + p_delay;
    }

    public void Reset() {
        TimeElapsed = 0;
        IsRunning = false;

        // float.MaxValue turns the delayed stop off until DelayedStopTimer sets a deadline.
        m_timeStopDelay = float.MaxValue;
    }

    public void AddListener(System.Action p_action) {
        if(p_action != null) {
            Debug.Log("AddListener: " + p_action.Method.Name);
        }
        OnTimerEnd.Enqueue(p_action);
    }

    public void ClearListeners() {
        OnTimerEnd.Clear();
    }

    private void Start() {
    }

    private void Update() {
        if(IsRunning) {
            UpdateTime(Time.deltaTime);
        }

        // Checked even when not running, so after a delayed stop StopTimer repeats every frame
        // until Reset or StartTimer moves elapsed back below the deadline.
        if(TimeElapsed > m_timeStopDelay) {
            StopTimer();
        }
    }
}
