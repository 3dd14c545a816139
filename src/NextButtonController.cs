using UnityEngine;
using UnityEngine.UI;

public class NextButtonController : MonoBehaviour {
	[SerializeField]
	private Image m_image1, m_image2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		m_image1.enabled = false;
		m_image2.enabled = false;

		// Both images stay hidden for two seconds after each enable.
		Invoke ("Show", 2);
	}

	private void Show() {
		m_image1.enabled = true;
		m_image2.enabled = true;
	}
}
