/*
 * Swings a stick image to the centre when the Jump button is pressed or HitGong is called, and
 * swaps the button to its used sprite. Half a second later, StickBackward restores the anchor
 * saved in Start and moves the pivot to the left edge. Only Reset brings back the hit sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class GongStickController : MonoBehaviour {
	[SerializeField]
	private RectTransform m_stick;
	[SerializeField]
	private Sprite m_buttonHit;
	[SerializeField]
	private Sprite m_buttonUsed;
	[SerializeField]
	private Image m_button;

	private float m_posx, m_posy;

	//=============================================
	void Start () {
		// Only anchorMax is stored, and StickBackward uses it for both anchors.
		m_posx = m_stick.anchorMax.x;
		m_posy = m_stick.anchorMax.y;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetButtonDown ("Jump")) {

			HitGong();
		}
	}

	//===========================================
	public void HitGong() {
		StickForward ();
	}

	public void Reset() {
		m_button.sprite = m_buttonHit;
	}

	//==============================================

	private void StickForward() {

		m_stick.anchorMax = new Vector2 (0.5f, 0.5f);
		m_stick.anchorMin = new Vector2 (0.5f, 0.5f);
		m_stick.pivot = new Vector2 (1, 0.5f);

		m_button.sprite = m_buttonUsed;


		// Each hit queues its own StickBackward, so quick repeated hits each return the stick 0.5
		// s after they happened.
		Invoke ("StickBackward", 0.5f);
	}
	
	private void StickBackward() {
		m_stick.anchorMax = new Vector2 (m_posx, m_posy);
		m_stick.anchorMin = new Vector2 (m_posx, m_posy);
		m_stick.pivot = new Vector2 (0, 0.5f);

	}
}
