using UnityEngine;
using System;

namespace Utility
{
    /// <summary>
    /// A static utility class for easily setting and getting player preferences. The keyword Element is a play on
    /// words where the Element refers to elements of HTML (in this case PlayerPrefs).
    /// </summary>
    public class ElementPrefs : MonoBehaviour
    {
        /// <summary>
        /// Selects which getter ElementPrefsText uses; NONE and MAX match no case there, so the
        /// label is hidden.
        /// </summary>
        public enum PrimitiveType
        {
            NONE = 0,	// A null value, only valid at runtime.
            BOOL = 1,	// A boolean value.
            INT = 2,	// An integer value.
            FLOAT = 3,	// A float value
            STRING = 4,	// A string value
            MAX = 5		// Max not valid.
        }

        /// <summary>
        /// Called whenever a key/value pair in the player prefs has changed.
        /// </summary>
        public static Action<string> HasChanged;
                                                    
        public static bool HasKey(string p_key)
        {
            // Returns true if the key exists in the prefs.
            return PlayerPrefs.HasKey(p_key);
        }

        public static void DeleteKey(string p_key)
        {
            // Delete the key and value from the prefs.
            PlayerPrefs.DeleteKey(p_key);
        }

        public static void DeleteAll()
        {
            // Deleted ALL the players prefs.
            PlayerPrefs.DeleteAll();
        }

		#region Int Functions
        /// <summary>
        /// Set the pref associated with the key to an int p_value
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
		public static void	SetInt(string p_key, int p_value)
		{
            PlayerPrefs.SetInt(p_key, p_value);

            // A delegate with no subscribers is null, and invoking it would throw, so every setter
            // checks first.
            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
		}

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The int value associated with the key.</returns>
        public static int GetInt(string p_key)
        {
            // A missing key reads as 0.
            return PlayerPrefs.GetInt(p_key);
        }
        #endregion

        #region Float Functions
        /// <summary>
        /// Set the pref associated with the key to a float p_value
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
        public static void SetFloat(string p_key, float p_value)
        {
            PlayerPrefs.SetFloat(p_key, p_value);

            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
        }

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The float value associated with the key.</returns>
        public static float GetFloat(string p_key)
        {
            return PlayerPrefs.GetFloat(p_key);
        }
        #endregion

        #region String Functions
        /// <summary>
        /// Set the pref associated with the key to a string p_value
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
        public static void SetString(string p_key, string p_value)
        {
            PlayerPrefs.SetString(p_key, p_value);

            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
        }

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The string value associated with the key.</returns>
        public static string GetString(string p_key)
        {
            return PlayerPrefs.GetString(p_key);
        }
        #endregion

        #region Bool Functions
        /// <summary>
        /// Set the pref associated with the key to a bool p_value
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
        public static void SetBool(string p_key, bool p_value)
        {
            // Bools are stored as ints, 1 for true and 0 for false.
            PlayerPrefs.SetInt(p_key, p_value == true ? 1 : 0);

            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
        }

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The bool value associated with the key.</returns>
        public static bool GetBool(string p_key)
        {
            // A missing key reads as false, and any stored int other than 1 also reads as false.
            if(HasKey(p_key) == true)
            {
                return PlayerPrefs.GetInt(p_key) == 1 ? true : false;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Bool Array Functions
        /// <summary>
        /// Set the pref associated with the key to a bool array p_value
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
        public static void SetBoolArray(string p_key, bool[] p_value)
        {
            // The length goes under the key itself and each element under the key plus its index.
            // For example, key "flags" with 3 values writes "flags"=3 and "flags0", "flags1",
            // "flags2".
            SetInt(p_key, p_value.Length);

            for (int i = 0; i < p_value.Length; i++) { SetBool(p_key + i, p_value[i]); }

            // SetInt already notified listeners on p_key before the elements were written; this
            // second notice comes after every element is stored.
            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
        }

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The bool array value associated with the key.</returns>
        public static bool[] GetBoolArray(string p_key)
        {
            // A missing key gives length 0 and so an empty array. Element keys past the stored
            // length are never read.
            int howMany = ElementPrefs.GetInt(p_key);	//how many did we store?
            bool[] val = new bool[howMany];

            for (int i = 0; i < howMany; i++)
            {
                val[i] = ElementPrefs.GetBool(p_key + i);
            }

            return val;
        }
        #endregion

        #region Byte Array Functions
        /// <summary>
        /// Set the pref associated with the key to a byte array p_value
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
        public static void SetByteArray(string p_key, byte[] p_value)
		{
            // Base64 lets binary data fit in a string pref, at 4 characters per 3 bytes. SetString
            // notifies listeners, and so does the check below.
            SetString(p_key, Convert.ToBase64String(p_value));

            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
		}

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The byte array value associated with the key.</returns>
		public static byte[] GetByteArray(string p_key)
		{
			//Get our base64 encoded string
			var s = GetString(p_key);

            // A missing key returns null rather than decoding a default.
            if (HasKey(p_key) == true && s != null)
			{
				//decode and b64 string back into a byte array
				return Convert.FromBase64String(s);
			}

			return null;
		}
        #endregion

        #region Texture2d
        /// <summary>
        /// Set the pref associated with the key to texture
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <param name="p_value">The value to set.</param>
        public static void SetTexture2D(string p_key, Texture2D p_value)
        {
            // The PNG goes under p_key and the size under p_key+".h" and p_key+".w". For example,
            // "avatar" also writes "avatar.h" and "avatar.w".
            SetByteArray(p_key, p_value.EncodeToPNG());
            SetInt(p_key + ".h", p_value.height);
            SetInt(p_key + ".w", p_value.width);

            // The earlier setters fire before all three parts exist; only this notice follows a
            // complete write.
            if (HasChanged != null)
            {
                HasChanged(p_key);
            }
        }

        /// <summary>
        /// Get the pref associated with the key.
        /// </summary>
        /// <param name="p_key">The key.</param>
        /// <returns>The byte array value associated with the key.</returns>
        public static Texture2D GetTexture2D(string p_key)
        {
            Texture2D texture = null;

            // A missing key returns null.
            if (HasKey(p_key) == true)
            {
                int height = GetInt(p_key + ".h");
                int width = GetInt(p_key + ".w");
                texture = new Texture2D(height, width);
                // LoadImage replaces the texture's size and pixels with those decoded from the
                // stored PNG.
                texture.LoadImage(GetByteArray(p_key));
            }

            return texture;
        }
        #endregion
    }
}
