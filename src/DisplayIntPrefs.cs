/*
 * Each time the object is enabled, shows the saved integer preference named in the inspector as
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayIntPrefs : MonoBehaviour
{
    [SerializeField]
    string prefName;
    [SerializeField]
    Text UIText;

    void OnEnable()
    {
        UIText.text = string.Empty + PlayerPrefs.GetInt(prefName);
    }

}
