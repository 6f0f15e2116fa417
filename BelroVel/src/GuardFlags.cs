/// <summary>
/// Holds one static switch, IsEnabled, which starts true; subclasses inherit it.
/// </summary>
internal class GuardFlags
{
	public static bool IsEnabled = true;

	public GuardFlags()
	{
	}
}
