/*
 * Publishes the platform chosen in the inspector as the static RuntimePlatform and notifies
 * OnChanged subscribers, both on enable and on start. With several instances, the one that ran
 * last sets the value.
 */
using UnityEngine;

public class PlatformSettings : MonoBehaviour {

    ////////////// Declarations of perimeters
    public enum Platform {
        UNITY_EDITOR,
        UNITY_TABLET,
        UNITY_MOBILE,
        All
    }

    ////////////// Declarations of variables
    [SerializeField]
    private Platform m_platform;
    public static Platform RuntimePlatform;

    ///////////// Event
    public static System.Action OnChanged;

    ///////// On enable
    void OnEnable() {
        RuntimePlatform = m_platform;
        if(OnChanged != null)
            OnChanged();
    }

    ///////// Initiatial function
    void Start() {
        RuntimePlatform = m_platform;
        if(OnChanged != null)
            OnChanged();
    }

    ///////// Update
    void Update() {
    }
}
