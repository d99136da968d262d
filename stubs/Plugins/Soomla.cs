// Stand-in for the Soomla store SDK: GoodJob and Home import the namespace but use nothing from it.
namespace Soomla.Store
{
	public static class SoomlaStandIn { }
}
