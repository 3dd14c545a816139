/*
 * Base for the minigames: it owns the Timer, the score and the result state, and raises
 * OnChangeScore and OnChangeState when those change through their properties. Subclasses call
 * base.Reset and base.StartGame first and then do their own setup.
 */
using UnityEngine;

public class Game : MonoBehaviour {

    ////////////// Declaration of enums and variables
    public enum State {
        INVALID,
        LOSE,
        DRAW,
        WIN,
        MAX
    }

    [SerializeField]
    protected Timer m_timer;
    [SerializeField]
    protected State m_state;
    [SerializeField]
    protected string m_debugButton = "P1";
    [SerializeField]
    protected bool m_hasStarted;

    [SerializeField]
    protected float m_score;

    ////////// Events/Delegate
    public System.Action<float> OnChangeScore;
    public System.Action<State> OnChangeState;

    ////////// Accessors
    public float Score {
        get {return m_score;}
        protected set {
            m_score = value;
            if(OnChangeScore!=null)
                OnChangeScore(value);
        }
    }

    public State GameState {
        get {return m_state;}
        protected set {
            m_state = value;
            if(OnChangeState!=null)
                OnChangeState(value);
        }
    }

    ///////// Instance functions
    public virtual void Reset() {
        m_timer.Reset();
        m_hasStarted = false;

        Score = 0;

        // Written to the field directly, so no OnChangeState fires on reset, unlike the score
        // above.
        m_state = State.INVALID;
    }

    public virtual void StartGame() {
        m_timer.StartTimer();
        m_hasStarted = true;
    }

    public void StopGame() {
        // Stopping also runs and removes every queued timer-end listener.
        m_timer.StopTimer();
    }
}
