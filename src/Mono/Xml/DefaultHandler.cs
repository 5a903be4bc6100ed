/*
 * Fills the static XmlData tables from game data XML, acting as the content handler that
 * SmallXmlParser calls back while it reads. Only OnStartElement does any work: it switches on ps
 * to pick the table, uses the element name to tell a parent row from its child rows, and parses
 * attribute strings into template records. The id field links the two kinds of row, because a
 * parent such as item, npc, quest or buff stores its key there and the child rows that follow look
 * the entry up by it. Most rows go in through Dictionary.Add or List.Add, so a repeated key throws
 * unless its branch checks first, and a missing or malformed required attribute throws from Parse.
 */
using System;
using System.Collections.Generic;
using StateData;
using UnityEngine;

namespace Mono.Xml
{
	/// <summary>
	/// Implements the parser callbacks. Every callback except OnStartParsing and OnStartElement has
	/// an empty body, so text content, end tags and processing instructions are dropped and all
	/// data must sit in attributes.
	/// </summary>
	internal class DefaultHandler : SmallXmlParser.IContentHandler
	{
		/// <summary>
		/// Key of the most recent parent row, kept across calls. Parent elements set it and child
		/// elements read it to find the entry they extend, so children must follow their parent in
		/// the file. A child that comes first looks up a stale or zero key and throws
		/// KeyNotFoundException. The mall cases reuse it to remember the last group they created.
		/// </summary>
		private int id;

		/// <summary>
		/// Clears id before a document is read, so a key left over from an earlier parse does not
		/// carry into this one.
		/// </summary>
		public void OnStartParsing(SmallXmlParser parser)
		{
			this.id = 0;
		}

		public void OnEndParsing(SmallXmlParser parser)
		{
		}

