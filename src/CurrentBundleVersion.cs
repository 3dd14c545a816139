/// <summary>
/// Holds the version string that VersionText formats into its UI text.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string version = "1.1";
}
