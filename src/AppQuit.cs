using UnityEngine;

public class AppQuit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Quit() {
		Application.Quit();
	}
	
	public void GoToMain() {
		// Scene index 0 is treated as the main scene.
		Application.LoadLevel(0);
	}
}
