/*
 * Plays the sprite list once into an image, advancing one frame every m_speed seconds while
 * enabled. Past the last frame, it either deactivates m_gameObject or just stops on that frame.
 * Disabling cancels the timer and rewinds to the first sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneStraightAnimation : MonoBehaviour {
	[SerializeField]
	private Sprite[] m_sprites;
	[SerializeField]
	private Image m_renderer;
	[SerializeField]
	private GameObject m_gameObject;
	[SerializeField]
	private float m_speed;
	[SerializeField]
	private int m_index;
	[SerializeField]
	private bool m_disableAfterAnimation;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable() {
		InvokeRepeating ("Animate", m_speed, m_speed);
	}
	
	void OnDisable() {
		CancelInvoke();
		m_renderer.sprite = m_sprites [0];
		m_index = 0;
	}
	
	void Animate() {
		m_index ++;
		if (m_index >= m_sprites.Length) {
			if(m_disableAfterAnimation) {
				m_gameObject.SetActive(false);
			} else {
				CancelInvoke();
			}
		} else {
			m_renderer.sprite = m_sprites[m_index];
		}
	}
}
