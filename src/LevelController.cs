using UnityEngine;

public class LevelController : MonoBehaviour {

	private float count;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		count += Time.deltaTime;

		// Keeps loading "Test4" every frame once three seconds have passed, until the scene
		// changes.
		if (count >= 3) {
			FourPlayer();
		}

	}

	public void FourPlayer(){
		Application.LoadLevel( "Test4" );
	}
}
