using UnityEngine;
using UnityEngine.UI;

public class OptionsController : MonoBehaviour {
	[SerializeField]
	private Slider m_music;
	[SerializeField]
	private Slider m_sfx;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable() {
		// Reloads the stored volumes so the sliders match the current settings each time the panel
		// opens.
		GameManager.SetAudioValue();
		m_music.value = GameManager.m_music;
		m_sfx.value = GameManager.m_sfx;

	}
}