		/// <summary>
		/// Handles one element per call. ps names the table being loaded and name names the element
		/// within it, so tables with nested rows branch on name while flat tables ignore it. Every
		/// write goes into a static XmlData collection, so parsing the same data a second time
		/// without clearing those collections hits Add on existing keys and throws.
		/// </summary>
		public void OnStartElement(string name, SmallXmlParser.IAttrList attrs, string ps)
		{
			// Elements with no attributes are skipped before the switch, so a wrapping element
			// that carries none never reaches a case. A ps value that matches no case is also
			// ignored.
			if (attrs.Length > 0)
			{
				switch (ps)
				{
				case "careerTemplate":
				{
					// One row per vocation: five stat values, a ratio read from the ocRadio
					// attribute and a strengthening cap. The record is stored under the vocation
					// byte cast to ocType, and a second row for the same vocation throws from Add.
					XmlData.s_careerTemplate careerTemplate = new XmlData.s_careerTemplate();
					careerTemplate.str = float.Parse(attrs.GetValue("str"));
					careerTemplate._int = float.Parse(attrs.GetValue("_int"));
					careerTemplate.con = float.Parse(attrs.GetValue("con"));
					careerTemplate.spirit = float.Parse(attrs.GetValue("spirit"));
					careerTemplate.dex = float.Parse(attrs.GetValue("dex"));
					careerTemplate.ocRatio = float.Parse(attrs.GetValue("ocRadio"));
					careerTemplate.maxStrengthenLevel = int.Parse(attrs.GetValue("maxStrengthenLevel"));
					XmlData.careerTemplate.Add((ocType)byte.Parse(attrs.GetValue("vocation")), careerTemplate);
					break;
				}
				case "attChange":
				{
					// Groups conversion rules by source attribute. Each row adds one target and
					// its coefficient to two parallel lists, so changeTarget[i] pairs with
					// targetCoe[i]. Rows (basicAtt 1, target 5, 0.5) and (1, 6, 2) give
					// attChange[1] the targets [5, 6] and the coefficients [0.5, 2].
					pAttribute basicAtt = (pAttribute)byte.Parse(attrs.GetValue("basicAtt"));
					pAttribute changeTarget = (pAttribute)byte.Parse(attrs.GetValue("changeTarget"));
					// The coefficient is read from targetCoe1 here; the pet table further down
					// reads targetCoe instead.
					float targetCoe = float.Parse(attrs.GetValue("targetCoe1"));
					if (XmlData.attChange.ContainsKey(basicAtt))
					{
						XmlData.attChange[basicAtt].changeTarget.Add(changeTarget);
						XmlData.attChange[basicAtt].targetCoe.Add(targetCoe);
					}
					else
					{
						XmlData.s_attChange s_attChange = new XmlData.s_attChange();
						s_attChange.changeTarget = new List<pAttribute>();
						s_attChange.changeTarget.Add(changeTarget);
						s_attChange.targetCoe = new List<float>();
						s_attChange.targetCoe.Add(targetCoe);
						XmlData.attChange.Add(basicAtt, s_attChange);
					}
					break;
				}
				case "medicineTemplate":
				{
					// An item row starts a new medicine entry and stores its key in id, so the
					// effect row that follows can find it.
					if (name == "item")
					{
						id = int.Parse(attrs.GetValue("id"));
						XmlData.s_itemTemplate medicine = new XmlData.s_itemTemplate();
						medicine.typeB = (Item_Btype)byte.Parse(attrs.GetValue("bType"));
						medicine.typeS = byte.Parse(attrs.GetValue("sType"));
						byte medicineTypeT = 0;
						// tType is optional. When it is missing or bad, medicineTypeT stays 0, so typeT
						// becomes the enum member with value 0.
						byte.TryParse(attrs.GetValue("tType"), out medicineTypeT);
						medicine.typeT = (Item_Ttype)medicineTypeT;
						medicine.name = int.Parse(attrs.GetValue("name"));
						medicine.uselevel = byte.Parse(attrs.GetValue("uselevel"));
						medicine.sell = int.Parse(attrs.GetValue("sellMoney"));
						medicine.quality = (Quality)byte.Parse(attrs.GetValue("quality"));
						medicine.accumulate = int.Parse(attrs.GetValue("maxAccumulationNum"));
						medicine.description = int.Parse(attrs.GetValue("description"));
						medicine.icon = attrs.GetValue("icon");
						// In this branch useoc is always NONE, so medicines are not bound to a
						// vocation.
						medicine.useoc = ocType.NONE;
						// sceneLimit is kept as text and compared as text rather than parsed, so a
						// missing value does not throw.
						string sceneLimit = attrs.GetValue("sceneLimit");
						medicine.objectLimit = (ItemLimitType)byte.Parse(attrs.GetValue("objectLimit"));
						// Only the strings 1 and 2 set battle; any other value, or no sceneLimit
						// at all, leaves battle at its default.
						if (sceneLimit == "2" || sceneLimit == "1")
						{
							medicine.battle = true;
						}
						// Medicines, equipment, mission items, stones, materials, skill books and
						// pet fragments all share XmlData.itemTemplate, so an id used by any two
						// of these tables throws here.
						XmlData.itemTemplate.Add(id, medicine);
					}
					else
					{
						if (name == "effect")
						{
							// Effect rows change the medicine named by the last item row. The
							// entry is copied out, changed and stored back under id, which keeps
							// the change when the record is a value type and the local is a copy.
							// A missing or invalid effectId sets nEffectId to 0, because TryParse
							// writes 0 on failure.
							XmlData.s_itemTemplate storedMedicine = XmlData.itemTemplate[id];
							int.TryParse(attrs.GetValue("effectId"), out storedMedicine.nEffectId);
							storedMedicine.effectValue = attrs.GetValue("effectValue");
							XmlData.itemTemplate[id] = storedMedicine;
						}
					}
					break;
				}
				case "equipmentTemplate":
				{
					if (name == "item")
					{
						// Equipment entries always stack to 1, are limited to players, and start
						// with an empty attribute map for the attribute rows that follow.
						id = int.Parse(attrs.GetValue("id"));
						XmlData.s_itemTemplate equipment = new XmlData.s_itemTemplate();
						equipment.accumulate = 1;
						equipment.typeB = (Item_Btype)byte.Parse(attrs.GetValue("bType"));
						equipment.typeS = byte.Parse(attrs.GetValue("sType"));
						byte equipmentTypeT = 0;
						byte.TryParse(attrs.GetValue("tType"), out equipmentTypeT);
						equipment.typeT = (Item_Ttype)equipmentTypeT;
						equipment.name = int.Parse(attrs.GetValue("name"));
						equipment.uselevel = byte.Parse(attrs.GetValue("uselevel"));
						equipment.sell = int.Parse(attrs.GetValue("sellMoney"));
						equipment.quality = (Quality)byte.Parse(attrs.GetValue("quality"));
						equipment.bind = byte.Parse(attrs.GetValue("bindType"));
						// useJob is optional. Without it useoc keeps the record's default value
						// instead of being set to NONE as it is for medicines.
						string useJob = attrs.GetValue("useJob");
						if (useJob != null)
						{
							equipment.useoc = (ocType)byte.Parse(useJob);
						}
						equipment.description = int.Parse(attrs.GetValue("description"));
						equipment.icon = attrs.GetValue("icon");
						equipment.PR = attrs.GetValue("preinstall");
						equipment.ME = attrs.GetValue("model");
						equipment.MA = attrs.GetValue("chartlet");
						equipment.equipmentEffect = attrs.GetValue("equipmentEffect");
						equipment.attr = new Dictionary<pAttribute, int>();
						equipment.objectLimit = ItemLimitType.Player;
						// Maximum durability and the cap on failed repairs are both required for
						// every equipment row.
						equipment.nMaxDurableValue = int.Parse(attrs.GetValue("durableValueUp"));
						equipment.bMaxRepairFailCount = byte.Parse(attrs.GetValue("repairFailCountUp"));
						XmlData.itemTemplate.Add(id, equipment);
					}
					else
					{
						// Each attribute row adds one stat to the equipment named by id. The map
						// is a reference object, so adding through the indexer reaches the stored
						// entry without a write-back. A stat id repeated within one item throws
						// from Add.
						if (name == "attribute")
						{
							XmlData.itemTemplate[id].attr.Add((pAttribute)byte.Parse(attrs.GetValue("attrId")), int.Parse(attrs.GetValue("attrValue")));
						}
					}
					break;
				}
				case "roleTemplate":
				{
					// One row per role type, stored under the type byte cast to ocType. A repeated
					// type throws.
					XmlData.s_roleTemplate s_roleTemplate = new XmlData.s_roleTemplate();
					s_roleTemplate.skillTree = attrs.GetValue("skillTree");
					s_roleTemplate.icon = attrs.GetValue("icon");
					s_roleTemplate.prefab = attrs.GetValue("prefab");
					s_roleTemplate.name = int.Parse(attrs.GetValue("name"));
					s_roleTemplate.half = attrs.GetValue("bigIcon");
					// common_Attack is optional; without it nCommonAttack keeps its default.
					if (attrs.GetValue("common_Attack") != null)
					{
						s_roleTemplate.nCommonAttack = int.Parse(attrs.GetValue("common_Attack"));
					}
					if (attrs.GetValue("ocIcon") != null)
					{
						// ocIcon packs three names separated by |, in the order ocIcon, backIcon,
						// nameIcon, so a|b|c sets them to a, b and c. A value with fewer than
						// three parts throws IndexOutOfRangeException, and parts after the third
						// are ignored.
						string[] ocIconParts = attrs.GetValue("ocIcon").Split(new char[]{'|'});
						s_roleTemplate.ocIcon = ocIconParts[0];
						s_roleTemplate.backIcon = ocIconParts[1];
						s_roleTemplate.nameIcon = ocIconParts[2];
					}
					s_roleTemplate.about = int.Parse(attrs.GetValue("professionalIntroduction"));
					// ex is optional. A missing or non-numeric value gives exoc the ocType whose
					// value is 0.
					byte exOc = 0;
					byte.TryParse(attrs.GetValue("ex"), out exOc);
					s_roleTemplate.exoc = (ocType)exOc;
					XmlData.roleTemplate.Add((ocType)byte.Parse(attrs.GetValue("type")), s_roleTemplate);
					break;
				}
				case "monsterTemplate":
				{
					XmlData.s_monsterTemplate s_monsterTemplate = new XmlData.s_monsterTemplate();
					s_monsterTemplate.name = int.Parse(attrs.GetValue("name"));
					s_monsterTemplate.monsterType = int.Parse(attrs.GetValue("sType"));
					// Any non-zero byCatch, positive or negative, makes the monster catchable. The
					// number itself is not stored.
					float byCatch = float.Parse(attrs.GetValue("byCatch"));
					if (byCatch != 0f)
					{
						s_monsterTemplate.canCatch = true;
					}
					// element holds four |-separated integers in the order land, water, fire, air,
					// so 10|0|5|0 sets element_land to 10 and element_fire to 5. Fewer than four
					// parts throws, and extra parts are ignored.
					string[] elements = attrs.GetValue("element").Split(new char[]{'|'});
					s_monsterTemplate.element_land = int.Parse(elements[0]);
					s_monsterTemplate.element_water = int.Parse(elements[1]);
					s_monsterTemplate.element_fire = int.Parse(elements[2]);
					s_monsterTemplate.element_air = int.Parse(elements[3]);
					s_monsterTemplate.hpR = float.Parse(attrs.GetValue("maxHP"));
					s_monsterTemplate.mpR = float.Parse(attrs.GetValue("maxMp"));
					s_monsterTemplate.pAtkR = float.Parse(attrs.GetValue("pAtk"));
					s_monsterTemplate.mAtkR = float.Parse(attrs.GetValue("mAtk"));
					s_monsterTemplate.pDefR = float.Parse(attrs.GetValue("pDef"));
					s_monsterTemplate.mDefR = float.Parse(attrs.GetValue("mDef"));
					s_monsterTemplate.speedR = float.Parse(attrs.GetValue("speed"));
					// bhw is a comma pair turned into a Vector2, with the first number in x and
					// the second in y.
					string[] bhw = attrs.GetValue("bhw").Split(new char[]{','});
					s_monsterTemplate.bhw = new Vector2(float.Parse(bhw[0]), float.Parse(bhw[1]));
					s_monsterTemplate.species = int.Parse(attrs.GetValue("raceId"));
					s_monsterTemplate.volume = float.Parse(attrs.GetValue("volume"));
					s_monsterTemplate.commonAttack = int.Parse(attrs.GetValue("commonAttack"));
					s_monsterTemplate.prefab = attrs.GetValue("prefab");
					s_monsterTemplate.icon = attrs.GetValue("icon");
					// fraExc and petFragment are optional and become 0 when missing or invalid.
					int fraExc = 0;
					int.TryParse(attrs.GetValue("fraExc"), out fraExc);
					s_monsterTemplate.fraExc = fraExc;
					int petFragment = 0;
					int.TryParse(attrs.GetValue("petFragment"), out petFragment);
					s_monsterTemplate.petFragment = petFragment;
					s_monsterTemplate.growType = int.Parse(attrs.GetValue("change"));
					s_monsterTemplate.petTie = int.Parse(attrs.GetValue("petDepartment"));
					// battleMark is parsed as an int and narrowed to a byte before the cast to
					// PetFightType.
					s_monsterTemplate.fightType = (PetFightType)((byte)int.Parse(attrs.GetValue("battleMark")));
					s_monsterTemplate.rareRank = 0;
					// rareRank stays 0 when the attribute is missing or invalid, because TryParse
					// writes 0 on failure.
					byte.TryParse(attrs.GetValue("rareRank"), out s_monsterTemplate.rareRank);
					byte rare = 0;
					// Only a rare value of exactly 1 sets isRare; 0, 2 or a missing attribute
					// leave it at its default.
					byte.TryParse(attrs.GetValue("rare"), out rare);
					if (rare == 1)
					{
						s_monsterTemplate.isRare = true;
					}
					// The key is read last, so a repeated id throws only after every other field
					// has been parsed.
					XmlData.monsterTemplate.Add(int.Parse(attrs.GetValue("id")), s_monsterTemplate);
					break;
				}
				case "mapTemplate":
				{
					XmlData.s_mapTemplate s_mapTemplate = new XmlData.s_mapTemplate();
					s_mapTemplate.type = (MapType)byte.Parse(attrs.GetValue("type"));
					s_mapTemplate.name = int.Parse(attrs.GetValue("name"));
					s_mapTemplate.infor = attrs.GetValue("information");
					s_mapTemplate.prefab = attrs.GetValue("resources");
					// sceneLevel is a comma list. minLevel takes the first entry and maxLevel the
					// last, by position in the list and not by size. 10,20,30 gives 10 and 30, and
					// a single value 15 sets both to 15.
					List<int> sceneLevels = new List<int>();
					string[] sceneLevelParts = attrs.GetValue("sceneLevel").Split(new char[]{','});
					for (int i = 0; i < sceneLevelParts.Length; i++)
					{
						sceneLevels.Add(int.Parse(sceneLevelParts[i]));
					}
					s_mapTemplate.minLevel = sceneLevels[0];
					s_mapTemplate.maxLevel = sceneLevels[sceneLevels.Count - 1];
					s_mapTemplate.nSound = attrs.GetValue("sound");
					s_mapTemplate.bSound = attrs.GetValue("bSound");
					// gateIds and gatePositions are |-lists matched by index, and each position is
					// an x,y,z triple divided by 100, so 1250,0,-300 becomes (12.5, 0, -3).
					// gatePositions needs at least as many entries as gateIds or the loop throws,
					// and a repeated gate id throws from Add.
					if (attrs.GetValue("gateIds") != null)
					{
						string[] gateIds = attrs.GetValue("gateIds").Split(new char[]{'|'});
						string[] gatePositions = attrs.GetValue("gatePositions").Split(new char[]{'|'});
						s_mapTemplate.gate = new Dictionary<int, Vector3>();
						for (int i = 0; i < gateIds.Length; i++)
						{
							string[] gatePos = gatePositions[i].Split(new char[]{','});
							s_mapTemplate.gate.Add(int.Parse(gateIds[i]), new Vector3(float.Parse(gatePos[0]) / 100f, float.Parse(gatePos[1]) / 100f, float.Parse(gatePos[2]) / 100f));
						}
					}
					// NPC entries join three |-lists by index: ids, x,y,z positions and rotate
					// values. Positions use the same hundredths scale as gates, applied here by
					// multiplying the whole vector by 0.01.
					if (attrs.GetValue("npcIds") != null)
					{
						string[] npcIds = attrs.GetValue("npcIds").Split(new char[]{'|'});
						string[] npcPositions = attrs.GetValue("npcPositions").Split(new char[]{'|'});
						string[] npcRotations = attrs.GetValue("rotate").Split(new char[]{'|'});
						s_mapTemplate.npc = new List<XmlData.s_npcInfo>();
						for (int i = 0; i < npcIds.Length; i++)
						{
							string[] npcPos = npcPositions[i].Split(new char[]{','});
							XmlData.s_npcInfo npcInfo = new XmlData.s_npcInfo
							{
								id = int.Parse(npcIds[i]),
								vec = new Vector3(float.Parse(npcPos[0]), float.Parse(npcPos[1]), float.Parse(npcPos[2])) * 0.01f,
								nRotate = int.Parse(npcRotations[i])
							};
							s_mapTemplate.npc.Add(npcInfo);
						}
					}
					// Gather points follow the same pattern. Each radius comes from the
					// clooectRange list and is also scaled by 0.01, so 150 becomes 1.5.
					if (attrs.GetValue("collectNpcIds") != null)
					{
						string[] collectNpcIds = attrs.GetValue("collectNpcIds").Split(new char[]{'|'});
						string[] collectNpcPositions = attrs.GetValue("collectNpcPositions").Split(new char[]{'|'});
						string[] collectRanges = attrs.GetValue("clooectRange").Split(new char[]{'|'});
						s_mapTemplate.collect = new List<XmlData.s_collectInfo>();
						for (int i = 0; i < collectNpcIds.Length; i++)
						{
							string[] collectPos = collectNpcPositions[i].Split(new char[]{','});
							XmlData.s_collectInfo collectInfo = new XmlData.s_collectInfo
							{
								id = int.Parse(collectNpcIds[i]),
								vec = new Vector3(float.Parse(collectPos[0]), float.Parse(collectPos[1]), float.Parse(collectPos[2])) * 0.01f,
								range = float.Parse(collectRanges[i]) * 0.01f
							};
							s_mapTemplate.collect.Add(collectInfo);
						}
					}
					// Way points are a |-list of x,y,z triples scaled by 0.01. When wayPositions
					// is missing, way is never assigned.
					if (attrs.GetValue("wayPositions") != null)
					{
						string[] wayPositions = attrs.GetValue("wayPositions").Split(new char[]{'|'});
						s_mapTemplate.way = new List<Vector3>();
						for (int i = 0; i < wayPositions.Length; i++)
						{
							string[] wayPos = wayPositions[i].Split(new char[]{','});
							s_mapTemplate.way.Add(new Vector3(float.Parse(wayPos[0]), float.Parse(wayPos[1]), float.Parse(wayPos[2])) * 0.01f);
						}
					}
					s_mapTemplate.sBattleMap = attrs.GetValue("battleScenes");
					// A missing worldMapAreaPosition stores (-1, -1) rather than leaving the
					// default (0, 0).
					string worldMapAreaPosition = attrs.GetValue("worldMapAreaPosition");
					if (worldMapAreaPosition != null)
					{
						string[] worldPos = worldMapAreaPosition.Split(new char[]{','});
						s_mapTemplate.worldPosition = new Vector2(float.Parse(worldPos[0]), float.Parse(worldPos[1]));
					}
					else
					{
						s_mapTemplate.worldPosition = new Vector2(-1f, -1f);
					}
					// worldTerrainScale is optional and becomes 0 when missing or invalid.
					int.TryParse(attrs.GetValue("worldTerrainScale"), out s_mapTemplate.nWorldTerrainScale);
					s_mapTemplate.sAreaName = attrs.GetValue("areaName");
					s_mapTemplate.sWorldAreaIcon = attrs.GetValue("worldAreaIcon");
					// drop is always created, even when empty. dropItembag is a |-list whose
					// entries keep only the part before the first colon as an item id. Repeated
					// ids are stored once, so 101:5|102:3|101:1 gives [101, 102].
					s_mapTemplate.drop = new List<int>();
					string dropItembag = attrs.GetValue("dropItembag");
					if (dropItembag != null)
					{
						string[] dropEntries = dropItembag.Split(new char[]{'|'});
						for (int i = 0; i < dropEntries.Length; i++)
						{
							string[] dropParts = dropEntries[i].Split(new char[]{':'});
							int dropItemId = int.Parse(dropParts[0]);
							if (!s_mapTemplate.drop.Contains(dropItemId))
							{
								s_mapTemplate.drop.Add(dropItemId);
							}
						}
					}
					// monsterId is always created. Ids from monsterId come first, then ids from
					// rareMonsterId are appended to the same list, and duplicates are not removed.
					s_mapTemplate.monsterId = new List<int>();
					string monsterIds = attrs.GetValue("monsterId");
					if (monsterIds != null)
					{
						string[] monsterIdParts = monsterIds.Split(new char[]{','});
						for (int i = 0; i < monsterIdParts.Length; i++)
						{
							int monsterId = int.Parse(monsterIdParts[i]);
							s_mapTemplate.monsterId.Add(monsterId);
						}
					}
					string rareMonsterIds = attrs.GetValue("rareMonsterId");
					if (rareMonsterIds != null)
					{
						string[] rareMonsterIdParts = rareMonsterIds.Split(new char[]{','});
						for (int i = 0; i < rareMonsterIdParts.Length; i++)
						{
							int rareMonsterId = int.Parse(rareMonsterIdParts[i]);
							s_mapTemplate.monsterId.Add(rareMonsterId);
						}
					}
					XmlData.mapTemplate.Add(int.Parse(attrs.GetValue("mapId")), s_mapTemplate);
					break;
				}
				case "gateTemplate":
				{
					XmlData.s_gateTemplate s_gateTemplate = new XmlData.s_gateTemplate();
					s_gateTemplate.targetMapId = int.Parse(attrs.GetValue("targetMapId"));
					// targetPosion is an x,y,z triple stored as written, without the division by
					// 100 that map gate positions get.
					string[] targetPos = attrs.GetValue("targetPosion").Split(new char[]{','});
					s_gateTemplate.targetPosition = new Vector3(float.Parse(targetPos[0]), float.Parse(targetPos[1]), float.Parse(targetPos[2]));
					s_gateTemplate.infor = int.Parse(attrs.GetValue("ps"));
					XmlData.gateTemplate.Add(int.Parse(attrs.GetValue("gateId")), s_gateTemplate);
					break;
				}
				case "mallTemplate":
				case "honorshop":
				{
					// mallTemplate and honorshop rows both land in XmlData.mallTemplate, keyed by
					// group. Together the two checks make a bucket with four empty lists the first
					// time a group is seen, and id records that group.
					byte group = byte.Parse(attrs.GetValue("group"));
					if (group != id || !XmlData.mallTemplate.ContainsKey(group))
					{
						if (!XmlData.mallTemplate.ContainsKey(group))
						{
							XmlData.s_mallTemplate s_mallTemplate = new XmlData.s_mallTemplate();
							s_mallTemplate.id = new List<int>();
							s_mallTemplate.price = new List<int>();
							s_mallTemplate.abatement = new List<byte>();
							s_mallTemplate.MoneyType = new List<byte>();
							XmlData.mallTemplate.Add(group, s_mallTemplate);
							id = group;
						}
					}
					// Every row, first or not, appends one value to each of the four lists, so
					// index i across id, price, abatement and MoneyType describes one product. Two
					// rows with group 2 give bucket 2 two entries in each list.
					XmlData.mallTemplate[group].id.Add(int.Parse(attrs.GetValue("id")));
					XmlData.mallTemplate[group].price.Add(int.Parse(attrs.GetValue("price")));
					XmlData.mallTemplate[group].abatement.Add(byte.Parse(attrs.GetValue("abatement")));
					XmlData.mallTemplate[group].MoneyType.Add(byte.Parse(attrs.GetValue("moneyType")));
					break;
				}
				case "petTemplate":
				{
					XmlData.s_petTemplate s_petTemplate = new XmlData.s_petTemplate();
					s_petTemplate.strBase = float.Parse(attrs.GetValue("strBase"));
					s_petTemplate.conBase = float.Parse(attrs.GetValue("conBase"));
					s_petTemplate.intBase = float.Parse(attrs.GetValue("intBase"));
					s_petTemplate.spiritBase = float.Parse(attrs.GetValue("spiritBase"));
					s_petTemplate.dexBase = float.Parse(attrs.GetValue("dexBase"));
					s_petTemplate.strUpLevel = float.Parse(attrs.GetValue("strUpLevel"));
					s_petTemplate.conUpLevel = float.Parse(attrs.GetValue("conUpLevel"));
					s_petTemplate.intUpLevel = float.Parse(attrs.GetValue("intUpLevel"));
					s_petTemplate.spiritUpLevel = float.Parse(attrs.GetValue("spiritUpLevel"));
					s_petTemplate.dexUpLevel = float.Parse(attrs.GetValue("dexUpLevel"));
					s_petTemplate.skillID = new List<int>();
					s_petTemplate.skillLv = new List<int>();
					// skill is a ;-list of id,level pairs, so 2001,1;2002,3 gives skillID [2001,
					// 2002] and skillLv [1, 3]. Without the attribute both lists stay empty.
					string skill = attrs.GetValue("skill");
					if (skill != null)
					{
						string[] skillEntries = skill.Split(new char[]{';'});
						for (int i = 0; i < skillEntries.Length; i++)
						{
							string[] skillParts = skillEntries[i].Split(new char[]{','});
							s_petTemplate.skillID.Add(int.Parse(skillParts[0]));
							s_petTemplate.skillLv.Add(int.Parse(skillParts[1]));
						}
					}
					s_petTemplate.warLevel = int.Parse(attrs.GetValue("warLevel"));
					XmlData.petTemplate.Add(int.Parse(attrs.GetValue("petTypeId")), s_petTemplate);
					break;
				}
				case "petAttChange":
				{
					// Same grouping as attChange, into parallel target and coefficient lists per
					// source attribute, but stored in XmlData.petAttChange and with the
					// coefficient read from targetCoe.
					pAttribute petBasicAtt = (pAttribute)byte.Parse(attrs.GetValue("basicAtt"));
					pAttribute petChangeTarget = (pAttribute)byte.Parse(attrs.GetValue("changeTarget"));
					float petTargetCoe = float.Parse(attrs.GetValue("targetCoe"));
					if (XmlData.petAttChange.ContainsKey(petBasicAtt))
					{
						XmlData.petAttChange[petBasicAtt].changeTarget.Add(petChangeTarget);
						XmlData.petAttChange[petBasicAtt].targetCoe.Add(petTargetCoe);
					}
					else
					{
						XmlData.s_attChange petAttChange = new XmlData.s_attChange();
						petAttChange.changeTarget = new List<pAttribute>();
						petAttChange.changeTarget.Add(petChangeTarget);
						petAttChange.targetCoe = new List<float>();
						petAttChange.targetCoe.Add(petTargetCoe);
						XmlData.petAttChange.Add(petBasicAtt, petAttChange);
					}
					break;
				}
				case "npcTemplate":
				{
					// An npc row creates the entry and sets id for the limit rows that follow it.
					if (name == "npc")
					{
						id = int.Parse(attrs.GetValue("id"));
						XmlData.s_npcTemplate s_npcTemplate = new XmlData.s_npcTemplate();
						// name and title fall back to 0 when absent. The other required attributes
						// throw if missing.
						if (attrs.GetValue("name") != null)
						{
							s_npcTemplate.name = int.Parse(attrs.GetValue("name"));
						}
						else
						{
							s_npcTemplate.name = 0;
						}
						if (attrs.GetValue("title") != null)
						{
							s_npcTemplate.title = int.Parse(attrs.GetValue("title"));
						}
						else
						{
							s_npcTemplate.title = 0;
						}
						s_npcTemplate.type = (NpcType)byte.Parse(attrs.GetValue("type"));
						s_npcTemplate.prefab = attrs.GetValue("mode");
						s_npcTemplate.icon = attrs.GetValue("headImg");
						s_npcTemplate.bigicon = attrs.GetValue("bigIcon");
						s_npcTemplate.talk = int.Parse(attrs.GetValue("talk"));
						// The bwh attribute, a comma pair, becomes the bhw Vector2.
						string[] npcBhw = attrs.GetValue("bwh").Split(new char[]{','});
						s_npcTemplate.bhw = new Vector2(float.Parse(npcBhw[0]), float.Parse(npcBhw[1]));
						// task is a comma list of quest ids. Without it bindTask is never
						// assigned.
						string task = attrs.GetValue("task");
						if (task != null)
						{
							string[] taskIds = task.Split(new char[]{','});
							s_npcTemplate.bindTask = new List<int>();
							for (int i = 0; i < taskIds.Length; i++)
							{
								s_npcTemplate.bindTask.Add(int.Parse(taskIds[i]));
							}
						}
						// The limit lists are always created, so limit rows can append without
						// checking for null. limitType[i] pairs with limitValue[i].
						s_npcTemplate.limitType = new List<questLimitType>();
						s_npcTemplate.limitValue = new List<int>();
						XmlData.npcTemplate.Add(id, s_npcTemplate);
					}
					else
					{
						if (name == "limit")
						{
							// The lists are reference objects, so adding through the indexer
							// reaches the stored NPC entry without writing it back.
							XmlData.npcTemplate[id].limitType.Add((questLimitType)byte.Parse(attrs.GetValue("limitType")));
							XmlData.npcTemplate[id].limitValue.Add(int.Parse(attrs.GetValue("limitValue")));
						}
					}
					break;
				}
				case "skillTemplate":
				{
					// Each skills row is one level of a skill. The first row for an id creates the
					// record and sets the fields shared by all levels. Later rows with the same id
					// append one value per level, so level[i], name[i], range[i] and the other
					// lists line up by row order.
					if (name == "skills")
					{
						// A fresh record is built for every row but is used only when the id is
						// new.
						XmlData.s_skillTemplate s_skillTemplate = new XmlData.s_skillTemplate();
						int skillId = int.Parse(attrs.GetValue("id"));
						if (!XmlData.skillTemplate.ContainsKey(skillId))
						{
							s_skillTemplate.level = new List<int>();
							s_skillTemplate.name = new List<int>();
							s_skillTemplate.limitlevel = new List<int>();
							s_skillTemplate.cost = new List<int>();
							s_skillTemplate.describe = new List<int>();
							s_skillTemplate.range = new List<sRange>();
							s_skillTemplate.scope = new List<sScope>();
							s_skillTemplate.flow = new List<string>();
							s_skillTemplate.quality = new List<Quality>();
							s_skillTemplate.levelexp = new List<int>();
							s_skillTemplate.name.Add(int.Parse(attrs.GetValue("name")));
							s_skillTemplate.isActive = true;
							s_skillTemplate.icon = attrs.GetValue("icon");
							// Enum.Parse accepts either a member name or a number string. Its
							// boxed result is unboxed to byte before the cast, so each enum parsed
							// this way must have byte as its underlying type or the unbox throws
							// InvalidCastException.
							s_skillTemplate.type = (skillType)((byte)Enum.Parse(typeof(skillType), attrs.GetValue("skillType")));
							s_skillTemplate.range.Add((sRange)Enum.Parse(typeof(sRange), attrs.GetValue("skillRange")));
							s_skillTemplate.scope.Add((sScope)Enum.Parse(typeof(sScope), attrs.GetValue("skillScope")));
							s_skillTemplate.level.Add(int.Parse(attrs.GetValue("level")));
							s_skillTemplate.levelexp.Add(int.Parse(attrs.GetValue("levelexp")));
							int skillColor = 1;
							int.TryParse(attrs.GetValue("skillcolor"), out skillColor);
							s_skillTemplate.quality.Add((Quality)((byte)skillColor));
							// des is optional on the first row of a skill and becomes 0 when
							// missing or invalid.
							int des = 0;
							int.TryParse(attrs.GetValue("des"), out des);
							s_skillTemplate.describe.Add(des);
							s_skillTemplate.limitlevel.Add(int.Parse(attrs.GetValue("limitLevel")));
							// consumeType is optional. When present it sets costType and adds
							// consumeValue to cost, so cost only holds entries for rows that carry
							// consumeType and can be shorter than level.
							string consumeType = attrs.GetValue("consumeType");
							if (consumeType != null)
							{
								s_skillTemplate.costType = (Battle.hurtType)((byte)Enum.Parse(typeof(Battle.hurtType), consumeType));
								s_skillTemplate.cost.Add(int.Parse(attrs.GetValue("consumeValue")));
							}
							// skillTargetType is read only on the first row, and only when
							// present.
							string skillTargetType = attrs.GetValue("skillTargetType");
							if (skillTargetType != null)
							{
								s_skillTemplate.target = (targetType)((byte)Enum.Parse(typeof(targetType), skillTargetType));
							}
							s_skillTemplate.flow.Add(attrs.GetValue("movements"));
							XmlData.skillTemplate.Add(int.Parse(attrs.GetValue("id")), s_skillTemplate);
						}
						else
						{
							// Rows after the first add per-level values only. icon, type, costType
							// and target keep the values the first row set.
							XmlData.skillTemplate[skillId].range.Add((sRange)Enum.Parse(typeof(sRange), attrs.GetValue("skillRange")));
							XmlData.skillTemplate[skillId].scope.Add((sScope)Enum.Parse(typeof(sScope), attrs.GetValue("skillScope")));
							XmlData.skillTemplate[skillId].level.Add(int.Parse(attrs.GetValue("level")));
							XmlData.skillTemplate[skillId].describe.Add(int.Parse(attrs.GetValue("des")));
							XmlData.skillTemplate[skillId].limitlevel.Add(int.Parse(attrs.GetValue("limitLevel")));
							XmlData.skillTemplate[skillId].levelexp.Add(int.Parse(attrs.GetValue("levelexp")));
							XmlData.skillTemplate[skillId].name.Add(int.Parse(attrs.GetValue("name")));
							int laterSkillColor = 1;
							int.TryParse(attrs.GetValue("skillcolor"), out laterSkillColor);
							XmlData.skillTemplate[skillId].quality.Add((Quality)((byte)laterSkillColor));
							string laterConsumeType = attrs.GetValue("consumeType");
							if (laterConsumeType != null)
							{
								XmlData.skillTemplate[skillId].cost.Add(int.Parse(attrs.GetValue("consumeValue")));
							}
							XmlData.skillTemplate[skillId].flow.Add(attrs.GetValue("movements"));
						}
					}
					break;
				}
				case "missionItemTemplate":
				{
					if (name == "item")
					{
						id = int.Parse(attrs.GetValue("id"));
						XmlData.s_itemTemplate missionItem = new XmlData.s_itemTemplate();
						missionItem.typeB = (Item_Btype)byte.Parse(attrs.GetValue("bType"));
						missionItem.typeS = byte.Parse(attrs.GetValue("sType"));
						byte missionItemTypeT = 0;
						byte.TryParse(attrs.GetValue("tType"), out missionItemTypeT);
						missionItem.typeT = (Item_Ttype)missionItemTypeT;
						missionItem.name = int.Parse(attrs.GetValue("name"));
						missionItem.accumulate = int.Parse(attrs.GetValue("maxAccumulationNum"));
						missionItem.description = int.Parse(attrs.GetValue("description"));
						missionItem.icon = attrs.GetValue("icon");
						missionItem.useoc = ocType.NONE;
						missionItem.uselevel = 1;
						XmlData.itemTemplate.Add(int.Parse(attrs.GetValue("id")), missionItem);
					}
					else
					{
						if (name == "effect")
						{
							XmlData.s_itemTemplate storedMissionItem = XmlData.itemTemplate[id];
							int.TryParse(attrs.GetValue("effectId"), out storedMissionItem.nEffectId);
							XmlData.itemTemplate[id] = storedMissionItem;
						}
					}
					break;
				}
				case "language":
				case "language2":
				{
					// language and language2 rows share XmlData.language, so an id used in both
					// throws. The two characters backslash and n in content become a real line
					// break, so the text Hello\nWorld is stored on two lines.
					int textId = int.Parse(attrs.GetValue("id"));
					string text = attrs.GetValue("content").Replace("\\n", "\n");
					XmlData.language.Add(textId, text);
					break;
				}
				case "buffTemplate":
				{
					// Each buff row is one level of a buff. The first row for a buffId creates the
					// record and its level list, and later rows append another level. id keeps the
					// buffId so that attribute rows attach to the newest level.
					if (name == "buff")
					{
						id = int.Parse(attrs.GetValue("buffId"));
						if (XmlData.buffTemplate.ContainsKey(id))
						{
							// The level list is reached through the fetched record and is shared
							// by reference, so appending to it updates the stored buff without a
							// write-back.
							XmlData.s_buffTemplate storedBuff = XmlData.buffTemplate[id];
							XmlData.s_buffTemplate_Basic buffLevel = new XmlData.s_buffTemplate_Basic
							{
								name = int.Parse(attrs.GetValue("buffName")),
								mode = (buffMode)byte.Parse(attrs.GetValue("continuousMode")),
								icon = attrs.GetValue("icon"),
								flow = attrs.GetValue("moveMents"),
								valueType = new List<valueType>(),
								attr = new List<pAttribute>(),
								attrValue = new List<int>()
							};
							storedBuff.level.Add(buffLevel);
						}
						else
						{
							XmlData.s_buffTemplate newBuff = new XmlData.s_buffTemplate();
							newBuff.level = new List<XmlData.s_buffTemplate_Basic>();
							XmlData.s_buffTemplate_Basic newBuffLevel = new XmlData.s_buffTemplate_Basic
							{
								name = int.Parse(attrs.GetValue("buffName")),
								mode = (buffMode)byte.Parse(attrs.GetValue("continuousMode")),
								icon = attrs.GetValue("icon"),
								flow = attrs.GetValue("moveMents"),
								valueType = new List<valueType>(),
								attr = new List<pAttribute>(),
								attrValue = new List<int>()
							};
							newBuff.level.Add(newBuffLevel);
							XmlData.buffTemplate.Add(id, newBuff);
						}
					}
					else
					{
						if (name == "attribute")
						{
							// Attribute rows extend the last level added for id. If buff 5 appears
							// twice and an attribute row follows, that attribute goes on level[1].
							// The valueType, attr and attrValue lists stay parallel, one entry per
							// row.
							XmlData.s_buffTemplate ownerBuff = XmlData.buffTemplate[id];
							XmlData.s_buffTemplate_Basic lastLevel = ownerBuff.level[ownerBuff.level.Count - 1];
							valueType attrValueType = (valueType)((byte)Enum.Parse(typeof(valueType), attrs.GetValue("attributeValueType")));
							pAttribute attrId = (pAttribute)((byte)Enum.Parse(typeof(pAttribute), attrs.GetValue("attributeId")));
							int attrValue = int.Parse(attrs.GetValue("attributeValue"));
							lastLevel.valueType.Add(attrValueType);
							lastLevel.attr.Add(attrId);
							lastLevel.attrValue.Add(attrValue);
						}
					}
					break;
				}
				case "questTemplate":
				case "runCycleQuestTemplate":
				case "awardQuestTemplate":
				case "legendQuestTemplate":
				case "mercenaryQuestTemplate":
				{
					// Five quest tables share XmlData.questTemplate, so their ids must not
					// overlap. A quest row creates the entry, sets id, and prepares the limit map
					// and target list. The limit, rewards, target and rewardItem rows that follow
					// all update that entry.
					if (name == "quest")
					{
						id = int.Parse(attrs.GetValue("id"));
						XmlData.s_questTemplate quest = new XmlData.s_questTemplate();
						// Each TryParse field here is optional and becomes 0 when missing or
						// invalid. label and type are required.
						int.TryParse(attrs.GetValue("startNpc"), out quest.startNpc);
						int.TryParse(attrs.GetValue("startScene"), out quest.startNpcScene);
						int.TryParse(attrs.GetValue("endNpc"), out quest.endNpc);
						int.TryParse(attrs.GetValue("endScene"), out quest.endNpcScene);
						int.TryParse(attrs.GetValue("startDialogue"), out quest.startTalk);
						int.TryParse(attrs.GetValue("endDialogue"), out quest.endTalk);
						int.TryParse(attrs.GetValue("durDialogue"), out quest.middleTalk);
						int.TryParse(attrs.GetValue("about"), out quest.about);
						int.TryParse(attrs.GetValue("name"), out quest.name);
						int.TryParse(attrs.GetValue("TheTaskOfTracking"), out quest.beforeTrack);
						int.TryParse(attrs.GetValue("ATargetTracking"), out quest.endTrack);
						quest.label = (questLabel)((byte)int.Parse(attrs.GetValue("label")));
						quest.type = (questType)byte.Parse(attrs.GetValue("type"));
						quest.limit = new Dictionary<questLimitType, int>();
						quest.target = new List<XmlData.s_questTemplate_target>();
						XmlData.questTemplate.Add(id, quest);
					}
					else
					{
						if (name == "limit")
						{
							// Only the first limit of each type is kept. A later row with the same
							// limitType is ignored instead of throwing.
							if (!XmlData.questTemplate[id].limit.ContainsKey((questLimitType)byte.Parse(attrs.GetValue("limitType"))))
							{
								XmlData.questTemplate[id].limit.Add((questLimitType)byte.Parse(attrs.GetValue("limitType")), int.Parse(attrs.GetValue("limitValue")));
							}
						}
						else
						{
							if (name == "rewards")
							{
								// money and exp are set on a copy that is stored back under id,
								// which keeps the change when the record is a value type.
								XmlData.s_questTemplate rewardsQuest = XmlData.questTemplate[id];
								rewardsQuest.money = int.Parse(attrs.GetValue("rewardMoney"));
								rewardsQuest.exp = int.Parse(attrs.GetValue("rewardExp"));
								XmlData.questTemplate[id] = rewardsQuest;
							}
							else
							{
								if (name == "target")
								{
									// targetCount must fit a byte, 0 to 255. targetScene is
									// optional and defaults to 0. The target list is shared by
									// reference, so adding through the indexer reaches the stored
									// quest.
									XmlData.s_questTemplate_target questTarget = new XmlData.s_questTemplate_target
									{
										id = int.Parse(attrs.GetValue("targetId")),
										max = byte.Parse(attrs.GetValue("targetCount"))
									};
									int.TryParse(attrs.GetValue("targetScene"), out questTarget.scene);
									XmlData.questTemplate[id].target.Add(questTarget);
								}
								else
								{
									if (name == "rewardItem")
									{
										// New lists are created on every rewardItem row, so a
										// second such row for the same quest replaces the first
										// instead of extending it.
										XmlData.s_questTemplate rewardItemQuest = XmlData.questTemplate[id];
										rewardItemQuest.reward_Type = (rewardType)byte.Parse(attrs.GetValue("rewardItemType"));
										rewardItemQuest.reward_ID = new List<int>();
										rewardItemQuest.reward_Count = new List<byte>();
										rewardItemQuest.reward_Quality = new List<Quality>();
										// rewardItemId is a comma list whose entries are either id
										// or id-quality, and rewardItemCount gives the counts at
										// the same positions. For 3001-4,3002 with counts 1,5 the
										// result is ids [3001, 3002], qualities [4, WHITE] and
										// counts [1, 5]. The count list must be at least as long
										// as the id list.
										string[] rewardItemIds = attrs.GetValue("rewardItemId").Split(new char[]{','});
										string[] rewardItemCounts = attrs.GetValue("rewardItemCount").Split(new char[]{','});
										for (int i = 0; i < rewardItemIds.Length; i++)
										{
											string[] rewardParts = rewardItemIds[i].Split(new char[]{'-'});
											rewardItemQuest.reward_ID.Add(int.Parse(rewardParts[0]));
											if (rewardParts.Length == 2)
											{
												rewardItemQuest.reward_Quality.Add((Quality)byte.Parse(rewardParts[1]));
											}
											else
											{
												rewardItemQuest.reward_Quality.Add(Quality.WHITE);
											}
											rewardItemQuest.reward_Count.Add(byte.Parse(rewardItemCounts[i]));
										}
										XmlData.questTemplate[id] = rewardItemQuest;
									}
								}
							}
						}
					}
					break;
				}
				case "pSkillTemplate":
				{
					// Passive skill rows share XmlData.skillTemplate with the skills rows above,
					// so an id already loaded by either table is handled as a further level of
					// that entry. Each row is one level: the first row for an id creates the name,
					// level, buffId and describe lists, and later rows append to them, with
					// effectId stored in buffId.
					if (name == "skill")
					{
						XmlData.s_skillTemplate pSkillTemplate = new XmlData.s_skillTemplate();
						int pSkillId = int.Parse(attrs.GetValue("id"));
						if (!XmlData.skillTemplate.ContainsKey(pSkillId))
						{
							pSkillTemplate.name = new List<int>();
							pSkillTemplate.level = new List<int>();
							pSkillTemplate.buffId = new List<int>();
							pSkillTemplate.describe = new List<int>();
							pSkillTemplate.name.Add(int.Parse(attrs.GetValue("name")));
							pSkillTemplate.icon = attrs.GetValue("icon");
							pSkillTemplate.level.Add(int.Parse(attrs.GetValue("level")));
							pSkillTemplate.buffId.Add(int.Parse(attrs.GetValue("effectId")));
							pSkillTemplate.describe.Add(int.Parse(attrs.GetValue("des")));
							XmlData.skillTemplate.Add(int.Parse(attrs.GetValue("id")), pSkillTemplate);
						}
						else
						{
							XmlData.skillTemplate[pSkillId].level.Add(int.Parse(attrs.GetValue("level")));
							XmlData.skillTemplate[pSkillId].buffId.Add(int.Parse(attrs.GetValue("effectId")));
							XmlData.skillTemplate[pSkillId].describe.Add(int.Parse(attrs.GetValue("des")));
							XmlData.skillTemplate[pSkillId].name.Add(int.Parse(attrs.GetValue("name")));
						}
					}
					break;
				}
				case "sellNpcTemplate":
				{
					if (name == "sellNpc")
					{
						// Goods are grouped by npcId in file order. The list for an NPC is created
						// on its first row.
						XmlData.s_shopTemplate goods = new XmlData.s_shopTemplate();
						goods.bMoneyType = byte.Parse(attrs.GetValue("moneyType"));
						goods.nGoodValue = int.Parse(attrs.GetValue("goodValue"));
						goods.nGoodId = int.Parse(attrs.GetValue("goodsId"));
						int sellNpcId = int.Parse(attrs.GetValue("npcId"));
						if (XmlData.shop.ContainsKey(sellNpcId))
						{
							XmlData.shop[sellNpcId].Add(goods);
						}
						else
						{
							List<XmlData.s_shopTemplate> goodsList = new List<XmlData.s_shopTemplate>();
							goodsList.Add(goods);
							XmlData.shop.Add(sellNpcId, goodsList);
						}
					}
					break;
				}
				case "skillLearnTemplate":
				{
					// Learning costs are grouped per skillId in file order, one entry per row.
					if (name == "learnExpend")
					{
						XmlData.s_skillLearnTemplate learnCost = new XmlData.s_skillLearnTemplate();
						learnCost.nExpend = int.Parse(attrs.GetValue("expend"));
						learnCost.bLimitLevel = byte.Parse(attrs.GetValue("limitLevel"));
						learnCost.bLevel = byte.Parse(attrs.GetValue("skillLevel"));
						learnCost.nExp = int.Parse(attrs.GetValue("expConsume"));
						int learnSkillId = int.Parse(attrs.GetValue("skillId"));
						if (XmlData.skillLearnTemplate.ContainsKey(learnSkillId))
						{
							XmlData.skillLearnTemplate[learnSkillId].Add(learnCost);
						}
						else
						{
							List<XmlData.s_skillLearnTemplate> learnCosts = new List<XmlData.s_skillLearnTemplate>();
							learnCosts.Add(learnCost);
							XmlData.skillLearnTemplate.Add(learnSkillId, learnCosts);
						}
					}
					break;
				}
				case "stoneTemplate":
				{
					// Stones start at use level 1, limited to players, with an empty attribute
					// map; the stone row that follows fills it.
					if (name == "item")
					{
						id = int.Parse(attrs.GetValue("id"));
						XmlData.s_itemTemplate stone = new XmlData.s_itemTemplate();
						stone.typeB = (Item_Btype)byte.Parse(attrs.GetValue("bType"));
						stone.typeS = byte.Parse(attrs.GetValue("sType"));
						byte stoneTypeT = 0;
						byte.TryParse(attrs.GetValue("tType"), out stoneTypeT);
						stone.uselevel = 1;
						stone.typeT = (Item_Ttype)stoneTypeT;
						stone.name = int.Parse(attrs.GetValue("name"));
						stone.sell = int.Parse(attrs.GetValue("sellMoney"));
						stone.quality = (Quality)byte.Parse(attrs.GetValue("quality"));
						stone.description = int.Parse(attrs.GetValue("description"));
						stone.icon = attrs.GetValue("icon");
						stone.useoc = ocType.NONE;
						stone.accumulate = int.Parse(attrs.GetValue("maxAccumulationNum"));
						stone.objectLimit = ItemLimitType.Player;
						stone.attr = new Dictionary<pAttribute, int>();
						XmlData.itemTemplate.Add(id, stone);
					}
					else
					{
						if (name == "stone")
						{
							// stoneLevel is stored in nEffectId, and each stone row adds one
							// attribute. A repeated attribute id for the same stone throws.
							XmlData.s_itemTemplate storedStone = XmlData.itemTemplate[id];
							storedStone.nEffectId = int.Parse(attrs.GetValue("stoneLevel"));
							storedStone.attr.Add((pAttribute)byte.Parse(attrs.GetValue("stoneAttribute")), int.Parse(attrs.GetValue("stoneValue")));
							XmlData.itemTemplate[id] = storedStone;
						}
					}
					break;
				}
				case "collectTemplate":
				{
					// getItem is a |-list whose entries keep only the part before the first colon
					// as an item id. Unlike map drops, repeated ids are kept, so 501:2|502:1|501:4
					// gives [501, 502, 501]. The record is keyed by npcId.
					XmlData.s_collectTemplate s_collectTemplate = new XmlData.s_collectTemplate();
					s_collectTemplate.level = int.Parse(attrs.GetValue("skillLevel"));
					s_collectTemplate.type = (liveSKillSubType)byte.Parse(attrs.GetValue("type"));
					s_collectTemplate.workRatio = float.Parse(attrs.GetValue("workRatio"));
					string[] getItems = attrs.GetValue("getItem").Split(new char[]{'|'});
					s_collectTemplate.itemIDList = new List<int>();
					for (int i = 0; i < getItems.Length; i++)
					{
						string[] getItemParts = getItems[i].Split(new char[]{':'});
						s_collectTemplate.itemIDList.Add(int.Parse(getItemParts[0]));
					}
					XmlData.collectTemplate.Add(int.Parse(attrs.GetValue("npcId")), s_collectTemplate);
					break;
				}
				case "materialTemplate":
				{
					// Material rows are keyed directly from their id attribute and do not update
					// id. value is optional and goes into nEffectId, becoming 0 when missing.
					if (name == "item")
					{
						XmlData.s_itemTemplate material = new XmlData.s_itemTemplate();
						material.typeB = (Item_Btype)byte.Parse(attrs.GetValue("bType"));
						material.typeS = byte.Parse(attrs.GetValue("sType"));
						byte materialTypeT = 0;
						byte.TryParse(attrs.GetValue("tType"), out materialTypeT);
						material.typeT = (Item_Ttype)materialTypeT;
						material.name = int.Parse(attrs.GetValue("name"));
						material.sell = int.Parse(attrs.GetValue("sellMoney"));
						material.quality = (Quality)byte.Parse(attrs.GetValue("quality"));
						material.accumulate = int.Parse(attrs.GetValue("maxAccumulationNum"));
						material.description = int.Parse(attrs.GetValue("description"));
						material.icon = attrs.GetValue("icon");
						material.accumulate = int.Parse(attrs.GetValue("maxAccumulationNum"));
						material.uselevel = 1;
						int.TryParse(attrs.GetValue("value"), out material.nEffectId);
						XmlData.itemTemplate.Add(int.Parse(attrs.GetValue("id")), material);
					}
					break;
				}
				case "liveSkillTemplate":
				{
					// Rows are grouped by subType. The first row sets icon, type, name, cost and
					// ps, and every later row appends another title, maxExp and playerLevel, so
					// those three lists grow together, one entry per row. expend is optional and
					// gives cost 0 when missing.
					liveSKillSubType liveSKillSubType = (liveSKillSubType)byte.Parse(attrs.GetValue("subType"));
					if (XmlData.liveSkillTemplate.ContainsKey(liveSKillSubType))
					{
						XmlData.liveSkillTemplate[liveSKillSubType].title.Add(int.Parse(attrs.GetValue("title")));
						XmlData.liveSkillTemplate[liveSKillSubType].maxExp.Add(int.Parse(attrs.GetValue("maxExp")));
						XmlData.liveSkillTemplate[liveSKillSubType].limitLevel.Add(int.Parse(attrs.GetValue("playerLevel")));
					}
					else
					{
						XmlData.s_liveSkillTemplate s_liveSkillTemplate = new XmlData.s_liveSkillTemplate();
						s_liveSkillTemplate.icon = attrs.GetValue("ICON");
						s_liveSkillTemplate.type = (liveSKillType)byte.Parse(attrs.GetValue("type"));
						s_liveSkillTemplate.name = int.Parse(attrs.GetValue("skillName"));
						int.TryParse(attrs.GetValue("expend"), out s_liveSkillTemplate.cost);
						s_liveSkillTemplate.title = new List<int>();
						s_liveSkillTemplate.title.Add(int.Parse(attrs.GetValue("title")));
						s_liveSkillTemplate.maxExp = new List<int>();
						s_liveSkillTemplate.maxExp.Add(int.Parse(attrs.GetValue("maxExp")));
						s_liveSkillTemplate.limitLevel = new List<int>();
						s_liveSkillTemplate.limitLevel.Add(int.Parse(attrs.GetValue("playerLevel")));
						s_liveSkillTemplate.ps = int.Parse(attrs.GetValue("ps"));
						XmlData.liveSkillTemplate.Add(liveSKillSubType, s_liveSkillTemplate);
					}
					break;
				}
				case "productionItemTemplate":
				{
					// A productionItem row sets id so that the recipe rows after it can add
					// ingredients. rid[i] and num[i] describe one ingredient, and num values must
					// fit a byte.
					if (name == "productionItem")
					{
						XmlData.s_productionItemTemp s_productionItemTemp = new XmlData.s_productionItemTemp();
						s_productionItemTemp.outid = int.Parse(attrs.GetValue("outItem"));
						s_productionItemTemp.level = int.Parse(attrs.GetValue("level"));
						s_productionItemTemp.type = (liveSKillSubType)byte.Parse(attrs.GetValue("type"));
						id = int.Parse(attrs.GetValue("id"));
						s_productionItemTemp.rid = new List<int>();
						s_productionItemTemp.num = new List<byte>();
						s_productionItemTemp.up = new Dictionary<int, List<byte>>();
						s_productionItemTemp.gold = int.Parse(attrs.GetValue("gold"));
						// outItemQuality is a ;-list of key:v1,v2,... entries, each value a byte.
						// 1:10,20;2:30 gives up = {1: [10, 20], 2: [30]}. A repeated key throws,
						// and without the attribute up stays empty.
						string outItemQuality = attrs.GetValue("outItemQuality");
						if (outItemQuality != null)
						{
							string[] qualityEntries = outItemQuality.Split(new char[]{';'});
							for (int i = 0; i < qualityEntries.Length; i++)
							{
								string[] qualityParts = qualityEntries[i].Split(new char[]{':'});
								int qualityKey = int.Parse(qualityParts[0]);
								string[] qualityValueParts = qualityParts[1].Split(new char[]{','});
								List<byte> qualityValues = new List<byte>();
								for (int j = 0; j < qualityValueParts.Length; j++)
								{
									qualityValues.Add(byte.Parse(qualityValueParts[j]));
								}
								s_productionItemTemp.up.Add(qualityKey, qualityValues);
							}
						}
						XmlData.productionItemTemp.Add(id, s_productionItemTemp);
					}
					else
					{
						if (name == "recipe")
						{
							XmlData.productionItemTemp[id].rid.Add(int.Parse(attrs.GetValue("recipeItem")));
							XmlData.productionItemTemp[id].num.Add(byte.Parse(attrs.GetValue("recipeNum")));
						}
					}
					break;
				}
				case "equipmentQualitys":
				{
					// One row per quality level, keyed by the quality byte. A repeated quality
					// throws.
					Quality equipQuality = (Quality)byte.Parse(attrs.GetValue("equipmentQuality"));
					XmlData.s_equipmentQuality qualityFix = new XmlData.s_equipmentQuality
					{
						basic = float.Parse(attrs.GetValue("baseAttFix")),
						durable = float.Parse(attrs.GetValue("durableFix"))
					};
					XmlData.equipmentQuality.Add(equipQuality, qualityFix);
					break;
				}
				case "cycleQuestTemplate":
				{
					XmlData.s_cycleQuestTemplate s_cycleQuestTemplate = new XmlData.s_cycleQuestTemplate();
					s_cycleQuestTemplate.id = int.Parse(attrs.GetValue("ID"));
					s_cycleQuestTemplate.Type = int.Parse(attrs.GetValue("type"));
					s_cycleQuestTemplate.Title = int.Parse(attrs.GetValue("Title"));
					s_cycleQuestTemplate.Label = attrs.GetValue("Label");
					s_cycleQuestTemplate.Lv = int.Parse(attrs.GetValue("level"));
					s_cycleQuestTemplate.Descirbe = int.Parse(attrs.GetValue("Describe"));
					s_cycleQuestTemplate.DateDescribe = int.Parse(attrs.GetValue("DateDescirbe"));
					s_cycleQuestTemplate.DailyLimit = int.Parse(attrs.GetValue("loopCount"));
					// StartDate is required. When the UIDataShare helper returns null, indexing it throws,
					// unlike the other date fields, which fall back to DateTime.MinValue.
					List<int> dateTimeParts = UIDataShare.DateToInt(attrs.GetValue("StartDate"));
					s_cycleQuestTemplate.StartDate = new DateTime(dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					dateTimeParts = UIDataShare.DateToInt(attrs.GetValue("EndDate"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.EndDate = new DateTime(dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.EndDate = DateTime.MinValue;
					}
					// Each time is built on 1 January of year 1, so only hour, minute and second
					// matter, taken from the helper's result in that order. The DateTime
					// constructor throws for values out of range, such as hour 24.
					dateTimeParts = UIDataShare.TimeToInt(attrs.GetValue("StartTime1"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.StartTime1 = new DateTime(1, 1, 1, dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.StartTime1 = DateTime.MinValue;
					}
					dateTimeParts = UIDataShare.TimeToInt(attrs.GetValue("EndTime1"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.EndTime1 = new DateTime(1, 1, 1, dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.EndTime1 = DateTime.MinValue;
					}
					dateTimeParts = UIDataShare.TimeToInt(attrs.GetValue("StartTime2"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.StartTime2 = new DateTime(1, 1, 1, dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.StartTime2 = DateTime.MinValue;
					}
					dateTimeParts = UIDataShare.TimeToInt(attrs.GetValue("EndTime2"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.EndTime2 = new DateTime(1, 1, 1, dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.EndTime2 = DateTime.MinValue;
					}
					dateTimeParts = UIDataShare.TimeToInt(attrs.GetValue("StartTime3"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.StartTime3 = new DateTime(1, 1, 1, dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.StartTime3 = DateTime.MinValue;
					}
					dateTimeParts = UIDataShare.TimeToInt(attrs.GetValue("EndTime3"));
					if (dateTimeParts != null)
					{
						s_cycleQuestTemplate.EndTime3 = new DateTime(1, 1, 1, dateTimeParts[0], dateTimeParts[1], dateTimeParts[2]);
					}
					else
					{
						s_cycleQuestTemplate.EndTime3 = DateTime.MinValue;
					}
					// RewardItem is a |-list of item ids. When the attribute is missing or empty
					// the list is never assigned.
					string cycleRewardItem = attrs.GetValue("RewardItem");
					if (cycleRewardItem != null && !cycleRewardItem.Equals(string.Empty))
					{
						string[] cycleRewardIds = cycleRewardItem.Split(new char[]{'|'});
						s_cycleQuestTemplate.RewardItem = new List<int>();
						for (int i = 0; i < cycleRewardIds.Length; i++)
						{
							s_cycleQuestTemplate.RewardItem.Add(int.Parse(cycleRewardIds[i]));
						}
					}
					// A repeated ID is skipped without error, so the first row wins.
					if (!XmlData.cycleQuestTemplate.ContainsKey(s_cycleQuestTemplate.id))
					{
						XmlData.cycleQuestTemplate.Add(s_cycleQuestTemplate.id, s_cycleQuestTemplate);
					}
					break;
				}
				case "questBaseAward":
				{
					// Each list starts with a 0 placeholder, so the n-th row for an id lands at
					// index n. Rows 100 and 200 for id 7 give [0, 100, 200]. The value is read
					// from the baseArawd attribute.
					id = int.Parse(attrs.GetValue("id"));
					int baseAward = int.Parse(attrs.GetValue("baseArawd"));
					if (XmlData.questBaseAward.ContainsKey(id))
					{
						XmlData.questBaseAward[id].Add(baseAward);
					}
					else
					{
						List<int> baseAwards = new List<int>();
						baseAwards.Add(0);
						baseAwards.Add(baseAward);
						XmlData.questBaseAward.Add(id, baseAwards);
					}
					break;
				}
				case "systemNoticeTemplate":
				{
					id = int.Parse(attrs.GetValue("Message"));
					XmlData.s_systemNoticeTemplate s_systemNoticeTemplate = new XmlData.s_systemNoticeTemplate();
					s_systemNoticeTemplate.level = byte.Parse(attrs.GetValue("Level"));
					s_systemNoticeTemplate.type = byte.Parse(attrs.GetValue("Type"));
					XmlData.systemNoticeTemplate.Add(id, s_systemNoticeTemplate);
					break;
				}
				case "announcementTemplate":
				{
					// Every row overwrites the single announcement text, so only the last row's
					// content remains.
					XmlData.announcementTemplate.about = attrs.GetValue("content");
					break;
				}
				case "sensitiveWords":
				{
					// Words containing + go to SomeSensitiveWords and all others to
					// SensitiveWords. The word is stored as written, + included.
					string word = attrs.GetValue("word");
					if (word.IndexOf('+') == -1)
					{
						XmlData.SensitiveWords.Add(word);
					}
					else
					{
						XmlData.SomeSensitiveWords.Add(word);
					}
					break;
				}
				case "decomposeTemplate":
				{
					// Decompose rows, like the strengthen rows below, go into a plain list in file
					// order with no key, so repeated rows are all kept.
					XmlData.s_decomposeTemplate s_decomposeTemplate = new XmlData.s_decomposeTemplate();
					s_decomposeTemplate.equipLevel = int.Parse(attrs.GetValue("equipLevel"));
					s_decomposeTemplate.quality = (Quality)((byte)int.Parse(attrs.GetValue("quality")));
					s_decomposeTemplate.type = (equipType)((byte)int.Parse(attrs.GetValue("equipmentType")));
					s_decomposeTemplate.baseItem = int.Parse(attrs.GetValue("baseItem"));
					s_decomposeTemplate.baseSize = int.Parse(attrs.GetValue("baseSize"));
					s_decomposeTemplate.extItem = int.Parse(attrs.GetValue("extItem"));
					s_decomposeTemplate.extSize = int.Parse(attrs.GetValue("extSize"));
					s_decomposeTemplate.extRatio = float.Parse(attrs.GetValue("extValue"));
					XmlData.decomposeTemplate.Add(s_decomposeTemplate);
					break;
				}
				case "strengthenTemplate":
				{
					XmlData.s_strengthenTemplate s_strengthenTemplate = new XmlData.s_strengthenTemplate();
					s_strengthenTemplate.equipmentParts = (equipType)((byte)int.Parse(attrs.GetValue("equipmentParts")));
					s_strengthenTemplate.strengthenLevel = int.Parse(attrs.GetValue("strengthenLevel"));
					s_strengthenTemplate.strengthenEffect = float.Parse(attrs.GetValue("strengthenEffect"));
					s_strengthenTemplate.strengthenMoney = int.Parse(attrs.GetValue("strengthenMoney"));
					s_strengthenTemplate.strengthenItem = int.Parse(attrs.GetValue("strengthenItem"));
					s_strengthenTemplate.itemNumber = int.Parse(attrs.GetValue("itemNumber"));
					s_strengthenTemplate.maxFrequency = int.Parse(attrs.GetValue("maxFrequency"));
					s_strengthenTemplate.critPro = float.Parse(attrs.GetValue("critPro"));
					XmlData.strengthenTemplate.Add(s_strengthenTemplate);
					break;
				}
				case "propertiesRewardTemplates":
				{
					// Each row needs all five pairs rewardProperties1..5 and rewardValue1..5,
					// built into two parallel lists. Rows are grouped by reward kind and then
					// keyed by rewardterms, and a repeated rewardterms within one kind throws.
					strengthenRewardType rewardKind = (strengthenRewardType)byte.Parse(attrs.GetValue("rewardTemplate"));
					XmlData.s_propertiesRewardTemplates_Basic s_propertiesRewardTemplates_Basic = new XmlData.s_propertiesRewardTemplates_Basic();
					s_propertiesRewardTemplates_Basic.rewardProperties = new List<pAttribute>();
					s_propertiesRewardTemplates_Basic.rewardValues = new List<int>();
					for (int i = 1; i <= 5; i++)
					{
						s_propertiesRewardTemplates_Basic.rewardProperties.Add((pAttribute)byte.Parse(attrs.GetValue("rewardProperties" + i)));
						s_propertiesRewardTemplates_Basic.rewardValues.Add(int.Parse(attrs.GetValue("rewardValue" + i)));
					}
					if (XmlData.propertiesRewardTemplates.ContainsKey(rewardKind))
					{
						XmlData.s_propertiesRewardTemplates storedRewards = XmlData.propertiesRewardTemplates[rewardKind];
						storedRewards.condition.Add(int.Parse(attrs.GetValue("rewardterms")), s_propertiesRewardTemplates_Basic);
					}
					else
					{
						XmlData.s_propertiesRewardTemplates newRewards = new XmlData.s_propertiesRewardTemplates();
						newRewards.condition = new Dictionary<int, XmlData.s_propertiesRewardTemplates_Basic>();
						newRewards.condition.Add(int.Parse(attrs.GetValue("rewardterms")), s_propertiesRewardTemplates_Basic);
						XmlData.propertiesRewardTemplates.Add(rewardKind, newRewards);
					}
					break;
				}
				case "onlineAward":
				case "activationAward":
				case "continuousLoginAward":
				{
					// The three award tables share this parsing and differ only in the key: time
					// for onlineAward, keyType for activationAward and day for
					// continuousLoginAward.
					XmlData.s_Award s_Award;
					s_Award = new XmlData.s_Award();
					s_Award.bindGold = int.Parse(attrs.GetValue("gold"));
					s_Award.bindMoney = int.Parse(attrs.GetValue("money"));
					s_Award.itemId = new List<int>();
					s_Award.itemNum = new List<int>();
					// Ids of 0 or less are dropped, and the count loop drops the count at the same
					// index, so the two lists stay aligned. itemId 101|0|103 with itemNum 2|9|4
					// gives ids [101, 103] and counts [2, 4]. itemNum must not have more entries
					// than itemId.
					string[] awardItemIds = attrs.GetValue("itemId").Split(new char[]{'|'});
					for (int i = 0; i < awardItemIds.Length; i++)
					{
						int awardItemId = int.Parse(awardItemIds[i]);
						if (awardItemId > 0)
						{
							s_Award.itemId.Add(awardItemId);
						}
					}
					string[] awardItemNums = attrs.GetValue("itemNum").Split(new char[]{'|'});
					for (int index = 0; index < awardItemNums.Length; index++)
					{
						int matchingItemId = int.Parse(awardItemIds[index]);
						if (matchingItemId > 0)
						{
							s_Award.itemNum.Add(int.Parse(awardItemNums[index]));
						}
					}
					if (ps == "onlineAward")
					{
						XmlData.onlineAward.Add(int.Parse(attrs.GetValue("time")), s_Award);
					}
					else
					{
						if (ps == "activationAward")
						{
							XmlData.activationAward.Add(int.Parse(attrs.GetValue("keyType")), s_Award);
						}
						else
						{
							if (ps == "continuousLoginAward")
							{
								XmlData.continuousLoginAward.Add(int.Parse(attrs.GetValue("day")), s_Award);
							}
						}
					}
					break;
				}
				case "expTemplate":
				{
					// Experience values are appended in file order, so each value's position in
					// the list is its row index.
					XmlData.expTemplate.Add(int.Parse(attrs.GetValue("exp")));
					break;
				}
				case "petExp":
				{
					// Same ordering rule as expTemplate, into the pet list.
					XmlData.petExp.Add(int.Parse(attrs.GetValue("exp")));
					break;
				}
				case "petAdvanced":
				{
					XmlData.s_petAdvance s_petAdvance = new XmlData.s_petAdvance();
					// basePro is scaled by 100 and the int cast truncates toward zero, so 0.5
					// becomes 50 and 0.125 becomes 12.
					s_petAdvance.ratio = (int)(float.Parse(attrs.GetValue("basePro")) * 100f);
					s_petAdvance.costItem = int.Parse(attrs.GetValue("costItemId"));
					s_petAdvance.costNum = int.Parse(attrs.GetValue("costItemNum"));
					s_petAdvance.costGold = int.Parse(attrs.GetValue("costValue"));
					s_petAdvance.level = int.Parse(attrs.GetValue("level"));
					XmlData.petAdvance.Add(int.Parse(attrs.GetValue("curQualityLv")), s_petAdvance);
					break;
				}
				case "petGridOpen":
				{
					// A gridOpen row appends a grid to the list for its gridType and keeps the
					// type in id. The gridOpenTerm rows after it fill in the last grid added.
					if (name == "gridOpen")
					{
						id = int.Parse(attrs.GetValue("gridType"));
						if (XmlData.petGridOpen.ContainsKey((OpenGridType)id))
						{
							XmlData.s_petGridOpen storedGridOpen = XmlData.petGridOpen[(OpenGridType)id];
							XmlData.s_petGridOpen_Basic grid = new XmlData.s_petGridOpen_Basic();
							grid.status = byte.Parse(attrs.GetValue("status"));
							storedGridOpen.gridIndex.Add(grid);
						}
						else
						{
							XmlData.s_petGridOpen newGridOpen = new XmlData.s_petGridOpen();
							newGridOpen.gridIndex = new List<XmlData.s_petGridOpen_Basic>();
							XmlData.s_petGridOpen_Basic firstGrid = new XmlData.s_petGridOpen_Basic();
							firstGrid.status = byte.Parse(attrs.GetValue("status"));
							newGridOpen.gridIndex.Add(firstGrid);
							XmlData.petGridOpen.Add((OpenGridType)id, newGridOpen);
						}
					}
					else
					{
						if (name == "gridOpenTerm")
						{
							List<XmlData.s_petGridOpen_Basic> gridIndex = XmlData.petGridOpen[(OpenGridType)id].gridIndex;
							XmlData.s_petGridOpen_Basic lastGrid = gridIndex[gridIndex.Count - 1];
							// order picks which unlock condition the row fills: 1 sets level and
							// gold, 2 sets level and money, 3 sets level, item and item count. Any
							// other order writes the grid back unchanged.
							byte order = byte.Parse(attrs.GetValue("order"));
							if (order == 1)
							{
								lastGrid.level_one = byte.Parse(attrs.GetValue("level"));
								lastGrid.gold_one = int.Parse(attrs.GetValue("gold"));
							}
							else if (order == 2)
							{
								lastGrid.level_two = byte.Parse(attrs.GetValue("level"));
								lastGrid.money_two = int.Parse(attrs.GetValue("money"));
							}
							else if (order == 3)
							{
								lastGrid.level_three = byte.Parse(attrs.GetValue("level"));
								lastGrid.item_three = int.Parse(attrs.GetValue("itemId"));
								lastGrid.itemNum_three = byte.Parse(attrs.GetValue("itemNum"));
							}
							// The grid was copied out of the list, so it is stored back at the
							// same index. This keeps the changes when the grid is a value type.
							gridIndex[gridIndex.Count - 1] = lastGrid;
						}
					}
					break;
				}
				case "petTrain":
				{
					XmlData.s_petTrain s_petTrain = new XmlData.s_petTrain();
					s_petTrain.baseExp = int.Parse(attrs.GetValue("baseTrainExp"));
					s_petTrain.baseCostType = byte.Parse(attrs.GetValue("baseTrainCost"));
					s_petTrain.baseCostValue = int.Parse(attrs.GetValue("baseTrainValueValue"));
					s_petTrain.sthExp = int.Parse(attrs.GetValue("sthTrainExp"));
					s_petTrain.sthCostType = byte.Parse(attrs.GetValue("sthTrainValueCost"));
					s_petTrain.sthCostValue = int.Parse(attrs.GetValue("sthTrainValue"));
					s_petTrain.cd = int.Parse(attrs.GetValue("cdTime"));
					XmlData.petTrain.Add(int.Parse(attrs.GetValue("currentLevel")), s_petTrain);
					break;
				}
				case "levelFix":
				{
					XmlData.s_levelFix s_levelFix;
					s_levelFix = new XmlData.s_levelFix();
					s_levelFix.hitFix = float.Parse(attrs.GetValue("hitFix"));
					s_levelFix.dodgeFix = float.Parse(attrs.GetValue("dodgeFix"));
					s_levelFix.criticalFix = float.Parse(attrs.GetValue("criticalFix"));
					s_levelFix.tenacityFix = float.Parse(attrs.GetValue("tenacityFix"));
					XmlData.levelFix.Add(int.Parse(attrs.GetValue("level")), s_levelFix);
					break;
				}
				case "promotePetQualityTemplate":
				{
					XmlData.s_promotePetQualityTemplate s_promotePetQualityTemplate = new XmlData.s_promotePetQualityTemplate();
					s_promotePetQualityTemplate.itemID = int.Parse(attrs.GetValue("costItemId"));
					s_promotePetQualityTemplate.num = int.Parse(attrs.GetValue("costItemNum"));
					s_promotePetQualityTemplate.money = int.Parse(attrs.GetValue("costValue"));
					XmlData.promotePetQualityTemplate.Add(int.Parse(attrs.GetValue("qualityLv")), s_promotePetQualityTemplate);
					break;
				}
				case "teamKey":
				{
					// teamKey is a list of type and index-list pairs rather than a dictionary, so
					// types keep the order in which they first appear. A linear search finds the
					// pair for this type and adds the index to its list. The list is a reference,
					// so adding through Value updates the stored pair. A type not seen before gets
					// a new pair.
					int teamType = int.Parse(attrs.GetValue("type"));
					int teamIndex = int.Parse(attrs.GetValue("index"));
					bool found = false;
					for (int i = 0; i < XmlData.teamKey.Count; i++)
					{
						if (XmlData.teamKey[i].Key == teamType)
						{
							found = true;
							XmlData.teamKey[i].Value.Add(teamIndex);
							break;
						}
					}
					if (!found)
					{
						List<int> teamIndexes = new List<int>();
						teamIndexes.Add(teamIndex);
						XmlData.teamKey.Add(new KeyValuePair<int, List<int>>(teamType, teamIndexes));
					}
					break;
				}
				case "extractConsume":
				{
					XmlData.s_extractConsume s_extractConsume = new XmlData.s_extractConsume();
					// Appended in file order. The item count is read from the itenNum attribute.
					s_extractConsume.type = (MoneyType)((byte)int.Parse(attrs.GetValue("consumeType")));
					s_extractConsume.value = int.Parse(attrs.GetValue("consumeValue"));
					s_extractConsume.itemID = int.Parse(attrs.GetValue("itemId"));
					s_extractConsume.itemNum = int.Parse(attrs.GetValue("itenNum"));
					XmlData.extractConsume.Add(s_extractConsume);
					break;
				}
				case "guildUpTemplate":
				{
					XmlData.s_guildUpTemplate s_guildUpTemplate = new XmlData.s_guildUpTemplate();
					s_guildUpTemplate.maxNum = int.Parse(attrs.GetValue("guildNum"));
					s_guildUpTemplate.level = int.Parse(attrs.GetValue("playerLv"));
					s_guildUpTemplate.cost = int.Parse(attrs.GetValue("cost"));
					XmlData.guildUpTemplate.Add(int.Parse(attrs.GetValue("guildLv")), s_guildUpTemplate);
					break;
				}
				case "guideTemplate":
				{
					XmlData.guideTemplate.Add(attrs.GetValue("contens"));
					break;
				}
				case "rankAddQua":
				{
					XmlData.s_rankAddQua rankQua = new XmlData.s_rankAddQua
					{
						lvlimit = int.Parse(attrs.GetValue("lvlimit")),
						attr = float.Parse(attrs.GetValue("attribute")),
						maxExp = int.Parse(attrs.GetValue("addexp")),
						itemID = int.Parse(attrs.GetValue("itemid")),
						itemNum = int.Parse(attrs.GetValue("num")),
						costGold = int.Parse(attrs.GetValue("costValue"))
					};
					XmlData.rankAddQua.Add(byte.Parse(attrs.GetValue("rankLv")), rankQua);
					break;
				}
				case "refreshQuality":
				{
					XmlData.s_refreshQuality s_refreshQuality = new XmlData.s_refreshQuality();
					s_refreshQuality.itemID = int.Parse(attrs.GetValue("itemId"));
					s_refreshQuality.num = int.Parse(attrs.GetValue("itemNum"));
					s_refreshQuality.HPoint = float.Parse(attrs.GetValue("rate"));
					XmlData.refreshQuality.Add((Quality)((byte)int.Parse(attrs.GetValue("qualityLv"))), s_refreshQuality);
					break;
				}
				case "honestRoadTemplate":
				{
					XmlData.s_honestRoadTemplate s_honestRoadTemplate = new XmlData.s_honestRoadTemplate();
					s_honestRoadTemplate.id = int.Parse(attrs.GetValue("floorId"));
					s_honestRoadTemplate.limit = new Dictionary<limitType, int>();
					// Each floor holds exactly one limit, from limitType and limitValue.
					s_honestRoadTemplate.limit.Add((limitType)((byte)int.Parse(attrs.GetValue("limitType"))), int.Parse(attrs.GetValue("limitValue")));
					s_honestRoadTemplate.mapId = int.Parse(attrs.GetValue("mapId"));
					s_honestRoadTemplate.reward = new List<int>();
					// tips is parsed only when it contains a comma, so a single id such as 5
					// leaves reward empty while 5,6 gives [5, 6].
					string tips = attrs.GetValue("tips");
					if (tips != null && tips.Contains(","))
					{
						string[] honestRewardIds = tips.Split(new char[]{','});
						for (int i = 0; i < honestRewardIds.Length; i++)
						{
							s_honestRoadTemplate.reward.Add(int.Parse(honestRewardIds[i]));
						}
					}
					// A repeated floorId is logged and skipped instead of throwing, so the first
					// row wins.
					if (XmlData.honestRoadTemplate.ContainsKey(s_honestRoadTemplate.id))
					{
						Debug.Log("honestRoadTemplate same key :" + s_honestRoadTemplate.id);
					}
					else
					{
						XmlData.honestRoadTemplate.Add(s_honestRoadTemplate.id, s_honestRoadTemplate);
					}
					break;
				}
				case "roleStatusTemplate":
				{
					XmlData.s_roleStatusTemplate s_roleStatusTemplate = new XmlData.s_roleStatusTemplate();
					s_roleStatusTemplate.icon = attrs.GetValue("icon");
					s_roleStatusTemplate.name = int.Parse(attrs.GetValue("buffName"));
					s_roleStatusTemplate.ps = int.Parse(attrs.GetValue("des"));
					XmlData.roleStatusTemplate.Add(int.Parse(attrs.GetValue("buffId")), s_roleStatusTemplate);
					break;
				}
				case "mercenaryTemplate":
				{
					// Every mercenary stat is parsed as an integer, and the entry is keyed by the
					// ID attribute.
					XmlData.s_mercenaryTemplate s_mercenaryTemplate = new XmlData.s_mercenaryTemplate();
					s_mercenaryTemplate.bwh = attrs.GetValue("bwh");
					s_mercenaryTemplate.combat = int.Parse(attrs.GetValue("combat"));
					s_mercenaryTemplate.employPrice = int.Parse(attrs.GetValue("employPrice"));
					s_mercenaryTemplate.employTimes = int.Parse(attrs.GetValue("employTimes"));
					s_mercenaryTemplate.headImg = attrs.GetValue("headImg");
					s_mercenaryTemplate.Job = (ocType)((byte)int.Parse(attrs.GetValue("Job")));
					s_mercenaryTemplate.Level = int.Parse(attrs.GetValue("Level"));
					s_mercenaryTemplate.mAtk = int.Parse(attrs.GetValue("mAtk"));
					s_mercenaryTemplate.maxHP = int.Parse(attrs.GetValue("maxHP"));
					s_mercenaryTemplate.maxMp = int.Parse(attrs.GetValue("maxMp"));
					s_mercenaryTemplate.mDef = int.Parse(attrs.GetValue("mDef"));
					s_mercenaryTemplate.mode = attrs.GetValue("mode");
					s_mercenaryTemplate.name = int.Parse(attrs.GetValue("name"));
					s_mercenaryTemplate.pAtk = int.Parse(attrs.GetValue("pAtk"));
					s_mercenaryTemplate.pDef = int.Parse(attrs.GetValue("pDef"));
					s_mercenaryTemplate.quality = (Quality)((byte)int.Parse(attrs.GetValue("quality")));
					s_mercenaryTemplate.skill = attrs.GetValue("skill");
					s_mercenaryTemplate.speed = int.Parse(attrs.GetValue("speed"));
					XmlData.mercenaryTemplate.Add(int.Parse(attrs.GetValue("ID")), s_mercenaryTemplate);
					break;
				}
				case "mercenaryPetTemplate":
				{
					XmlData.s_mercenaryPetTemplate s_mercenaryPetTemplate = new XmlData.s_mercenaryPetTemplate();
					s_mercenaryPetTemplate.skill = attrs.GetValue("skill");
					XmlData.mercenaryPetTemplate.Add(int.Parse(attrs.GetValue("petTypeId")), s_mercenaryPetTemplate);
					break;
				}
				case "monsterBinTemplate":
				{
					// Stats are grouped by monType and then by level. A repeated level for the
					// same monster is ignored, so the first row wins.
					id = int.Parse(attrs.GetValue("monType"));
					int monsterLevel = int.Parse(attrs.GetValue("level"));
					XmlData.s_monsterBinTemplate_Basic s_monsterBinTemplate_Basic = new XmlData.s_monsterBinTemplate_Basic();
					s_monsterBinTemplate_Basic.hp = int.Parse(attrs.GetValue("maxHP"));
					s_monsterBinTemplate_Basic.mp = int.Parse(attrs.GetValue("maxMp"));
					s_monsterBinTemplate_Basic.pAtk = int.Parse(attrs.GetValue("pAtk"));
					s_monsterBinTemplate_Basic.mAtk = int.Parse(attrs.GetValue("mAtk"));
					s_monsterBinTemplate_Basic.pDef = int.Parse(attrs.GetValue("pDef"));
					s_monsterBinTemplate_Basic.mDef = int.Parse(attrs.GetValue("mDef"));
					s_monsterBinTemplate_Basic.speed = int.Parse(attrs.GetValue("speed"));
					if (XmlData.monsterBinTemplate.ContainsKey(id))
					{
						XmlData.s_monsterBinTemplate storedMonsterBin = XmlData.monsterBinTemplate[id];
						if (!storedMonsterBin.level.ContainsKey(monsterLevel))
						{
							storedMonsterBin.level.Add(monsterLevel, s_monsterBinTemplate_Basic);
						}
					}
					else
					{
						XmlData.s_monsterBinTemplate newMonsterBin = new XmlData.s_monsterBinTemplate();
						newMonsterBin.level = new Dictionary<int, XmlData.s_monsterBinTemplate_Basic>();
						newMonsterBin.level.Add(monsterLevel, s_monsterBinTemplate_Basic);
						XmlData.monsterBinTemplate.Add(id, newMonsterBin);
					}
					break;
				}
				case "treasureTemplate":
				{
					XmlData.s_treasureTemplate s_treasureTemplate = new XmlData.s_treasureTemplate();
					s_treasureTemplate.name = int.Parse(attrs.GetValue("treasureBoxChN"));
					s_treasureTemplate.prefab = attrs.GetValue("treasureModel");
					XmlData.treasureTemplate.Add(int.Parse(attrs.GetValue("treasureBoxIds")), s_treasureTemplate);
					break;
				}
				case "endlessChallenge":
				{
					XmlData.s_endlessChallenge s_endlessChallenge = new XmlData.s_endlessChallenge();
					s_endlessChallenge.exp = int.Parse(attrs.GetValue("exp"));
					s_endlessChallenge.gold = int.Parse(attrs.GetValue("gold"));
					XmlData.endlessChallenge.Add(int.Parse(attrs.GetValue("id")), s_endlessChallenge);
					break;
				}
				case "firstName_Man":
				{
					// The four name lists each collect one string per row, read from an attribute
					// named like its table, in file order.
					XmlData.firstName_Man.Add(attrs.GetValue("firstName_Man"));
					break;
				}
				case "lastName_Woman":
				{
					XmlData.lastName_Woman.Add(attrs.GetValue("lastName_Woman"));
					break;
				}
				case "lastName_Man":
				{
					XmlData.lastName_Man.Add(attrs.GetValue("lastName_Man"));
					break;
				}
				case "firstName_Woman":
				{
					XmlData.firstName_Woman.Add(attrs.GetValue("firstName_Woman"));
					break;
				}
				case "functionOpen":
				{
					XmlData.s_funtionOpen functionOpen = new XmlData.s_funtionOpen
					{
						conditionType = int.Parse(attrs.GetValue("conditionType")),
						conditionValue = int.Parse(attrs.GetValue("conditionValue")),
						Relevance = int.Parse(attrs.GetValue("Relevance"))
					};
					XmlData.functionOpen.Add(int.Parse(attrs.GetValue("functionType")), functionOpen);
					break;
				}
				case "materialCollectTemplate":
				{
					XmlData.s_materialCollectTemplate s_materialCollectTemplate = new XmlData.s_materialCollectTemplate();
					s_materialCollectTemplate.itemID = int.Parse(attrs.GetValue("itemId"));
					s_materialCollectTemplate.num = int.Parse(attrs.GetValue("needNum"));
					// baseExp is parsed as a long, so it may exceed the int range.
					s_materialCollectTemplate.exp = long.Parse(attrs.GetValue("baseExp"));
					XmlData.materialCollectTemplate.Add(int.Parse(attrs.GetValue("id")), s_materialCollectTemplate);
					break;
				}
				case "moneyTreeTemplate":
				{
					// A moneyTree row sets id. The cost row after it sets costType and costValue
					// on that entry, copied out and stored back under id.
					if (name == "moneyTree")
					{
						XmlData.s_moneyTreeTemplate moneyTree = new XmlData.s_moneyTreeTemplate();
						moneyTree.icon = attrs.GetValue("icon");
						moneyTree.info = int.Parse(attrs.GetValue("tips"));
						id = int.Parse(attrs.GetValue("id"));
						XmlData.moneyTreeTemplate.Add(id, moneyTree);
					}
					else
					{
						if (name == "cost")
						{
							XmlData.s_moneyTreeTemplate storedMoneyTree = XmlData.moneyTreeTemplate[id];
							storedMoneyTree.costType = (MoneyType)((byte)int.Parse(attrs.GetValue("costType")));
							storedMoneyTree.costValue = int.Parse(attrs.GetValue("costValue"));
							XmlData.moneyTreeTemplate[id] = storedMoneyTree;
						}
					}
					break;
				}
				case "questionsTemplate":
				{
					XmlData.s_questionsTemplate s_questionsTemplate = new XmlData.s_questionsTemplate();
					s_questionsTemplate.content = int.Parse(attrs.GetValue("content"));
					s_questionsTemplate.a = int.Parse(attrs.GetValue("a"));
					s_questionsTemplate.b = int.Parse(attrs.GetValue("b"));
					s_questionsTemplate.c = int.Parse(attrs.GetValue("c"));
					s_questionsTemplate.d = int.Parse(attrs.GetValue("d"));
					s_questionsTemplate.answer = int.Parse(attrs.GetValue("answer"));
					XmlData.questionsTemplate.Add(int.Parse(attrs.GetValue("id")), s_questionsTemplate);
					break;
				}
				case "trusteeshipbasis":
				{
					// The quintupleitem attribute feeds fiveitemMaxCount.
					XmlData.s_hangBasic hangBasic = new XmlData.s_hangBasic
					{
						exp = int.Parse(attrs.GetValue("exp")),
						maxtime = int.Parse(attrs.GetValue("maxtime")),
						awardtime = int.Parse(attrs.GetValue("awardtime")),
						doubleitem = int.Parse(attrs.GetValue("doubleitem")),
						fiveitemMaxCount = int.Parse(attrs.GetValue("quintupleitem"))
					};
					XmlData.hangBasic.Add(int.Parse(attrs.GetValue("id")), hangBasic);
					break;
				}
				case "award":
				{
					// itemid is read from the timeid attribute.
					XmlData.s_hangAward hangAward = new XmlData.s_hangAward
					{
						leveldown = int.Parse(attrs.GetValue("leveldown")),
						levelup = int.Parse(attrs.GetValue("levelup")),
						itemid = int.Parse(attrs.GetValue("timeid"))
					};
					XmlData.hangAward.Add(int.Parse(attrs.GetValue("id")), hangAward);
					break;
				}
				case "transmit":
				{
					// mapid and undergroundid are stored as strings, not parsed.
					XmlData.s_hangMap hangMap = new XmlData.s_hangMap
					{
						leveldown = int.Parse(attrs.GetValue("leveldown")),
						levelup = int.Parse(attrs.GetValue("levelup")),
						mapid = attrs.GetValue("mapid"),
						underid = attrs.GetValue("undergroundid")
					};
					XmlData.hangMap.Add(int.Parse(attrs.GetValue("id")), hangMap);
					break;
				}
				case "petBattleTemplate":
				{
					// Opening levels are grouped by gridType and then by gridIndex. Unlike most
					// tables, a repeated gridIndex overwrites the earlier value, so the last row
					// wins.
					byte battleGridIndex = byte.Parse(attrs.GetValue("gridIndex"));
					byte startOpenLevel = byte.Parse(attrs.GetValue("startOpenLevel"));
					byte battleGridType = byte.Parse(attrs.GetValue("gridType"));
					if (XmlData.petBattleTemplate.ContainsKey(battleGridType))
					{
						XmlData.s_petBattleTemplate storedPetBattle = XmlData.petBattleTemplate[battleGridType];
						if (storedPetBattle.open.ContainsKey(battleGridIndex))
						{
							storedPetBattle.open[battleGridIndex] = startOpenLevel;
						}
						else
						{
							storedPetBattle.open.Add(battleGridIndex, startOpenLevel);
						}
					}
					else
					{
						XmlData.s_petBattleTemplate newPetBattle = new XmlData.s_petBattleTemplate();
						newPetBattle.open = new Dictionary<byte, byte>();
						newPetBattle.open.Add(battleGridIndex, startOpenLevel);
						XmlData.petBattleTemplate.Add(battleGridType, newPetBattle);
					}
					break;
				}
				case "targetTemplate":
				{
					// A quest row creates the target entry and sets id. The target and rewardItem
					// rows that follow update that entry by copy and write-back.
					if (name == "quest")
					{
						XmlData.s_targetTemplate newTarget = new XmlData.s_targetTemplate();
						newTarget.name = int.Parse(attrs.GetValue("name"));
						newTarget.about = int.Parse(attrs.GetValue("about"));
						newTarget.icon = attrs.GetValue("icon");
						id = int.Parse(attrs.GetValue("id"));
						XmlData.targetTemplate.Add(id, newTarget);
					}
					else
					{
						if (name == "target")
						{
							XmlData.s_targetTemplate storedTarget = XmlData.targetTemplate[id];
							// targetCount is parsed as a short, so it must lie between -32768 and
							// 32767.
							storedTarget.targetCount = short.Parse(attrs.GetValue("targetCount"));
							XmlData.targetTemplate[id] = storedTarget;
						}
						else
						{
							if (name == "rewardItem")
							{
								XmlData.s_targetTemplate rewardTarget = XmlData.targetTemplate[id];
								// Reward ids and counts come from two separate comma lists matched
								// by position. A second rewardItem row for the same entry replaces
								// both lists.
								rewardTarget.rewardItemCount = new List<int>();
								rewardTarget.rewardItemId = new List<int>();
								string[] targetRewardValues = attrs.GetValue("rewardItemId").Split(new char[]{','});
								for (int i = 0; i < targetRewardValues.Length; i++)
								{
									int targetRewardId = int.Parse(targetRewardValues[i]);
									rewardTarget.rewardItemId.Add(targetRewardId);
								}
								targetRewardValues = attrs.GetValue("rewardItemCount").Split(new char[]{','});
								for (int i = 0; i < targetRewardValues.Length; i++)
								{
									int targetRewardCount = int.Parse(targetRewardValues[i]);
									rewardTarget.rewardItemCount.Add(targetRewardCount);
								}
								XmlData.targetTemplate[id] = rewardTarget;
							}
						}
					}
					break;
				}
				case "checkin":
				{
					XmlData.s_checkin s_checkin = new XmlData.s_checkin();
					s_checkin.awardid = int.Parse(attrs.GetValue("awardid"));
					s_checkin.genre = int.Parse(attrs.GetValue("genre"));
					s_checkin.parameter = int.Parse(attrs.GetValue("parameter"));
					XmlData.checkin.Add(byte.Parse(attrs.GetValue("day")), s_checkin);
					break;
				}
				case "arenagrid":
				{
					XmlData.s_arenagrid arenaGrid = new XmlData.s_arenagrid
					{
						rankUp = int.Parse(attrs.GetValue("rankingup")),
						rankDown = int.Parse(attrs.GetValue("rankingdown")),
						title = int.Parse(attrs.GetValue("title"))
					};
					XmlData.arenagrid.Add(arenaGrid);
					break;
				}
				case "arenas":
				{
					XmlData.s_arenas arenaStage = new XmlData.s_arenas
					{
						rankDown = int.Parse(attrs.GetValue("rankingStageFloor")),
						rankUp = int.Parse(attrs.GetValue("rankingStageUpper")),
						award = int.Parse(attrs.GetValue("honorAward"))
					};
					XmlData.arenas.Add(arenaStage);
					break;
				}
				case "arenacoefficient":
				{
					// Every row overwrites arenasCD, so the last maxcd wins.
					XmlData.arenasCD = int.Parse(attrs.GetValue("maxcd"));
					break;
				}
				case "robottemplate1":
				case "robottemplate2":
				case "robottemplate3":
				case "robottemplate4":
				{
					// Four robot tables share XmlData.robottemplate keyed by id, so ids must be
					// unique across all four.
					XmlData.s_robottemplate s_robottemplate = new XmlData.s_robottemplate();
					s_robottemplate.level = int.Parse(attrs.GetValue("level"));
					s_robottemplate.combat = int.Parse(attrs.GetValue("combat"));
					s_robottemplate.mark = int.Parse(attrs.GetValue("integral"));
					s_robottemplate.oc = (ocType)((byte)int.Parse(attrs.GetValue("job")));
					s_robottemplate.name = attrs.GetValue("name");
					s_robottemplate.pet = attrs.GetValue("carryPet");
					XmlData.robottemplate.Add(int.Parse(attrs.GetValue("id")), s_robottemplate);
					break;
				}
				case "chestTemplate":
				{
					// Only the first row for a boxTypeId is stored. Later rows with the same id
					// are skipped without error.
					if (!XmlData.parzeDrawTemplateDic.ContainsKey(int.Parse(attrs.GetValue("boxTypeId"))))
					{
						XmlData.s_parzeDrawTemplate chest = new XmlData.s_parzeDrawTemplate
						{
							iBoxTypeId = int.Parse(attrs.GetValue("boxTypeId")),
							iBoxStrNameID = int.Parse(attrs.GetValue("name")),
							strBoxIconName = attrs.GetValue("chestIcon"),
							iBoxMaxFreeTimes = int.Parse(attrs.GetValue("freeCount")),
							iBoxCostType = int.Parse(attrs.GetValue("costType")),
							iBoxCostValue = int.Parse(attrs.GetValue("costValue")),
							strCostTypeIconName = attrs.GetValue("expendIcon"),
							iResetState = int.Parse(attrs.GetValue("freeResetState")),
							fDiscount = float.Parse(attrs.GetValue("discount"))
						};
						XmlData.parzeDrawTemplateDic.Add(chest.iBoxTypeId, chest);
					}
					break;
				}
				case "petbookTemplate":
				{
					XmlData.petbookTemplate.Add(int.Parse(attrs.GetValue("collectBookID")), int.Parse(attrs.GetValue("petId")));
					break;
				}
				case "petQuaTemplate":
				{
					XmlData.s_petQuaTemplate petQuality = new XmlData.s_petQuaTemplate
					{
						quality = (Quality)byte.Parse(attrs.GetValue("quality")),
						qualitylv = int.Parse(attrs.GetValue("qualityLv")),
						maxExp = int.Parse(attrs.GetValue("upLevelExp")),
						quaFix = float.Parse(attrs.GetValue("quaFix")),
						expCost = int.Parse(attrs.GetValue("expCost"))
					};
					XmlData.petQuaTemplate.Add(int.Parse(attrs.GetValue("id")), petQuality);
					break;
				}
				case "bookskillTemplate":
				{
					if (name == "item")
					{
						XmlData.s_itemTemplate book = new XmlData.s_itemTemplate();
						book.typeB = (Item_Btype)((byte)int.Parse(attrs.GetValue("bType")));
						book.typeS = byte.Parse(attrs.GetValue("sType"));
						book.name = int.Parse(attrs.GetValue("name"));
						book.uselevel = byte.Parse(attrs.GetValue("uselevel"));
						book.sell = int.Parse(attrs.GetValue("sellMoney"));
						book.quality = (Quality)byte.Parse(attrs.GetValue("quality"));
						book.objectLimit = (ItemLimitType)byte.Parse(attrs.GetValue("objectLimit"));
						book.bind = byte.Parse(attrs.GetValue("bindType"));
						book.accumulate = int.Parse(attrs.GetValue("maxAccumulationNum"));
						string[] bookSkill = attrs.GetValue("skill").Split(new char[]{','});
						// skill is an id,level pair, so 3005,2 stores the pair (3005, 2) with the
						// level as a byte. Fewer than two parts throws.
						book.skill = new KeyValuePair<int, byte>(int.Parse(bookSkill[0]), byte.Parse(bookSkill[1]));
						book.description = int.Parse(attrs.GetValue("description"));
						book.icon = attrs.GetValue("icon");
						id = int.Parse(attrs.GetValue("id"));
						XmlData.itemTemplate.Add(id, book);
					}
					else
					{
						if (name == "effect")
						{
							// Effect rows for books set only effectValue on the entry named by id,
							// then store the copy back.
							XmlData.s_itemTemplate storedBook = XmlData.itemTemplate[id];
							storedBook.effectValue = attrs.GetValue("effectValue");
							XmlData.itemTemplate[id] = storedBook;
						}
					}
					break;
				}
				case "petFragmentTemplate":
				{
					if (name == "item")
					{
						// Fragment rows store the petid attribute. Use level, price and stack size
						// keep their defaults, and the row updates id.
						XmlData.s_itemTemplate fragment = new XmlData.s_itemTemplate();
						fragment.typeB = (Item_Btype)((byte)int.Parse(attrs.GetValue("bType")));
						fragment.typeS = byte.Parse(attrs.GetValue("sType"));
						fragment.name = int.Parse(attrs.GetValue("name"));
						fragment.quality = (Quality)byte.Parse(attrs.GetValue("quality"));
						fragment.description = int.Parse(attrs.GetValue("description"));
						fragment.icon = attrs.GetValue("icon");
						fragment.petid = int.Parse(attrs.GetValue("petid"));
						id = int.Parse(attrs.GetValue("id"));
						XmlData.itemTemplate.Add(id, fragment);
					}
					break;
				}
				}
			}
		}

		/// <summary>
		/// Closing tags do nothing, so id is not cleared when a parent ends; it stays set until the
		/// next parent row changes it.
		/// </summary>
		public void OnEndElement(string name)
		{
		}

		/// <summary>
		/// Text between tags is dropped; every value used above comes from attributes.
		/// </summary>
		public void OnChars(string s)
		{
		}

		public void OnIgnorableWhitespace(string s)
		{
		}

		public void OnProcessingInstruction(string name, string text)
		{
		}
	}
}
