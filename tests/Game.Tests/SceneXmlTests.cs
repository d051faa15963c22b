/*
 * Tests SceneInfoXMLReader on the storeroom scene after CopyScene: each list it fills must be
 * non-empty, and at least one hidden object must name an inventory item.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
	public class SceneXmlTests : GameTest
	{
		[Fact]
		public void GetSceneInfoReadsTheStoreroom ()
		{
			CopyScene ("storeroom");

			SceneInfo info = new SceneInfoXMLReader ().getSceneInfo ("storeroom");

			Assert.Equal ("storeroom", info._scene_name);
			Assert.NotEmpty (info._scene_objects);
			Assert.NotEmpty (info._hidden_objects);
			Assert.NotEmpty (info._button_objects);
			Assert.NotEmpty (info._quest_list);
			Assert.NotEmpty (info._dialogue_box_list);
			Assert.Contains (info._hidden_objects, h => !string.IsNullOrEmpty (h._inventory_item_name));
		}

		[Fact]
		public void GetSceneInfoReadsNumbersAsWrittenUnderACommaDecimalCulture ()
		{
			CopyScene ("storeroom");
			// The read runs inside the comma culture, so a scale written as 0.01 must still come
			// back as 0.01.
			UnderACommaDecimalCulture (() => {
				SceneInfo info = new SceneInfoXMLReader ().getSceneInfo ("storeroom");
				Assert.Equal (0.01f, info._animation_data[0]._frame_list_data[0]._scale.y);
			});
		}
	}
}
