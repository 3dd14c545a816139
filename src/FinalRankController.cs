using UnityEngine;
using UnityEngine.UI;

public class FinalRankController : MonoBehaviour {
	[SerializeField]
	private Image m_targetIcon;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	void OnTriggerEnter2D(Collider2D other) {
		// Only a collider named exactly "RankIcon" passes its avatar to the target icon.
		if(other.transform.name == "RankIcon"){
			m_targetIcon.sprite = other.GetComponent<RankIconController>().m_avatar;
		}
	}
}
