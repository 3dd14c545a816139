using UnityEngine;

public class BGMController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		InitializeVolume();
	}
	
	void OnEnable() {
		InitializeVolume();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void InitializeVolume() {
		// Refreshes the stored volumes before reading them, so each enable picks up the current
		// music setting.
		GameManager.SetAudioValue();
		transform.GetComponent<AudioSource>().volume = GameManager.m_music;
	}
}
