/*
 * Feeds small XML tables through SmallXmlParser and checks that the medicine and mission item
 * tables both land in the shared itemTemplate, with absent attributes left at their defaults.
 */
using Mono.Xml;
using Xunit;

public class XmlLoaderTests
{
	static void Load(string table, string xml)
	{
		// DefaultHandler is not public, so it is created by reflection from the parser's own
		// assembly with nonPublic set to true.
		object handler = Activator.CreateInstance(typeof(SmallXmlParser).Assembly.GetType("Mono.Xml.DefaultHandler"), true);
		new SmallXmlParser(table).Parse(xml, (SmallXmlParser.IContentHandler)handler);
	}

	[Fact]
	public void ItemTablesMergeWithChildRowsAndOptionalAttributes()
	{
		// A medicine without tType, its effect as a child row; a mission item in the same itemTemplate.
		Load("medicineTemplate", "<?xml version=\"1.0\"?><root><item id=\"990001\" bType=\"1\" sType=\"2\" name=\"11\" uselevel=\"3\" sellMoney=\"5\" quality=\"1\" maxAccumulationNum=\"99\" description=\"12\" icon=\"hp\" objectLimit=\"0\" sceneLimit=\"1\"><effect effectId=\"7\" effectValue=\"50\"/></item></root>");
		// This table has no XML declaration, has whitespace between its elements, and its item has
		// no effect child.
		Load("missionItemTemplate", "<root>\n  <item id=\"990002\" bType=\"3\" sType=\"1\" tType=\"2\" name=\"13\" maxAccumulationNum=\"1\" description=\"14\" icon=\"key\"/>\n</root>");
		XmlData.s_itemTemplate medicine = XmlData.itemTemplate[990001];
		// With no tType attribute typeT stays 0, while the child effect row fills the effect id
		// and value.
		Assert.Equal((StateData.Item_Ttype)0, medicine.typeT);
		Assert.Equal((7, "50", 3, 99, true), (medicine.nEffectId, medicine.effectValue, (int)medicine.uselevel, medicine.accumulate, medicine.battle));
		XmlData.s_itemTemplate key = XmlData.itemTemplate[990002];
		Assert.Equal((StateData.Item_Ttype)2, key.typeT);
		// The key gives no uselevel or effect, so both stay 0.
		Assert.Equal(("key", 1, 0, false), (key.icon, (int)key.uselevel, key.nEffectId, key.battle));
	}
}
