// Stand-in for the SOOMLA Unity store plug-in's example classes (Soomla.Example): ExampleEventHandler, the
// sample's listener of store events, and ExampleLocalStoreInfo, the sample's local copy of the catalogue.
using System.Collections.Generic;
using Soomla.Store;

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
	/// The goods of the catalogue, copied when Init runs.
	/// </summary>
	public static class ExampleLocalStoreInfo
	{
		public static readonly List<VirtualGood> VirtualGoods = new List<VirtualGood>();

		public static void Init()
		{
			VirtualGoods.Clear();
			if (StoreController.Assets != null) VirtualGoods.AddRange(StoreController.Assets.GetGoods());
		}
	}
}
