using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// control for setting the version string of the UI.Text
/// </summary>
public class VersionText : MonoBehaviour
{
    [SerializeField]
    private Text m_text;
    [SerializeField]
    private string m_format = "v. {0}";
    public Text Text
    {
        get
        {
            // Looks for an existing Text first, then adds one, so this property never returns null
            // unless AddComponent fails.
            if (!m_text)
            {
                m_text = gameObject.GetComponent<Text>();
            }
            if (!m_text)
            {
                m_text = gameObject.AddComponent<Text>();
            }
            return m_text;
        }
    }
    // Use this for initialization
    void Start()
    {
        UpdateText(CurrentBundleVersion.version);
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
    /// Updates the version text.
    /// </summary>
    /// <param name="p_version"></param>
    public void UpdateText(string p_version)
    {
        if (Text)
        {
            // A null or empty format shows the raw version; "v. {0}" with "1.1" gives "v. 1.1".
            Text.text = (m_format != null && m_format.Length > 0) ? string.Format(m_format, p_version) : p_version;
        }
    }
}
