using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif
/// <summary>
/// The class for checking the current game version.
/// </summary>
public class BundleVersionChecker
{
    /// <summary>
    /// The name of the class
    /// </summary>
    private const string ClassName = "CurrentBundleVersion";
    /// <summary>
    /// The target code file.
    /// </summary>
    private const string TargetCodeFile = "Assets/Scripts/Utility/Config/CurrentBundleVersion.cs";

   
    /// <summary>
    /// Generates the code.
    /// </summary>
    /// <returns>The code.</returns>
    /// <param name="bundleVersion">Bundle version.</param>
    private static string GenerateCode(string bundleVersion)
    {
        var source = "public static class CurrentBundleVersion\n{\n";
        source += string.Format("\tpublic static readonly string version = \"{0}\";", bundleVersion);
        source += "\n}\n";

        return source;
    }
}
