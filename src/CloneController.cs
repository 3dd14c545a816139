/*
 * On enable, turns on one of four animation objects chosen by the name of the image's current
 * sprite. On disable, it turns all of them off. A sprite name outside the four cases turns on
 * none, and m_animations needs at least four entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloneController : MonoBehaviour {
	[SerializeField]
	private Image m_image;
	[SerializeField]
	private GameObject[] m_animations;

	void OnEnable() {
		switch(m_image.sprite.name){
			case "Game_4_Log_Target":
				m_animations[0].SetActive(true);
			break;
			case "Game_4_Other_Target_1":
				m_animations[1].SetActive(true);
			break;
			case "Game_4_Other_Target_2":
				m_animations[2].SetActive(true);
			break;
			case "Game_4_Other_Target_3":
				m_animations[3].SetActive(true);
			break;
		}
		Debug.Log (m_image.sprite.name);
	}

	void OnDisable() {
		for (int i = 0; i < m_animations.Length; i++) {
			m_animations[i].SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
