/*
 * Keeps this object active only while PlatformSettings.RuntimePlatform equals m_platform; a
 * setting of All leaves it as it is. It rechecks on Start, on enable and on each
 * PlatformSettings.OnChanged, subscribing in Awake and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class PlatformRestriction : MonoBehaviour {
	[SerializeField]
	private PlatformSettings.Platform m_platform;

	void Awake() {
		Debug.Log ("Awake");
		PlatformSettings.OnChanged += UpdateActive;
	}

	void OnDestroy() {
		PlatformSettings.OnChanged -= UpdateActive;
	}

	void OnEnable() {
		UpdateActive ();
	}

	void Start() {
		UpdateActive ();
	}

	public void UpdateActive() {
		Debug.Log (this.name + "UpdateActive" + PlatformSettings.RuntimePlatform + " == " + this.RuntimePlatform);
		if (PlatformSettings.RuntimePlatform != PlatformSettings.Platform.All) {
			this.gameObject.SetActive (PlatformSettings.RuntimePlatform == RuntimePlatform);
		}
	}

	public PlatformSettings.Platform RuntimePlatform {
		get{ return m_platform; }
		private set{ m_platform = value; }
	}
	
	void Update () {
	
	}
}
