using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
    /// <summary>
    /// A Mono Behavior script to display the value of a key stored in the player prefs.
    /// </summary>
    public class ElementPrefsText : MonoBehaviour
    {
        /// <summary>
        /// The type to display
        /// </summary>
        [SerializeField]
        private ElementPrefs.PrimitiveType m_type;

        /// <summary>
        /// The UI Text to update.
        /// </summary>
        [SerializeField]
        private Text m_text;

        /// <summary>
        /// The key to get the value for from ElementPrefs.
        /// </summary>
        [SerializeField]
        private string m_key;

        /// <summary>
        /// The format to display the value in (inserted with String.Format)
        /// </summary>
        [SerializeField]
        private string m_format;

        /// <summary>
        /// Registers the HasChanged delegate.
        /// </summary>
        private void Awake()
        {
            // HasChanged is static and keeps a reference to this method until the matching removal
            // in OnDestroy.
            ElementPrefs.HasChanged += UpdateFromPrefs;
        }

        /// <summary>
        /// Un-Registers the HasChanged delegate.
        /// </summary>
        private void OnDestroy()
        {
            ElementPrefs.HasChanged -= UpdateFromPrefs;
        }

        /// <summary>
        /// Load the text at start.
        /// </summary>
        private void Start()
        {
            // HasChanged fires only on later writes, so the value already stored must be loaded
            // once here.
            UpdateLoadedText();
        }

        void Update()
        {

        }

        /// <summary>
        /// Updates the text if the HasChanged event matches the key.
        /// </summary>
        /// <param name="p_key">The key that changed in the ElementPrefs.</param>
        public void UpdateFromPrefs(string p_key)
        {
            // Every label receives every key change, so only a matching key refreshes this one.
            if (p_key.Equals(m_key))
            {
                UpdateLoadedText();
            }
        }

        /// <summary>
        /// Updates the UI text from the ElementPrefs based on the type, key, and 
        /// format selected in the inspector.
        /// </summary>
        public void UpdateLoadedText()
        {
            UpdateText(m_text, GetText(m_key , m_type , m_format));
        }

        /// <summary>
        /// Returns a string based on the p_key and p_type for use by a UI text.
        /// </summary>
        /// <param name="p_key">The key from the ElementPrefs.</param>
        /// <param name="p_type">The type to expect from the ElementPrefs.</param>
        /// <param name="p_format">The format to use for string.format.</param>
        public string GetText(string p_key , ElementPrefs.PrimitiveType p_type , string p_format)
        {
            // A missing key, or a type with no case, returns null, which hides the text.
            if(ElementPrefs.HasKey(p_key) == true)
            {
                switch(p_type)
                {
                    case ElementPrefs.PrimitiveType.BOOL: {
                            // The bool is formatted as True or False.
                            return string.Format(p_format, ElementPrefs.GetBool(p_key));
                        }

                    case ElementPrefs.PrimitiveType.INT: {
                            // For example, format "{0} coins" with value 12 gives "12 coins".
                            return string.Format(p_format, ElementPrefs.GetInt(p_key));
                        }

                    case ElementPrefs.PrimitiveType.FLOAT: {
                            return string.Format(p_format, ElementPrefs.GetFloat(p_key));
                        }
                    
                    case ElementPrefs.PrimitiveType.STRING: {
                            return string.Format(p_format, ElementPrefs.GetString(p_key));
                        }
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the Text and whether or not to show the Text.
        /// </summary>
        /// <param name="p_text">The UI Text widget to update.</param>
        /// <param name="p_string">The string to set the text to.</param>
        public void UpdateText(Text p_text, string p_string)
        {
            // A null or empty string deactivates the Text's GameObject instead of showing a blank
            // label.
            bool bShow = p_string != null && p_string.Length > 0;

            p_text.gameObject.SetActive(bShow);
            // Hidden text is cleared so stale content cannot reappear when it is shown again.
            p_text.text = bShow == true ? p_string : string.Empty;
        }
    }
}
