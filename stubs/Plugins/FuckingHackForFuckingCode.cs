// Stand-in for the outside music overlay's flag: nothing opens the overlay here.
public class FuckingHackForFuckingCode
{
	public static FuckingHackForFuckingCode Instance = new FuckingHackForFuckingCode();
	public bool mmusiaIsOpen;
}
