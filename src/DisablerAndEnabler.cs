using UnityEngine;

public class DisablerAndEnabler : MonoBehaviour {
	[SerializeField]
	private GameObject[] filter;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		// Each filter object is hidden while this one is enabled and shown again when it is
		// disabled.
		for (int i =0; i<filter.Length; i++)
		{
		    filter[i].gameObject.SetActive(false);
		}
	}
	
	void OnDisable(){
		for (int i =0; i<filter.Length; i++)
		{
		    filter[i].gameObject.SetActive(true);
		}
	}
}
