// Stand-in for the "app of the day" cross-promotion banner: prints when clicked.
public class AppOfTheDayU5
{
	public static AppOfTheDayU5 Instance = new AppOfTheDayU5();
	public void Clicked() { PluginScript.Say("AppOfTheDayU5.Clicked"); }
}
