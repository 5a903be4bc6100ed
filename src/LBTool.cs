/*
 * Static helpers for a Unity client that work on the global player state in NetData.player and the
 * configuration tables in XmlData. The main path is RefreshAttribute. It rebuilds the player's
 * attribute dictionary from career, equipment, gems, the strengthen suit reward and the conversion
 * tables, using EquipEvolveRatio, GetPlayerStrengthenLevel and GetPlayerStrengthenSuitLevel along
 * the way, and it ends by storing BattlePower. RefreshPetAttribute does the same for one
 * MonsterData. The other members are independent utilities: transform hierarchy walks, NGUI
 * sprite, label, tip and scroll-arrow handling, tag expansion and word masking in text, bag and
 * currency queries, class-chain checks, and time and name formatting. Many of them index XmlData
 * tables directly, so the ids they receive must be present in those tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using StateData;

public class LBTool
{
    public static System.DateTime serverDateTime;
    /// <summary>
    /// Snaps a transform onto the ground by casting a ray straight down from 50 units above pos for
    /// up to 100 units. It therefore finds plane-layer surfaces from 50 above pos to 50 below it.
    /// On a hit the transform is placed at the hit point plus GameData.POSITION_CORRECT; on a miss
    /// its position is left unchanged.
    /// </summary>
    public static void PositionCorect(Transform tf, Vector3 pos)
    {
        RaycastHit hit;
        if (Physics.Raycast(pos + new Vector3(0, 50, 0), -Vector3.up, out hit, 100f, (int)GameData.LayerMask_Plane))
        {
            tf.position = hit.point + GameData.POSITION_CORRECT;
        }
    }

    /// <summary>
    /// Applies the layer to F and, by recursing into each child, to every object below F in the
    /// hierarchy.
    /// </summary>
    public static void SetLayer(Transform F, byte L)
    {
        F.gameObject.layer = L;
        foreach (Transform v in F)
        {
            SetLayer(v, L);
        }
    }
    /// <summary>
    /// Uses the same recursive walk as SetLayer to set the tag on F and all its descendants; Unity
    /// throws if the tag is not defined in the project.
    /// </summary>
    public static void SetTag(Transform F, string T)
    {
        F.gameObject.tag = T;
        foreach (Transform v in F)
        {
            SetTag(v, T);
        }
    }
    /// <summary>
    /// Depth-first search below F; F itself is never tested. Each child is checked by name, and if
    /// it does not match, its whole subtree is searched before the next sibling. A deep match under
    /// an earlier child therefore wins over a direct match under a later one. Returns null when
    /// nothing matches.
    /// </summary>
    public static Transform GetChild(Transform F, string n)
    {
        foreach (Transform tf in F)
        {
            if (tf.name == n)
            {
                return tf;
            }
            else 
            {
                Transform ts = GetChild(tf, n);
                if (ts != null)
                {
                    return ts;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds NetData.player.basicAttribute and then BattlePower in a fixed stage order that
    /// later stages rely on. The order is: career base, equipment, suit reward, percent boosts on
    /// the five primary stats, attChange conversions into derived stats, percent boosts on those
    /// derived stats, and finally the rating-to-rate conversion. Because the primary boosts come
    /// before attChange, derived stats are computed from already boosted primaries.
    /// </summary>
    public static void RefreshAttribute()
    {
        // Clearing first lets every Add below start from an empty dictionary; without it the Add
        // calls would throw on duplicate keys.
        NetData.player.basicAttribute.Clear();
        // Each primary stat is the template value × level × ocRatio plus the same stat from the
        // ocType._有_ template. For example, str 2, level 10, ocRatio 1.5 and a _有_ str of 5 give
        // 35.
        XmlData.s_careerTemplate  ocTemplate= XmlData.careerTemplate[NetData.player.oc];
        
        NetData.player.basicAttribute.Add(pAttribute._dStr, ocTemplate.str * NetData.player.level * ocTemplate.ocRatio + XmlData.careerTemplate[ocType._有_].str);
        NetData.player.basicAttribute.Add(pAttribute._dCon, ocTemplate.con * NetData.player.level * ocTemplate.ocRatio + XmlData.careerTemplate[ocType._有_].con);
        NetData.player.basicAttribute.Add(pAttribute._dInt, ocTemplate._int * NetData.player.level * ocTemplate.ocRatio + XmlData.careerTemplate[ocType._有_]._int);
        NetData.player.basicAttribute.Add(pAttribute._dSpi, ocTemplate.spirit * NetData.player.level * ocTemplate.ocRatio + XmlData.careerTemplate[ocType._有_].spirit);
        NetData.player.basicAttribute.Add(pAttribute._dDex, ocTemplate.dex * NetData.player.level * ocTemplate.ocRatio + XmlData.careerTemplate[ocType._有_].dex);

        // The four rating keys are seeded with 0 so that the additions below and the divisions at
        // the end always find them, even when no equipment supplies them.
        NetData.player.basicAttribute.Add(pAttribute._dPhysicHit, 0);
        NetData.player.basicAttribute.Add(pAttribute._dPhysicDodge, 0);
        NetData.player.basicAttribute.Add(pAttribute._dCriticalT, 0);
        NetData.player.basicAttribute.Add(pAttribute._dCriticalTToughen, 0);

        // For each equipped slot, the item's attributes are scaled by the quality's basic factor
        // and by EquipEvolveRatio for that slot's strengthen level. For example, attr 20, basic
        // 1.2 and ratio 1.1 give 26.4. Keys not yet present are added and existing ones are
        // accumulated.
        foreach (equipType et in NetData.player.equip.Keys)
        {
            XmlData.s_itemTemplate bagItem = XmlData.itemTemplate[NetData.player.equip[et].itemid];
            foreach (pAttribute eip in bagItem.attr.Keys)
            {
                if (NetData.player.basicAttribute.ContainsKey(eip))
                {
                    NetData.player.basicAttribute[eip] += (bagItem.attr[eip] * XmlData.equipmentQuality[NetData.player.equip[et].quality].basic) * EquipEvolveRatio(et, GetPlayerStrengthenLevel(et));
                }
                else
                {
                    NetData.player.basicAttribute.Add(eip, (bagItem.attr[eip] * XmlData.equipmentQuality[NetData.player.equip[et].quality].basic) * EquipEvolveRatio(et, GetPlayerStrengthenLevel(et)));
                }
            }
            // The item's extra attributes are added unscaled, keyed by their bAttrIndex.
            for (int i = 0; i < NetData.player.equip[et].addAttr.Count; i++)
            {
                if (NetData.player.basicAttribute.ContainsKey(NetData.player.equip[et].addAttr[i].bAttrIndex))
                {
                    NetData.player.basicAttribute[NetData.player.equip[et].addAttr[i].bAttrIndex] += NetData.player.equip[et].addAttr[i].nAttrValue;
                }
                else
                {
                    NetData.player.basicAttribute.Add(
                        NetData.player.equip[et].addAttr[i].bAttrIndex, 
                        NetData.player.equip[et].addAttr[i].nAttrValue);
                }
            }
            // Gem entries with nStoneId 0 are skipped. Every other id must be in
            // XmlData.itemTemplate, and all attributes of that gem template are added without
            // quality or strengthen scaling.
            for (int i = 0; i < NetData.player.equip[et].stoneInlay.Count; i++)
            {
                int id = NetData.player.equip[et].stoneInlay[i].nStoneId;
                if (id != 0)
                {
                    XmlData.s_itemTemplate itemTemp = XmlData.itemTemplate[id];
                    foreach (pAttribute eip in itemTemp.attr.Keys)
                    {

                        if (NetData.player.basicAttribute.ContainsKey(eip))
                        {
                            NetData.player.basicAttribute[eip] += XmlData.itemTemplate[id].attr[eip];
                        }
                        else
                        {
                            NetData.player.basicAttribute.Add(eip, XmlData.itemTemplate[id].attr[eip]);
                        }
                    }
                }
            }
        }
		// Picks the largest suit condition that does not exceed the lowest strengthen level across
		// slots. With conditions 10, 20 and 30 and a suit level of 25, index1 ends at 20. If none
		// qualifies, index1 stays 0 and no suit reward applies, so a condition key of 0 is never
		// chosen.
		int StrengthenSuitLevel = GetPlayerStrengthenSuitLevel();
        int index1 = 0;
        foreach (int condi in XmlData.propertiesRewardTemplates[strengthenRewardType.Suit].condition.Keys)
        {
            if (StrengthenSuitLevel >= condi && condi > index1)
            {
                index1 = condi;
            }
        }
        if (index1 != 0)
        {
            XmlData.s_propertiesRewardTemplates_Basic sprt = XmlData.propertiesRewardTemplates[strengthenRewardType.Suit].condition[index1];
            // rewardProperties and rewardValues are parallel lists read at the same index, so
            // rewardValues must be at least as long as rewardProperties.
            for (int i = 0; i < sprt.rewardProperties.Count; i++)
            {
                if (NetData.player.basicAttribute.ContainsKey(sprt.rewardProperties[i]))
                {
                    NetData.player.basicAttribute[sprt.rewardProperties[i]] += sprt.rewardValues[i];
                }
                else
                {
                    NetData.player.basicAttribute.Add(sprt.rewardProperties[i], sprt.rewardValues[i]);
                }
            }
        }
        // Each percent key scales its stat by 1 + p/100, so _dUpStrPercent 10 turns 35 str into
        // 38.5. The stat is read by indexer, which is safe here because the five primaries always
        // exist.
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpStrPercent))
        {
            NetData.player.basicAttribute[pAttribute._dStr] *= (1 + NetData.player.basicAttribute[pAttribute._dUpStrPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpConPercent))
        {
            NetData.player.basicAttribute[pAttribute._dCon] *= (1 + NetData.player.basicAttribute[pAttribute._dUpConPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpIntPercent))
        {
            NetData.player.basicAttribute[pAttribute._dInt] *= (1 + NetData.player.basicAttribute[pAttribute._dUpIntPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpSpiPercent))
        {
            NetData.player.basicAttribute[pAttribute._dSpi] *= (1 + NetData.player.basicAttribute[pAttribute._dUpSpiPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpDexPercent))
        {
            NetData.player.basicAttribute[pAttribute._dDex] *= (1 + NetData.player.basicAttribute[pAttribute._dUpDexPercent] * 0.01f);
        }
        //联动模块里的属性
        foreach (pAttribute pat in XmlData.attChange.Keys)
        {
            // Each source stat pat adds targetCoe[i] × its value + 0.001f to every target in
            // changeTarget; coe 2 with str 38.5 adds 77.001. The source is read by indexer, so it
            // must already be a key. If one entry's target is another entry's source, the result
            // depends on the dictionary's enumeration order.
            for (int i = 0; i < XmlData.attChange[pat].changeTarget.Count; i++)
            {
                pAttribute target = XmlData.attChange[pat].changeTarget[i];
                float value = XmlData.attChange[pat].targetCoe[i] * NetData.player.basicAttribute[pat] + 0.001f;
                if (!NetData.player.basicAttribute.ContainsKey(target))
                {
                    NetData.player.basicAttribute.Add(target, value);
                }
                else
                {
                    NetData.player.basicAttribute[target] += value;
                }
            }
        }
        // These boosts act on the totals produced just above, so they scale contributions from
        // equipment, gems, suit and attChange alike. Whenever a percent key exists, its target
        // stat must already be a key.
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpPAttPercent))
        {
            NetData.player.basicAttribute[pAttribute._dAttPhysic] *= (1 + NetData.player.basicAttribute[pAttribute._dUpPAttPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpMAttPercent))
        {
            NetData.player.basicAttribute[pAttribute._dAttMagic] *= (1 + NetData.player.basicAttribute[pAttribute._dUpMAttPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpPdefPercent))
        {
            NetData.player.basicAttribute[pAttribute._dDefPhy] *= (1 + NetData.player.basicAttribute[pAttribute._dUpPdefPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpMdefPercent))
        {
            NetData.player.basicAttribute[pAttribute._dDefMag] *= (1 + NetData.player.basicAttribute[pAttribute._dUpMdefPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpHpPercent))
        {
            NetData.player.basicAttribute[pAttribute._dHp] *= (1 + NetData.player.basicAttribute[pAttribute._dUpHpPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpDefPercent))
        {
            NetData.player.basicAttribute[pAttribute._dDef] *= (1 + NetData.player.basicAttribute[pAttribute._dUpDefPercent] * 0.01f);
        }
        if (NetData.player.basicAttribute.ContainsKey(pAttribute._dUpSpeedPercent))
        {
            NetData.player.basicAttribute[pAttribute._dSpeed] *= (1 + NetData.player.basicAttribute[pAttribute._dUpSpeedPercent] * 0.01f);
        }

        // Ratings become rates through the level table: a rating of 300 with hitFix 1500 gives
        // 0.2. The rate is added to any _dHit, _dDodge, _dCritical or _dToughen an item, gem or
        // suit reward already supplied.
        NetData.player.basicAttribute[pAttribute._dHit] = (NetData.player.basicAttribute.ContainsKey(pAttribute._dHit) ? NetData.player.basicAttribute[pAttribute._dHit] : 0) + NetData.player.basicAttribute[pAttribute._dPhysicHit] / XmlData.levelFix[NetData.player.level].hitFix;
        NetData.player.basicAttribute[pAttribute._dDodge] = (NetData.player.basicAttribute.ContainsKey(pAttribute._dDodge) ? NetData.player.basicAttribute[pAttribute._dDodge] : 0) + NetData.player.basicAttribute[pAttribute._dPhysicDodge] / XmlData.levelFix[NetData.player.level].dodgeFix;
        NetData.player.basicAttribute[pAttribute._dCritical] = (NetData.player.basicAttribute.ContainsKey(pAttribute._dCritical) ? NetData.player.basicAttribute[pAttribute._dCritical] : 0) + NetData.player.basicAttribute[pAttribute._dCriticalT] / XmlData.levelFix[NetData.player.level].criticalFix;
        NetData.player.basicAttribute[pAttribute._dToughen] = (NetData.player.basicAttribute.ContainsKey(pAttribute._dToughen) ? NetData.player.basicAttribute[pAttribute._dToughen] : 0) + NetData.player.basicAttribute[pAttribute._dCriticalTToughen] / XmlData.levelFix[NetData.player.level].tenacityFix;
        // BattlePower reads eleven keys by indexer, so the stages above must have produced every
        // one of them.
        NetData.player.BattlePower = BattlePower(NetData.player.basicAttribute);
    }
    /// <summary>
    /// Multiplies a weighted stat sum by a factor built from the four rates: (def/15 + hp/4 +
    /// (pAtt+mAtt)/5 + (pDef+mDef)/3 + speed/2) × (1 + hit + dodge + 1.5 × (crit + toughen)). Def
    /// 150, hp 400, both attacks 50, both defences 30 and speed 20 give a sum of 160. Rates 0.2,
    /// 0.1, 0.1 and 0.1 give a factor of 1.6, so the power is 256. A missing key throws
    /// KeyNotFoundException.
    /// </summary>
    public static  int BattlePower(Dictionary<pAttribute, float> sum)
    {
        float power=(sum[pAttribute._dDef]/15f+sum[pAttribute._dHp]/4f
            +(sum[pAttribute._dAttPhysic]+sum[pAttribute._dAttMagic])/5f
            +(sum[pAttribute._dDefPhy]+sum[pAttribute._dDefMag])/3f
            +sum[pAttribute._dSpeed]/2f)*(1+(sum[pAttribute._dHit]+sum[pAttribute._dDodge])
            +(sum[pAttribute._dCritical]+sum[pAttribute._dToughen])*1.5f);
        // The cast truncates toward zero, so 256.9 becomes 256.
        return (int)power;
    }
    public static void RefreshOtherAttribute()
    {
    }

    /// <summary>
    /// Rebuilds a pet's stats into a fresh dictionary, so nothing from the previous calculation
    /// survives, and also resets the pet's display name and warLevel from the templates. No
    /// equipment is involved. Primaries grow linearly with level, petAttChange turns them into
    /// derived stats, and a single star/quality factor scales the combat stats.
    /// </summary>
    public static void RefreshPetAttribute(MonsterData pet)
    {
        pet.basicAttribute = new Dictionary<pAttribute, float>();
        // pet.rid selects the monster template, and that template's species selects the pet
        // template; both must exist.
        XmlData.s_monsterTemplate monsterTemp = XmlData.monsterTemplate[pet.rid];
        int species = monsterTemp.species;
        pet.name = GetLanguage(monsterTemp.name);
        pet.basicAttribute.Add(pAttribute._dPhysicHit, 0);
        pet.basicAttribute.Add(pAttribute._dPhysicDodge, 0);
        pet.basicAttribute.Add(pAttribute._dCriticalT, 0);
        pet.basicAttribute.Add(pAttribute._dCriticalTToughen, 0);
        XmlData.s_petTemplate pt = XmlData.petTemplate[species];
        pet.warLevel=pt.warLevel;
        // Each primary is base + level × per-level growth, so strBase 10, strUpLevel 2 and level 5
        // give 20.
        pet.basicAttribute.Add(pAttribute._dStr, pt.strBase + pet.level * pt.strUpLevel);
        pet.basicAttribute.Add(pAttribute._dCon, pt.conBase + pet.level * pt.conUpLevel);
        pet.basicAttribute.Add(pAttribute._dSpi, pt.spiritBase + pet.level * pt.spiritUpLevel);
        pet.basicAttribute.Add(pAttribute._dDex, pt.dexBase + pet.level * pt.dexUpLevel);
        pet.basicAttribute.Add(pAttribute._dInt, pt.intBase + pet.level * pt.intUpLevel);
        // Works like the player's attChange, adding 0.001f per contribution; each source must be a
        // primary stat or a target written earlier in the loop.
        foreach (pAttribute at in XmlData.petAttChange.Keys)
        {
            for (int i = 0; i < XmlData.petAttChange[at].changeTarget.Count; i++)
            {
                pAttribute target = XmlData.petAttChange[at].changeTarget[i];
                float value = pet.basicAttribute[at] * XmlData.petAttChange[at].targetCoe[i] + 0.001f;
                if (!pet.basicAttribute.ContainsKey(target))
                {
                    pet.basicAttribute.Add(target, value);
                }
                else
                {
                    pet.basicAttribute[target] += value;
                }
            }
        }
        // attCoe = 1 + 0.45 × star / 100 × quaFix. A star value of 20 with quaFix 2 gives 1 + 0.45
        // × 0.2 × 2 = 1.18, so a pet with 1000 hp ends with 1180. sublevel indexes rankAddQua and
        // qualityID indexes petQuaTemplate.
        float star = XmlData.rankAddQua[pet.sublevel].attr;
        float quaid = XmlData.petQuaTemplate[(int)pet.qualityID].quaFix;
        float attCoe = 1f + 0.45f * star / 100 * (float)quaid;

        // These seven keys are read and written by indexer, so petAttChange must have produced
        // each one; otherwise the multiply throws.
        pet.basicAttribute[pAttribute._dHp] *= attCoe;
        pet.basicAttribute[pAttribute._dAttPhysic] *= attCoe;
        pet.basicAttribute[pAttribute._dAttMagic] *= attCoe;
        pet.basicAttribute[pAttribute._dDef] *= attCoe;
        pet.basicAttribute[pAttribute._dDefMag] *= attCoe;
        pet.basicAttribute[pAttribute._dDefPhy] *= attCoe;
        pet.basicAttribute[pAttribute._dSpeed] *= attCoe;

        // For pets the four ratings stay 0, so each rate keeps whatever petAttChange put there or
        // becomes 0. The branch only chooses between Add and update, and pet.level must be a key
        // of levelFix.
        if (!pet.basicAttribute.ContainsKey(pAttribute._dHit))
        {
            pet.basicAttribute.Add(pAttribute._dHit, pet.basicAttribute[pAttribute._dPhysicHit] / XmlData.levelFix[(int)pet.level].hitFix);
        }
        else
        {
            pet.basicAttribute[pAttribute._dHit] = pet.basicAttribute[pAttribute._dHit] + pet.basicAttribute[pAttribute._dPhysicHit] / XmlData.levelFix[(int)pet.level].hitFix;
        }

        if (!pet.basicAttribute.ContainsKey(pAttribute._dDodge))
        {
            pet.basicAttribute.Add(pAttribute._dDodge, pet.basicAttribute[pAttribute._dPhysicDodge] / XmlData.levelFix[(int)pet.level].dodgeFix);
        }
        else
        {
            pet.basicAttribute[pAttribute._dDodge] = pet.basicAttribute[pAttribute._dDodge] + pet.basicAttribute[pAttribute._dPhysicDodge] / XmlData.levelFix[(int)pet.level].dodgeFix;
        }

        if (!pet.basicAttribute.ContainsKey(pAttribute._dCritical))
        {
            pet.basicAttribute.Add(pAttribute._dCritical, pet.basicAttribute[pAttribute._dCriticalT] / XmlData.levelFix[(int)pet.level].criticalFix);
        }
        else
        {
            pet.basicAttribute[pAttribute._dCritical] = pet.basicAttribute[pAttribute._dCritical] + pet.basicAttribute[pAttribute._dCriticalT] / XmlData.levelFix[(int)pet.level].criticalFix;
        }

        if (!pet.basicAttribute.ContainsKey(pAttribute._dToughen))
        {
            pet.basicAttribute.Add(pAttribute._dToughen, pet.basicAttribute[pAttribute._dCriticalTToughen] / XmlData.levelFix[(int)pet.level].tenacityFix);
        }
        else
        {
            pet.basicAttribute[pAttribute._dToughen] = pet.basicAttribute[pAttribute._dToughen] + pet.basicAttribute[pAttribute._dCriticalTToughen] / XmlData.levelFix[(int)pet.level].tenacityFix;
        }
    }

        /// <summary>
        /// Returns the strengthenEffect of the first strengthenTemplate row whose part and level
        /// both match. A level of 0 or below, or no matching row, gives 1, so the base value is
        /// kept. The table is scanned linearly on every call, and RefreshAttribute calls this once
        /// per equipment attribute.
        /// </summary>
        public static float EquipEvolveRatio(equipType type, int level)
        {
            if (level <= 0)
            {
                return 1;
            }
            else
            {
                foreach (XmlData.s_strengthenTemplate st in XmlData.strengthenTemplate)
                {
                    if (st.equipmentParts == type && st.strengthenLevel == level)
                    {
                        return st.strengthenEffect;
                    }
                }
                return 1;
            }
        }
    /// <summary>
    /// Compares only the horizontal distance: y is dropped and x and z are measured, with an
    /// inclusive boundary. For example, (0,0,0) and (3,100,4) are 5 apart.
    /// </summary>
    public static bool InDistance(Vector3 P1, Vector3 P2, float dis)
    {
        if (Vector3.Distance(new Vector2(P1.x, P1.z), new Vector2(P2.x, P2.z)) <= dis)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Expands {...} tags into colored names. Text outside braces is copied as is. A tag body is
    /// checked for "NPC", "Monster", "Scene" and "Item" in that order; the first one found is
    /// removed and the rest is parsed as an id into the matching template. "Go to {NPC12}" yields
    /// "Go to " followed by npc 12's language name, wrapped in a color code and "[-]". Tags with
    /// none of these words vanish, text after an unclosed '{' is dropped, and a non-numeric id
    /// makes int.Parse throw.
    /// </summary>
    public static string CheckSpecialString(string n)
    {
        string n1 = string.Empty;
        bool state = false;
        int pos = 0, nos = 0;
        for (int i = 0; i < n.Length; i++)
        {
            char ch = n[i];
            if (ch == '{')
            {
                state = true;
                pos = i;
            }
            else if (ch == '}')
            {
                state = false;
                nos = i;
                string special = n.Substring(pos+1, nos - pos-1);
                if (special.Contains("NPC"))
                {
                    special = special.Replace("NPC",string.Empty);
                    n1 += "[00ff00]" + GetLanguage(XmlData.npcTemplate[int.Parse(special)].name) + "[-]";
                }
                else if (special.Contains("Monster"))
                {
                    special = special.Replace("Monster", string.Empty);
                    n1 += "[ff7200]" + GetLanguage(XmlData.monsterTemplate[int.Parse(special)].name) + "[-]";
                }
                else if (special.Contains("Scene"))
                {
                    special = special.Replace("Scene", string.Empty);
                    n1 += "[ff00ae]" + GetLanguage(XmlData.mapTemplate[int.Parse(special)].name) + "[-]";
                }
                else if (special.Contains("Item"))
                {
                    special = special.Replace("Item", string.Empty);
                    n1 += "[0012ff]" + GetLanguage(XmlData.itemTemplate[int.Parse(special)].name) + "[-]";
                }
            }
            else if (!state)
            {
                n1 += ch;
            }
        }
        return n1;
    }

    /// <summary>
    /// An id of 0 gives empty text. An id missing from XmlData.language comes back as its digits,
    /// so 42 gives "42"; missing entries show as numbers rather than failing.
    /// </summary>
    public static string GetLanguage(int id)
    {
        if (id == 0)
        {
            return string.Empty;
        }
        if (XmlData.language.ContainsKey(id))
        {
            return XmlData.language[id];
        }
        return id.ToString();
    }

    /// <summary>
    /// 加载Icon
    /// </summary>
    /// <param name="image"></param>
    /// <param name="imageName"></param>
    public static void SetIcon(UISprite image, string imageName)
    {
        if (image == null)
        {
            Debug.Log("LBTool.SetIcon image = null");
            return;
        }
        if (imageName == null)
        {
            Debug.Log("LBTool.SetIcon imageName = null");
            image.spriteName = "ERROR";
            return;
        }
        //加载这个Sprite
        UIAtlas.Sprite s = image.atlas.GetSprite(imageName);
        // A name the atlas does not contain falls back to the "ERROR" sprite, the same as a null
        // name, so the previous sprite is never kept. image.atlas is assumed to be non-null.
        if (s == null)
        {
            image.spriteName = "ERROR";
        }
        else
        {
            image.spriteName = imageName;
        }
    }

    /// <summary>
    /// Each of the five listed qualities picks a frame sprite and shows the object. Any other value
    /// hides the object, so no frame stays visible.
    /// </summary>
    public static void SetQuality(UISprite image, Quality quality)
    {
        if (image == null)
        {
            Debug.Log("LBTool.SetQuality image = null");
            return;
        }
        switch (quality)
        {
            case Quality.BLUE:
                image.spriteName = "icondi_zhuangbeilan";
                image.gameObject.SetActive(true);
                break;
            case Quality.GREEN:
                image.spriteName = "icondi_zhuangbeilv";
                image.gameObject.SetActive(true);
                break;
            case Quality.ORANGE:
                image.spriteName = "icondi_zhuangbeicheng";
                image.gameObject.SetActive(true);
                break;
            case Quality.PURPLE:
                image.spriteName = "icondi_zhuangbeizi";
                image.gameObject.SetActive(true);
                break;
            case Quality.WHITE:
                image.spriteName = "icondi_zhuangbeibai";
                image.gameObject.SetActive(true);
                break;
            default:
                image.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 物品种类
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetTypeTString(Item_Ttype type)
    {
        // _无_ gives empty text. Other types are looked up at language id -133000 minus the type's
        // byte value, so a type with value 4 reads id -133004.
        if (type == Item_Ttype._无_)
        {
            return string.Empty;
        }
        return GetLanguage(-133000 - (byte)type);
    }

    /// <summary>
    /// 获取背包物品的数量
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public static int GetBagGoodsNum(int itemID)
    {
        // Sums count over all bag entries with this template id, so split stacks add up; the
        // result is 0 when there are none.
        int num = 0;
        foreach (pBag item in NetData.player.bag.Values)
        {
            if (item.itemid == itemID)
            {
                num += item.count;
            }
        }
        return num;
    }

    /// <summary>
    /// Matches on fid, not on template id. It never returns null: when nothing matches it returns a
    /// new default pBag, which callers must tell apart from a real entry.
    /// </summary>
    public static pBag GetBagGoodsByID(int ID)
    {
        foreach (pBag item in NetData.player.bag.Values)
        {
            if (item.fid == ID)
            {
                return item;
            }
        }
        return new pBag();
    }

    /// <summary>
    /// Runs the same fid search over the equipped items, with the same default pBag when nothing
    /// matches.
    /// </summary>
    public static pBag GetEquipGoodsByID(int ID)
    {
        foreach (pBag item in NetData.player.equip.Values)
        {
            if (item.fid == ID)
            {
                return item;
            }
        }
        return new pBag();
    }

    /// <summary>
    /// Returns the first bag entry with this template id in the bag's enumeration order, or a new
    /// default pBag.
    /// </summary>
    public static pBag GetBagGoodsByItemID(int itemID)
    {
        foreach (pBag item in NetData.player.bag.Values)
        {
            if (item.itemid == itemID)
            {
                return item;
            }
        }
        return new pBag();
    }

    /// <summary>
    /// Free slots are baglimit minus occupied entries; the result is negative when the bag holds
    /// more entries than the limit.
    /// </summary>
    public static int GetBagNullNum()
    {
        return NetData.player.baglimit - NetData.player.bag.Count;
    }

    /// <summary>
    /// 职业判断
    /// </summary>
    /// <param name="eoc"></param>
    /// <returns></returns>
    public static bool Equip_OC_Judge(ocType eoc)
    {
        // ocType._有_ as eoc matches any class. Otherwise the loop walks from the player's oc
        // through each roleTemplate exoc until it reaches _有_, returning true if eoc lies on that
        // chain. For a chain A → B → _有_, asking about B gives true and asking about an unrelated
        // C gives false. Every class on the chain needs a roleTemplate row, and the chain must
        // reach _有_.
        if (eoc == ocType._有_)
        {
            return true;
        }
        ocType node = NetData.player.oc;
        while (node != ocType._有_)
        {
            if (node == eoc)
            {
                return true;
            }
            node = XmlData.roleTemplate[node].exoc;
        }
        return false;
    }
    
    /// <summary>
    /// Performs the same chain walk as the overload above, starting from anotherOC instead of the
    /// player's class.
    /// </summary>
    public static bool Equip_OC_Judge(ocType eoc, ocType anotherOC)
    {
        if (eoc == ocType._有_)
        {
            return true;
        }
        ocType node = anotherOC;
        while (node != ocType._有_)
        {
            if (node == eoc)
            {
                return true;
            }
            node = XmlData.roleTemplate[node].exoc;
        }
        return false;
    }


    /// <summary>
    /// 得到职业横幅
    /// </summary>
    /// <param name="oc"></param>
    /// <returns></returns>
    public static string GetOCBannerSpriteName(ocType oc)
    {
        // This lookup and the three around it index roleTemplate directly, so an oc without a row
        // throws.
        return XmlData.roleTemplate[oc].backIcon;
    }

    /// <summary>
    /// 得到职业名
    /// </summary>
    /// <param name="oc"></param>
    /// <returns></returns>
    public static string GetOCNameSpriteName(ocType oc)
    {
        return XmlData.roleTemplate[oc].nameIcon;
    }

    /// <summary>
    /// 得到职业的头像
    /// </summary>
    /// <param name="oc"></param>
    /// <returns></returns>
    public static string GetOCHeadSpriteName(ocType oc)
    {
        return XmlData.roleTemplate[oc].icon;
    }

    public static string GetOCIconSpriteName(ocType oc)
    {
        return XmlData.roleTemplate[oc].ocIcon;
    }

    /// <summary>
    /// 获取文本框宽度
    /// </summary>
    /// <param name="label"></param>
    /// <returns></returns>
    public static int GetTextWidth(UILabel label)
    {
        int width = 0;
        string char_texges = label.text;
	    int num = char_texges.Length;
        // Each character adds its glyph advance × localScale.x / charSize, truncated per
        // character; advance 20, scale 24 and charSize 32 add 15 per glyph. Characters without a
        // glyph add nothing, and any markup in label.text is measured as text.
        float v = label.transform.localScale.x / label.font.bmFont.charSize;
        
        for (int i = 0; i < num; ++i)
	   {
	        char k = char_texges[i];
	        // 根据编码获取字符字模
	        BMGlyph bMGlyph = label.font.bmFont.GetGlyph((int)k);
	        if (bMGlyph != null)
	        {
                width += (int)((bMGlyph.advance) * v);
	        }
	   }
        return width;
    }

    /// <summary>
    /// 物品是否可使用
    /// </summary>
    /// <param name="nItemId"></param>
    /// <returns></returns>
    public static bool ItemCanUse(int nItemId)
    {
        // Returns true only when the template exists, its useoc is on the player's class chain (or
        // is _有_), and uselevel is at most the player's level.
        if (XmlData.itemTemplate.ContainsKey(nItemId))
        {
            if (Equip_OC_Judge(XmlData.itemTemplate[nItemId].useoc))
            {
                if (XmlData.itemTemplate[nItemId].uselevel <= NetData.player.level)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Resources.Load returns null for a missing asset and the as cast returns null for a wrong
    /// type, so callers get null rather than an exception.
    /// </summary>
    public static UIAtlas GetAtlasByName(string name)
    {
        return Resources.Load("Atlas/" + name, typeof(UIAtlas)) as UIAtlas;
    }

    /// <summary>
    /// Fonts are loaded from the same "Atlas/" resource folder as atlases.
    /// </summary>
    public static UIFont GetFontByName(string name)
    {
        return Resources.Load("Atlas/" + name, typeof(UIFont)) as UIFont;
    }

    /// <summary>
    /// 屏蔽敏感词汇
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string CheckSensitiveWords(string str)
    {
        // In the first pass, each word found is replaced everywhere by as many '*' as it has
        // characters, so "abc" becomes "***". Entries must be non-empty, because string.Replace
        // throws on an empty old value.
        string csw = str;
        List<string> strs = XmlData.SensitiveWords;
        foreach (string temp in strs)
        {
            if (csw.IndexOf(temp) != -1)
            {
                string ss = string.Empty;
                for (int ii = 0; ii < temp.Length; ii++)
                {
                    ss += "*";
                }
                csw = csw.Replace(temp, ss);
            }
        }

        // In the second pass, each entry is split on '+', and each part is masked only when every
        // part occurs. "ab+cd" masks both parts in "ab xy cd" but nothing in "ab xy". This pass
        // sees the first pass's output, so parts already masked no longer match.
        strs = XmlData.SomeSensitiveWords;
        foreach (string temp in strs)
        {
            bool isSens = true;
            string[] ss = temp.Split('+');
            for (int i=0;i<ss.Length;i++)
            {
                if (csw.IndexOf(ss[i])==-1)
                {
                    isSens = false;
                    break;
                }
            }
            if (isSens)
            {

                for (int i = 0; i < ss.Length; i++)
                {
                    string enStr = ss[i];
                    string str1 = string.Empty;
                    for (int ii = 0; ii < enStr.Length; ii++)
                    {
                        str1 += "*";
                    }
                    csw = csw.Replace(enStr, str1);
                }
            }
        }

        return csw;
    }

    /// <summary>
    /// 检查是否是纯标点
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool CheckPointWords(string str)
    {
        // Returns false as soon as any punctuation or whitespace character appears and true
        // otherwise, so an empty string gives true.
        for (int i = 0; i < str.Length; i++)
        {
            char ch=str[i];
            if(char.IsPunctuation(ch))
            {
                return false;
            }
            if (char.IsWhiteSpace(ch))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Trims a polyline in place and returns the same list. With turn false the first point is the
    /// start and is removed, and the rest is cut so the path from the start is exactly dis long:
    /// (0,0,0),(10,0,0),(20,0,0) with dis 15 gives (10,0,0),(15,0,0). With turn true, dis is cut
    /// off the end instead, so the same input gives (0,0,0),(5,0,0). The non-turn mode needs a
    /// non-empty list.
    /// </summary>
    public static List<Vector3> JudgePoint(List<Vector3> tempPath, float dis, bool turn=false)
    {
        if (turn)
        {
            float tempDis2 = 0;
            // A dis of exactly 0.1f skips the measuring and only drops the first point.
            if (dis != 0.1f)
            {
                // Walks back from the last point, summing segment lengths and removing each point
                // passed while the sum is still within dis. When a segment takes the sum past dis,
                // point i is moved to lie the excess (tempDis2 − dis) beyond tempP4 toward tempP3,
                // which leaves exactly dis trimmed off the end. If the whole path is shorter than
                // dis, only the first point remains.
                for (int i = tempPath.Count - 1; i > 0; --i)
                {
                    Vector3 tempP3 = new Vector3(tempPath[i].x, tempPath[i].y, tempPath[i].z);
                    Vector3 tempP4 = new Vector3(tempPath[i - 1].x, tempPath[i - 1].y, tempPath[i - 1].z);
                    tempDis2 += Vector3.Distance(tempP3, tempP4);
                    if (tempDis2 > dis)
                    {
                        float distanceS1 = tempDis2 - dis;
                        float deltaVector1 = tempP3.x - tempP4.x;
                        float deltaVector2 = tempP3.y - tempP4.y;
                        float deltaVector3 = tempP3.z - tempP4.z;
                        float scale = distanceS1 / Mathf.Sqrt(deltaVector1 * deltaVector1 + deltaVector2 * deltaVector2 + deltaVector3 * deltaVector3);
                        float distanceVector1 = deltaVector1 * scale + tempP4.x;
                        float distanceVector2 = deltaVector2 * scale + tempP4.y;
                        float distanceVector3 = deltaVector3 * scale + tempP4.z;
                        tempPath[i] = new Vector3(distanceVector1, distanceVector2, distanceVector3);
                        break;
                    }
                    else
                    {
                        tempPath.RemoveAt(i);
                    }
                }
            }
            else
            {
                tempPath.RemoveAt(0);
            }
        }
        else
        {
            // tempP1 holds the previous point of the walk; because the start is removed before the
            // loop, the returned path does not contain it.
            Vector3 tempP1 = tempPath[0];
            tempPath.RemoveAt(0);
            float tempDis = 0;
            for (int i = 0; i < tempPath.Count; i++)
            {
                tempDis += Vector3.Distance(tempP1, tempPath[i]);
                // Point i is pulled back toward the previous point by the excess, so the path
                // length up to it equals dis, and every later point is dropped. If the total
                // length is within dis, the path is returned whole apart from its first point.
                if (tempDis > dis)
                {
                    float distanceS = tempDis - dis;
                    float deltaVector1 = tempP1.x - tempPath[i].x;
                    float deltaVector2 = tempP1.y - tempPath[i].y;
                    float deltaVector3 = tempP1.z - tempPath[i].z;
                    float scale = distanceS / Mathf.Sqrt(deltaVector1 * deltaVector1 + deltaVector2 * deltaVector2 + deltaVector3 * deltaVector3);
                    float distanceVector1 = deltaVector1 * scale + tempPath[i].x;
                    float distanceVector2 = deltaVector2 * scale + tempPath[i].y;
                    float distanceVector3 = deltaVector3 * scale + tempPath[i].z;
                    tempPath[i] = new Vector3(distanceVector1, distanceVector2, distanceVector3);
                    if (i != tempPath.Count - 1)
                    {
                        tempPath.RemoveRange(i + 1, tempPath.Count - 1 - i);
                    }
                    break;
                }
                else
                {
                    tempP1 = tempPath[i];
                }
            }
        }
        return tempPath;
    }
    /// <summary>
    /// 得到玩家强化的等级
    /// </summary>
    /// <param name="equipType"></param>
    /// <returns></returns>
    public static int GetPlayerStrengthenLevel(equipType equipType)
    {
        // Returns 0 for a slot without a strengthen entry, which EquipEvolveRatio treats as no
        // bonus.
        if (NetData.player.strengthenList.ContainsKey(equipType))
        {
            return NetData.player.strengthenList[equipType].level;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// 得到玩家强化的总等级
    /// </summary>
    /// <returns></returns>
    public static int GetPlayerStrengthenSuitLevel()
    {
        // The suit level is the lowest level over all strengthen entries, seeded with the Body
        // slot, so the Body key must exist; levels 12, 8 and 15 give 8.
        int StrengthenSuitLevel = NetData.player.strengthenList[equipType.Body].level;
        foreach (pStrengthenDate sd in NetData.player.strengthenList.Values)
        {
            if (sd.level < StrengthenSuitLevel)
            {
                StrengthenSuitLevel = sd.level;
            }
        }
        return StrengthenSuitLevel;
    }
    /// <summary>
    /// 获取一个字符串的长度，包含中文
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static int trueLength(string str)
    {
        int l = 0;
        int strLen = str.Length;
        string s = "";
        for (int i = 0; i < strLen; i++)
        {
            s = str.Substring(i, 1);
            int c = Convert.ToChar(s);
            // Characters up to 127 count 1 and all others count 2, so "ab" plus one character
            // above 127 gives 4. A null string throws.
            if (c < 0 || c > 127)
            {
                l += 2;
            }
            else
            {
                l += 1;
            }
        }
        return l;
    }
    /// <summary>
    /// 截取一个字符串，包含中文，备注：maxTrueLength参数最好是偶数
    /// </summary>
    /// <param name="strOriginal"></param>
    /// <param name="maxTrueLength"></param>
    /// <returns></returns>
    public static string cutTrueLength(string strOriginal, int maxTrueLength)
    {
        string strCut = strOriginal;
        // A null string or a non-positive limit gives empty text, and text within the limit is
        // returned unchanged.
        if (strOriginal == null || maxTrueLength <= 0)
        {
            strCut = "";
            return strCut;
        }
        int l = trueLength(strOriginal);
        if (l > maxTrueLength)
        {
            // Drops characters from the end until the width equals maxTrueLength exactly. If no
            // prefix hits that width, the loop ends at one character. For example, "a" followed by
            // two width-2 characters (width 5) cut to 4 passes widths 3 and 1 and returns "a".
            for (int i = strOriginal.Length - 1; i > 0; i--)
            {
                strCut = strCut.Substring(0, i);
                if (trueLength(strCut) == maxTrueLength)
                {
                    break;
                }
            }
        }
        return strCut;
    }
    
    /// <summary>
    /// 取得强化品阶
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public static Quality GetStrengthenQuality(int level)
    {
        // Uses twenty-level bands: 0–20 WHITE, 21–40 GREEN, 41–60 BLUE, 61–80 PURPLE and 81–100
        // ORANGE. Negative levels and levels above 100 also give WHITE.
        if (level >= 0 && level <= 20)
        {
            return Quality.WHITE;
        }
        else if (level >= 21 && level <= 40)
        {
            return Quality.GREEN;
        }
        else if (level >= 41 && level <= 60)
        {
            return Quality.BLUE;
        }
        else if (level >= 61 && level <= 80)
        {
            return Quality.PURPLE;
        }
        else if (level >= 81 && level <= 100)
        {
            return Quality.ORANGE;
        }
        else
        {
            return Quality.WHITE;
        }
    }

    //根据ID 获取宠物数据
    public static MonsterData GetPetData(int petID)
    {
        // Scans NetData.MD linearly, comparing keys, and returns null when no entry has this key.
        foreach (KeyValuePair<int, MonsterData> de in NetData.MD)
        {
            //我们现在用唯一ID 取 宠物数据
            if (de.Key == petID)
                return de.Value;
        }
        return null;
    }

    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string FormatTime(long time)
    {
        // Converts milliseconds to zero-padded HH:MM:SS without wrapping hours at 24, so 90061000
        // ms gives "25:01:01".
        long hour = time / 1000 / 60 / 60;
        long min = time / 1000 / 60 % 60;
        long second = time / 1000 % 60;
        return (hour < 10 ? "0" : string.Empty) + hour + ":" + (min < 10 ? "0" : string.Empty) + min + ":" + (second < 10 ? "0" : string.Empty) + second;
    }

    /// <summary>
    /// Formats only minutes and seconds; whole hours are discarded, so 90061000 ms gives "01:01".
    /// </summary>
    public static string FormatTime2(long time)
    {
        long min = time / 1000 / 60 % 60;
        long second = time / 1000 % 60;
        return (min < 10 ? "0" : string.Empty) + min + ":" + (second < 10 ? "0" : string.Empty) + second;
    }

    /// <summary>
    /// 根据宠物格子开启，得到第1个开启等级
    /// </summary>
    /// <param name="basic"></param>
    /// <returns></returns>
    public static int GetOneOnOpenLv(XmlData.s_petGridOpen_Basic basic)
    {
        // Returns the first non-zero of level_one, level_two and level_three in that order, or 0
        // when all three are 0.
        if (basic.level_one != 0)
        {
            return basic.level_one;
        }
        else if (basic.level_two != 0)
        {
            return basic.level_two;
        }
        else if (basic.level_three != 0)
        {
            return basic.level_three;
        }
        return 0;
    }

    /// <summary>
    /// time and arrowsState belong to the caller and carry the animation between repeated calls. A
    /// missing vertical scroll bar is created on the panel the first time. The up arrow hides at
    /// scrollValue ≤ 0.1 and the down arrow at ≥ 0.9, and both hide when the content cannot scroll
    /// vertically.
    /// </summary>
    public static void RefreshArrowsVertical(UISprite upImg, UISprite downImg, UIDraggablePanel panel, ref float time, ref bool arrowsState)
    {
        if (panel.verticalScrollBar == null)
        {
            panel.verticalScrollBar = panel.gameObject.AddComponent<UIScrollBar>();
            panel.verticalScrollBar.scrollValue = 0;
            panel.verticalScrollBar.direction = UIScrollBar.Direction.Vertical;
        }

        if (panel.verticalScrollBar.scrollValue <= 0.1f || !panel.shouldMoveVertically)
        {
            if (upImg.gameObject.activeSelf)
            {
                upImg.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!upImg.gameObject.activeSelf)
            {
                upImg.gameObject.SetActive(true);
            }
        }

        if (panel.verticalScrollBar.scrollValue >= 0.9f || !panel.shouldMoveVertically)
        {
            if (downImg.gameObject.activeSelf)
            {
                downImg.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!downImg.gameObject.activeSelf)
            {
                downImg.gameObject.SetActive(true);
            }
        }

        // Every 0.5 s the up arrow moves 3 units down and the down arrow 3 up when arrowsState is
        // true, or back again when it is false. The state then flips, so each arrow alternates
        // between two positions instead of drifting.
        if (Time.time - time >= 0.5f)
        {
            int v = 3;
            if (arrowsState)
            {
                upImg.transform.localPosition = new Vector3(upImg.transform.localPosition.x, upImg.transform.localPosition.y - v, upImg.transform.localPosition.z);
                downImg.transform.localPosition = new Vector3(downImg.transform.localPosition.x, downImg.transform.localPosition.y + v, downImg.transform.localPosition.z);
            }
            else
            {
                upImg.transform.localPosition = new Vector3(upImg.transform.localPosition.x, upImg.transform.localPosition.y + v, upImg.transform.localPosition.z);
                downImg.transform.localPosition = new Vector3(downImg.transform.localPosition.x, downImg.transform.localPosition.y - v, downImg.transform.localPosition.z);
            }

            arrowsState = arrowsState ? false : true;
            time = Time.time;
        }
    }

    /// <summary>
    /// Horizontal counterpart of RefreshArrowsVertical. The left arrow hides at scrollValue ≤ 0.1
    /// and the right at ≥ 0.9, both hide when the content cannot scroll horizontally, and the
    /// bobbing moves left −3 and right +3, then back.
    /// </summary>
    public static void RefreshArrowsHorizontal(UISprite leftImg, UISprite rightImg, UIDraggablePanel panel, ref float time, ref bool arrowsState)
    {
        if (panel.horizontalScrollBar == null)
        {
            panel.horizontalScrollBar = panel.gameObject.AddComponent<UIScrollBar>();
            panel.horizontalScrollBar.scrollValue = 0;
            panel.horizontalScrollBar.direction = UIScrollBar.Direction.Horizontal;
        }

        if (panel.horizontalScrollBar.scrollValue <= 0.1f || !panel.shouldMoveHorizontally)
        {
            if (leftImg.gameObject.activeSelf)
            {
                leftImg.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!leftImg.gameObject.activeSelf)
            {
                leftImg.gameObject.SetActive(true);
            }
        }

        if (panel.horizontalScrollBar.scrollValue >= 0.9f || !panel.shouldMoveHorizontally)
        {
            if (rightImg.gameObject.activeSelf)
            {
                rightImg.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!rightImg.gameObject.activeSelf)
            {
                rightImg.gameObject.SetActive(true);
            }
        }

        if (Time.time - time >= 0.5f)
        {
            int v = 3;
            if (arrowsState)
            {
                leftImg.transform.localPosition = new Vector3(leftImg.transform.localPosition.x - v, leftImg.transform.localPosition.y, leftImg.transform.localPosition.z);
                rightImg.transform.localPosition = new Vector3(rightImg.transform.localPosition.x + v, rightImg.transform.localPosition.y, rightImg.transform.localPosition.z);
            }
            else
            {
                leftImg.transform.localPosition = new Vector3(leftImg.transform.localPosition.x + v, leftImg.transform.localPosition.y, leftImg.transform.localPosition.z);
                rightImg.transform.localPosition = new Vector3(rightImg.transform.localPosition.x - v, rightImg.transform.localPosition.y, rightImg.transform.localPosition.z);
            }

            arrowsState = arrowsState ? false : true;
            time = Time.time;
        }
    }

    /// <summary>
    /// Reuses a child named "TipsInlinePanel" under tipsObj, or creates one from
    /// Resources/Panel/TipsInlinePanel with unit scale and zero position and rotation. Setting the
    /// name lets later calls find this panel instead of creating another. The prefab must carry
    /// GameUITipsInline.
    /// </summary>
    public static void ShowInlineTips(pBag item, GameObject tipsObj, bool isShowStrength = false, bool isShowContrast = false)
    {
        Transform t = tipsObj.transform.FindChild("TipsInlinePanel");
        if (t == null)
        {
            GameObject obj = Resources.Load("Panel/TipsInlinePanel") as GameObject;
            GameObject temp = GameObject.Instantiate(obj) as GameObject;
            temp.name = "TipsInlinePanel";
            temp.transform.parent = tipsObj.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = Vector3.zero;
            temp.transform.localEulerAngles = Vector3.zero;
            t = temp.transform;
        }
        t.GetComponent<GameUITipsInline>().ShowTips(item, isShowStrength, isShowContrast);
    }

    /// <summary>
    /// Works like the pBag overload but takes a template id; a newly created panel sits at local z
    /// −10, while an existing panel keeps its position.
    /// </summary>
    public static void ShowInlineTips(int nItemId, GameObject tipsObj, bool isShowStrength = false, bool isShowContrast=false)
    {
        Transform t = tipsObj.transform.FindChild("TipsInlinePanel");
        if (t == null)
        {
            GameObject obj = Resources.Load("Panel/TipsInlinePanel") as GameObject;
            GameObject temp = GameObject.Instantiate(obj) as GameObject;
            temp.name = "TipsInlinePanel";
            temp.transform.parent = tipsObj.transform;
            temp.transform.localScale = Vector3.one;
            temp.transform.localPosition = new Vector3(0,0,-10);
            temp.transform.localEulerAngles = Vector3.zero;
            t = temp.transform;
        }
        t.GetComponent<GameUITipsInline>().ShowTips(nItemId, isShowStrength, isShowContrast);
    }

    /// <summary>
    /// 判断是否队长
    /// </summary>
    /// <returns></returns>
    public static bool IsLeader()
    {
        // The player counts as leader only when teamID is non-zero and their roleID is the first
        // entry in teamMember.
        if (NetData.player.teamID != 0 && NetData.player.teamMember.Count>0 && NetData.player.teamMember[0]==NetData.player.roleID)
            return true;
        return false;
    }
    /// <summary>
    /// 根据名称获取颜色
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static Color32 GetNameColor(string name)
    {
        // The player's own name is checked before the friend list, using exact case-sensitive
        // equality; everyone else gets white.
        if (name.Equals(NetData.player.name))
        {
            return new Color32(82, 239, 85, 255);
        }
        if (UIData.IsMyFriend(name))
        {
            return new Color32(0, 255, 0, 255);
        }
        return Color.white;
    }

    /// <summary>
    /// 得到开启格的对象
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static XmlData.s_petGridOpen_Basic GetOpenGrid(OpenGridType type)
    {
        // Returns the entry for the next locked grid, indexed by how many are already open:
        // petlimit for pets, the skill bar count of the pet in GameUIPetPanel, or the training
        // list length. PetStorage, other types and fully opened bars give a new default entry,
        // never null. The type must be a key of petGridOpen.
        List<XmlData.s_petGridOpen_Basic> gridIndex = XmlData.petGridOpen[type].gridIndex;
        if (type == OpenGridType.Pet)//宠物栏
        {
            if (NetData.player.petlimit < gridIndex.Count)
            {
                return gridIndex[NetData.player.petlimit];
            }
        }
        else if (type == OpenGridType.PetSkill)//技能栏
        {
            if (GameUIPetPanel.Instance.targetData.skillBarCount < gridIndex.Count)
            {
                return gridIndex[(int)GameUIPetPanel.Instance.targetData.skillBarCount];
            }
        }
        else if (type == OpenGridType.PetStorage)//仓库
        {
        }
        else if (type == OpenGridType.PetTrain)//培养栏
        {
            if (NetData.player.trainList.Count < gridIndex.Count)
            {
                return gridIndex[NetData.player.trainList.Count];
            }
        }
        return new XmlData.s_petGridOpen_Basic();
    }

    /// <summary>
    /// 保存屏蔽列表
    /// </summary>
    public static void SaveNoSayList()
    {
        if (NetData.player.roleID <= 0)
        {
            return;
        }
        // Joins the names with '|' (for example "a|b") and stores them under "NoSayList" plus
        // roleID; nothing is saved without a positive roleID. A name that contains '|' is read
        // back by GetNoSayList as two entries.
        string listString = string.Empty;
        int counter = 0;
        foreach (string nsl in NetData.player.noSayList)
        {
            if (counter!=0)
            {
                listString += "|";
            }
            else
            {
                counter = 1;
            }
            listString += nsl;
        }
        PlayerPrefs.SetString("NoSayList" + NetData.player.roleID, listString);
    }

    /// <summary>
    /// 获取屏蔽列表
    /// </summary>
    /// <returns></returns>
    public static List<string> GetNoSayList()
    {
        // Reads back what SaveNoSayList stored for the same roleID; an empty or missing value
        // gives an empty list.
        List<string> nSayList = new List<string>();
        if (NetData.player.roleID <= 0)
        {
            return nSayList;
        }
        string[] splitResult = null;
        string noSayString = PlayerPrefs.GetString("NoSayList" + NetData.player.roleID);
        if (noSayString != null && !noSayString.Equals(string.Empty))
        {
            splitResult = noSayString.Split('|');
        }
        if (splitResult != null)
        {
            foreach (string ss in splitResult)
            {
                nSayList.Add(ss);
            }
        }
        return nSayList;
    }

    /// <summary>
    /// Wraps the text in a pChat of the given channel, has the player's chatBarManager format it,
    /// and posts the result to the chat bar through UIManager.
    /// </summary>
    public static void ShowSystemInfo(ChannelType type,string str)
    {
        pChat chat = new pChat();
        chat.type = type;
        chat.sContents = str;
        string contents = NetData.player.chatBarManager.ChangeSaveString(chat);
        UIManager.AddMessage(UIManager.UIEvent.ChatBar, 0, 0, contents);
    }

    /// <summary>
    /// The flag is passed as 1 or 0 in the first numeric argument of the ShowHeadInfo message.
    /// </summary>
    public static void ShowHeadInfo(string info,bool isShowChatBar=false)
    {
        UIManager.AddMessage(UIManager.UIEvent.ShowHeadInfo, isShowChatBar?1:0, 0, info);
    }

    /// <summary>
    /// Returns a fixed label per GuildJob, not looked up through GetLanguage; any other value gives
    /// empty text.
    /// </summary>
    public static string GetGuildJob(GuildJob job)
    {
        if (job == GuildJob.FuHuiZhang)
        {
            return "副会长";
        }
        else if (job == GuildJob.HuiYuan)
        {
            return "会员";
        }
        else if (job == GuildJob.HuiZhang)
        {
            return "会长";
        }
        return string.Empty;
    }

    /// <summary>
    /// Each of the three roles has its own color; any other value gives white.
    /// </summary>
    public static Color32 GetGuildJobColor(GuildJob job)
    {
        if (job == GuildJob.FuHuiZhang)
        {
            return new Color32(255,132,0,255);
        }
        else if (job == GuildJob.HuiYuan)
        {
            return Color.yellow;
        }
        else if (job == GuildJob.HuiZhang)
        {
            return Color.red;
        }
        return Color.white;
    }

    public static string GetOcName(ocType oc)
    {
        return GetLanguage(XmlData.roleTemplate[oc].name);
    }

    /// <summary>
    /// Depends on the declaration order of ocType, since each color covers a contiguous range of
    /// values; a value added inside a range takes that color, and values outside all four ranges
    /// are white.
    /// </summary>
    public static Color32 GetOcColor(ocType oc)
    {
        if (oc >= ocType._龙_ && oc <= ocType._兔_)
        {
            return new Color32(221, 36, 36, 255);
        }
        else if (oc >= ocType._大枭_ && oc <= ocType._白沙_)
        {
            return new Color32(21, 178, 219, 255);
        }
        else if (oc >= ocType._鬼魅_ && oc <= ocType._巨蜂_)
        {
            return new Color32(63, 216, 46, 255);
        }
        else if (oc >= ocType._女王_ && oc <= ocType._荆棘_)
        {
            return new Color32(190, 41, 204, 255);
        }
        return new Color32(255, 255, 255, 255);
    }

    //DateTime时间格式转换为Unix时间戳格式
    public static long GetMilliseconds(System.DateTime time)
    {
        // Returns the milliseconds between the 1970 epoch, converted to local time, and time; the
        // cast truncates fractional milliseconds.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (long)(time - startTime).TotalMilliseconds;
    }

    //将Unix时间戳转换为DateTime类型时间
    public static System.DateTime GetDateTime(long milliseconds)
    {
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        
        // Appending "0000" to the digits multiplies by 10000, turning milliseconds into
        // 100-nanosecond ticks, so 1500 becomes 15000000 ticks, or 1.5 s. The ticks are added to
        // the same local epoch that GetMilliseconds subtracts, so the two mirror each other.
        // Values too large for the multiplied digits make long.Parse throw.
        string t = milliseconds + "0000";
        long lTime = long.Parse(t);
        TimeSpan toNow = new TimeSpan(lTime); // 得出时间差异s
        
        return startTime.Add(toNow);
    }

    /// <summary>
    /// Wraps the quality name, read at language id -135025 minus the quality's byte value, in its
    /// color code closed by "[-]".
    /// </summary>
    public static string GetQualityName(Quality quality)
    {
        return UIData.ColorToString(UIDataShare.GetQualityColor(quality)) + GetLanguage(-135025 - (byte)quality) + "[-]";
    }

    /// <summary>
    /// Bound and unbound gold are pooled, so 30 + 80 covers a price of 100 even though neither
    /// covers it alone.
    /// </summary>
    public static bool IsGoldEnough(int gold)
    {
        if ((NetData.player.gold + NetData.player.bindGlod) >= gold)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Applies the same pooled check to money and bindMoney.
    /// </summary>
    public static bool IsMoneyEnough(int money)
    {
        if ((NetData.player.money + NetData.player.bindMoney) >= money)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the same pooled sums used by IsGoldEnough and IsMoneyEnough.
    /// </summary>
    public static int GetAllGold()
    {
        return NetData.player.gold + NetData.player.bindGlod;
    }

    public static int GetAllMoney()
    {
        return NetData.player.money + NetData.player.bindMoney;
    }

    /// <summary>
    /// Concatenates a random first part and a random last part for the given sex. Random.Range with
    /// ints excludes the upper bound, so every index is valid, but an empty list throws. Other Sex
    /// values give empty text.
    /// </summary>
    public static string GetRandomName(Sex sex)
    {
        string name = string.Empty;
        int idx = 0;
        switch(sex)
        {
            case Sex.Man:
                idx = UnityEngine.Random.Range(0, XmlData.firstName_Man.Count);
                name += XmlData.firstName_Man[idx];
                idx = UnityEngine.Random.Range(0, XmlData.lastName_Man.Count);
                name += XmlData.lastName_Man[idx];
                break;
            case Sex.Woman:
                idx = UnityEngine.Random.Range(0, XmlData.firstName_Woman.Count);
                name += XmlData.firstName_Woman[idx];
                idx = UnityEngine.Random.Range(0, XmlData.lastName_Woman.Count);
                name += XmlData.lastName_Woman[idx];
                break;
            default:
                break;
        }
        return name;
    }

    /// <summary>
    /// 功能开启判断
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsFunctionOpen(int type)
    {
        // Only conditionType 1, where the player's level must be at least conditionValue, can open
        // a function; types that are not configured and any other condition type count as closed.
        if (XmlData.functionOpen.ContainsKey(type))
        {
            XmlData.s_funtionOpen fo = XmlData.functionOpen[type];
            if (fo.conditionType == 1)//等级开启
            {
                if (NetData.player.level >= fo.conditionValue)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null when the type is not configured.
    /// </summary>
    public static XmlData.s_funtionOpen getFunctionOpen(int type)
    {
        if(XmlData.functionOpen.ContainsKey(type))
            return XmlData.functionOpen[type];
        return null;
    }

    /// <summary>
    /// When the function is closed, shows a head message with the required level and returns false.
    /// The type must exist in functionOpen, because the message dereferences getFunctionOpen's
    /// result.
    /// </summary>
    public static bool checkFunctionOpenLevel(int type)
    {
        if(!IsFunctionOpen(type))
        {
            LBTool.ShowHeadInfo(string.Format("{0}级开启。",getFunctionOpen(type).conditionValue),false);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns the quality's basic factor × the template value for attr, without EquipEvolveRatio,
    /// or 0 when the template lacks attr. UIData.GetItemByItemId must return a template object.
    /// </summary>
    public static float getEquipBaseAttrValue(pBag item,pAttribute attr)
    {
        float v = 0.0f;
        XmlData.s_itemTemplate t = UIData.GetItemByItemId(item.itemid);
        if(t.attr!=null && t.attr.ContainsKey(attr))
        {
            return XmlData.equipmentQuality[item.quality].basic * t.attr[attr];
        }
        return v;
    }

    /// <summary>
    /// Returns the first added attribute of this kind rather than a sum of duplicates, or 0 when
    /// there is none.
    /// </summary>
    public static int getEquipAddAttrValue(pBag item,pAttribute attr)
    {
        int v = 0;
        int c = item.addAttr.Count;
        for(int i = 0;i<c;i++)
        {
            pAddAttr p = item.addAttr[i];
            if(p.bAttrIndex==attr)
            {
                v = p.nAttrValue;
                break;
            }
        }
        return v;
    }

    /// <summary>
    /// Scans grooves in order, skipping those with bGrooveState 0 and stones without a template.
    /// The first stone whose template typeS equals attr ends the scan and yields that template's
    /// first attribute value in dictionary order; the result is 0 when nothing matches.
    /// </summary>
    public static int getEquipStoneAttrValue(pBag item,byte attr)
    {
        int v = 0;
        if (item.stoneInlay != null)
        {
            int c = item.stoneInlay.Count;
            if (c > 0)
            {
                for (int i = 0; i < c; i++)//循环槽
                {
                    if (item.stoneInlay[i].bGrooveState == 0)//槽里面没有镶嵌
                        continue;
                    int itemId = item.stoneInlay[i].nStoneId;//宝石Id
                    if (XmlData.itemTemplate.ContainsKey(itemId))
                    {
                        XmlData.s_itemTemplate t_item = XmlData.itemTemplate[itemId];//找到物品模板
                        if (t_item.typeS == attr)//是否等于配置属性
                        {
                            foreach (pAttribute pa in t_item.attr.Keys)//获取对应属性
                            {
                                v = t_item.attr[pa];
                                break;
                            }
                            break;
                        }

                    }
                }
            }

        }
        return v;
    }

    /// <summary>
    /// 得到设备信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetDeviceInfo(int id)
    {
        string ip = string.Empty, model = string.Empty;
        string mac = string.Empty, root = string.Empty;
        //设备名
        string curModel = SystemInfo.deviceModel;
        //设备系统
        string system = SystemInfo.operatingSystem;

        // Builds id, "||", the ip field, "|" and the root field; both fields are empty strings
        // here, so id 7 gives "7|||".
        return id + "||" + ip + "|" + root;
    }

    private string intToIP(int i)
    {
        return (i & 0xFF) + "." + ((i >> 8) & 0xFF) + "." + ((i >> 16) & 0xFF) + "." + ((i >> 24) & 0xFF);
    }

    /// <summary>
    /// 得到货币类型 图标
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetMoneyTypeIcon(MoneyType type,bool isBig = false)
    {
        // Bound and unbound gold and money each have a large and a small sprite; Honor has one
        // sprite whatever isBig is, and other types give empty text.
        if (type == MoneyType.BindGold)
        {
            if (isBig)
            {
                return "GoldBangDing";
            }
            else
            {
                return "GoldBangDingXiao";
            }
        }
        else if (type == MoneyType.BindMoney)
        {
            if (isBig)
            {
                return "YuanBaoBangDing";
            }
            else
            {
                return "YuanBaoBangDingXiao";
            }
        }
        else if (type == MoneyType.Gold)
        {
            if (isBig)
            {
                return "GoldWeiBangDing";
            }
            else
            {
                return "Gold";
            }
        }
        else if (type == MoneyType.Money)
        {
            if (isBig)
            {
                return "YuanBaoWeiBangDing";
            }
            else
            {
                return "YuanBao";
            }
        }
        else if (type == MoneyType.Honor)
        {
            return "RongYuZhi";
        }
        return string.Empty;
    }

    /// <summary>
    /// 找到NPC在那个地图上
    /// </summary>
    /// <param name="npcID"></param>
    /// <returns></returns>
    public static int FindNpcInAllMap(int npcID)
    {
        // Returns the first map in mapTemplate's enumeration order whose npc list contains the id,
        // or 0 when none does; maps with a null npc list are skipped.
        int mapID = 0;
        foreach (KeyValuePair<int, XmlData.s_mapTemplate> kv in XmlData.mapTemplate)
        {
            if (kv.Value.npc != null)
            {
                foreach (XmlData.s_npcInfo temp in kv.Value.npc)
                {
                    if (temp.id == npcID)
                    {
                        mapID = kv.Key;
                        break;
                    }
                }
                if (mapID != 0)
                {
                    break;
                }
            }
        }
        return mapID;
    }

    /// <summary>
    /// The largest of the four element values wins. Comparisons are strict, so ties go to the
    /// earlier of air, fire, land and water: air 3 with fire 3 gives Wind, and all zeros also give
    /// Wind.
    /// </summary>
    public static PetElement GetMonsterElement(int itemID)
    {
        XmlData.s_monsterTemplate monster = XmlData.monsterTemplate[itemID];
        PetElement type = PetElement.Wind;
        int ambit = monster.element_air;
        if (monster.element_fire > ambit)
        {
            ambit = monster.element_fire;
            type = PetElement.Fire;
        }
        if (monster.element_land > ambit)
        {
            ambit = monster.element_land;
            type = PetElement.Land;
        }
        if (monster.element_water > ambit)
        {
            ambit = monster.element_water;
            type = PetElement.Water;
        }
        return type;
    }

    /// <summary>
    /// Returns a frame sprite name per element; any other value gives empty text.
    /// </summary>
    public static string GetMonsterElementName(PetElement petElement)
    {
        switch(petElement)
        {
            case PetElement.Fire:
                return "HuoShuXingKuang";
            case PetElement.Land:
                return "DiShuXingKuang";
            case PetElement.Water:
                return "ShuiShuXingKuang";
            case PetElement.Wind:
                return "QiShuXingKuang";
        }
        return string.Empty;
    }

    /// <summary>
    /// Maps Fire→Water, Water→Land, Land→Wind and Wind→Fire; GetGoodElement reverses each step, so
    /// applying both returns the original element. Other values give Fire.
    /// </summary>
    public static PetElement GetBadElement(PetElement petElement)
    {
        switch(petElement)
        {
            case PetElement.Fire:
                return PetElement.Water;
            case PetElement.Land:
                return PetElement.Wind;
            case PetElement.Water:
                return PetElement.Land;
            case PetElement.Wind:
                return PetElement.Fire;
        }
        return PetElement.Fire;
    }

    /// <summary>
    /// Maps Fire→Wind, Wind→Land, Land→Water and Water→Fire, the reverse of GetBadElement; other
    /// values give Fire.
    /// </summary>
    public static PetElement GetGoodElement(PetElement petElement)
    {
        switch (petElement)
        {
            case PetElement.Fire:
                return PetElement.Wind;
            case PetElement.Land:
                return PetElement.Water;
            case PetElement.Water:
                return PetElement.Fire;
            case PetElement.Wind:
                return PetElement.Land;
        }
        return PetElement.Fire;
    }
}
