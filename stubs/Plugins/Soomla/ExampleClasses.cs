// Stand-in for the SOOMLA Unity store plug-in's example classes (Soomla.Example): ExampleEventHandler, the
// sample's listener of store events, and ExampleLocalStoreInfo, the sample's local copy of the catalogue.
namespace Soomla.Example
{
	/// <summary>
	/// The sample's store event listener; the game reacts to purchases itself, so it listens to nothing.
	/// </summary>
	public class ExampleEventHandler
	{
		public ExampleEventHandler()
		{
		}
	}

	/// <summary>
	/// The sample's local copy of the catalogue; nothing here reads it, so Init copies nothing.
	/// </summary>
	public static class ExampleLocalStoreInfo
	{
		public static void Init()
		{
		}
	}
}
