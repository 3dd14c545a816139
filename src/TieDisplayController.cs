using UnityEngine;

public class TieDisplayController : MonoBehaviour
{
	[SerializeField]
	GameObject m_display;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Display()
	{
		m_display.SetActive(true);
	}
	public void Undisplay()
	{
		m_display.SetActive(false);
	}
	/// <summary>
	/// The tie banner is hidden whenever the panel is disabled, so it never carries over into the
	/// next round.
	/// </summary>
	void OnDisable()
	{
		Undisplay();
	}
}
