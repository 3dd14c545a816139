/*
 * Shows or hides a blocking object while switching a 2D collider the opposite way. Block shown
 * means the collider is off; block hidden means it is back on. Start registers the object with the
 * GameScreen two parents up.
 */
using UnityEngine;

public class BlockController : MonoBehaviour {
	[SerializeField]
	private GameObject m_block;
	[SerializeField]
	private Collider2D m_collider;

	// Use this for initialization
	void Start () {
		GameScreen gameScreen = transform.parent.transform.parent.GetComponent<GameScreen>();
		gameScreen.m_blocks.Add (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ActivateBlock() {
		m_block.gameObject.SetActive (true);
		if (m_collider != null) {
			m_collider.enabled = false;
		}
	}

	public void DeactivateBlock() {

		m_block.gameObject.SetActive (false);
		if (m_collider != null) {
			m_collider.enabled = true;
		}
	}
}
