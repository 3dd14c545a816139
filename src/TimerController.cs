using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Writes elapsed and remaining time from the timer's update event into whichever text fields are
/// assigned.
/// </summary>
public class TimerController : MonoBehaviour
{
	[SerializeField]
	private Timer m_timer;

	public string Format = "0:00";

	[SerializeField]
	private Text m_timeElapsedText;
	[SerializeField]
	private Text m_timeRemainingText;

	// Use this for initialization
	void Awake ()
	{
		if (m_timer)
		{
			m_timer.OnTimerUpdated += UpdateTimer;
		}

		// Seeds the text at zero so it is not blank before the first timer update; remaining time
		// is written only when a timer is set.
		UpdateTimer (0f);

	}

	void OnDestroy()
	{
		if (m_timer)
		{
			m_timer.OnTimerUpdated -= UpdateTimer;
		}
	}

	void UpdateTimer (float p_timeElapsed)
	{
		if (m_timeElapsedText)
		{
			m_timeElapsedText.text = p_timeElapsed.ToString (Format);
		}

		if (m_timeRemainingText && m_timer)
		{
			m_timeRemainingText.text = (m_timer.Duration - p_timeElapsed).ToString (Format);
		}
	}

	void Start ()
	{
	 
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
