using UnityEngine;
using UnityEngine.UI;

public class AmoutOfPlayerTextController : MonoBehaviour {
	[SerializeField]
	private GameManager gm;

	private Text m_text;

	// Use this for initialization
	void Start () {
		
		// Requires a Text component on this same object.
		m_text = transform.GetComponent<Text>();
		
	}
	
	// Update is called once per frame
	void Update () {

			// Rebuilt every frame, so a change to GameManager.m_playerCount shows without any
			// event.
			m_text.text = "" + GameManager.m_playerCount;

	}

	void OnEnable(){
	
	}
}
