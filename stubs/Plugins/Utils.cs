// Stand-in for the device-info plugin: the device is a phone unless a test sets isTablet.
public static class Utils
{
	public static bool isTablet;
}
