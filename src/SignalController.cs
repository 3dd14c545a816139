/*
 * Decides when the go signal appears in a round. StartGame picks a signal time between 30% and 85%
 * of the timer's duration and starts the timer. Update fires OnFireSignal once the elapsed time
 * reaches that point, and reaction time is elapsed time minus signal time. Reset re-arms the
 * signal for the next round.
 */
using UnityEngine;

public class SignalController : MonoBehaviour
{
    [SerializeField]
    private Timer m_timer;

    [SerializeField]
    private float m_signalTime = 0.6f;
    public float SignalTime
    {
        get
        {
            return m_signalTime;
        }
        set
        {
            m_signalTime = value;

            if (OnChangeSignal != null)
            {
                OnChangeSignal(value);
            }
        }
    }

    public System.Action<float> OnChangeSignal;

    public System.Action OnFireSignal;

    private bool m_signalFired = false;	

	public void RandomiseSignal ()
    {
        // With a 4-second timer the signal falls between 1.2 and 3.4 seconds, and the setter
        // passes the value to OnChangeSignal listeners.
        SignalTime = Random.Range(0.3f, 0.85f) * m_timer.Duration;
    }   
    
    public float GetReactionTime()
    {
        // Gives a negative value before the signal: 0.9 s elapsed against a 1.2 s signal gives
        // -0.3.
        return m_timer.TimeElapsed - SignalTime;
    }

    public void Reset()
    {
        m_signalFired = false;
        m_timer.Reset();
    }

    public void StartGame()
    {
        RandomiseSignal();
        m_timer.StartTimer();
    }

    public void StopGame()
    {
        m_timer.StopTimer();
    }

	// Use this for initialization
	void Start ()
    {	

    }

	// Update is called once per frame
	void Update ()
    {
        // m_signalFired limits the event to one call per round until Reset clears it.
        if(m_signalFired == false)
        {            
            if(SignalTime <= m_timer.TimeElapsed)
            {
                if(OnFireSignal != null)
                {                    
                    OnFireSignal();
                }
                m_signalFired = true;
            }
        }
	}
}
