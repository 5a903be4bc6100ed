/*
 * Builds scene objects (player and NPC frames, models, battle fighters, effects, gates, collect
 * zones, treasure chests, quest markers and maps) in response to queued messages. AddInstance
 * packs a type, id, name, state and optional parent into an instanceData and posts it through
 * GControl. Awake registered Instance for that event, and Instance routes each message to a
 * per-type method that branches on the state (NORMAL, BATTLE, SHOW, BIND, EMPLOY). Those methods
 * fill in frame and mod transforms in the shared NetData dictionaries and in
 * Battle.battleData.fighters, taking models from DownloadManager.GetDownloaded. The static helpers
 * are called directly and depend on Awake having filled the static prefab fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Awake must run on an enabled object before any message is handled or any static helper is
/// called, since it registers the handler and fills the static prefab fields.
/// </summary>
public class InstanceManager : MonoBehaviour
{
    /// <summary>
    /// Download keys for shared effects. The same strings go to AddDown in Awake and to
    /// GetDownloaded later, so each pair has to match exactly.
    /// </summary>
    public const string Gate = "efA1_002";
    public const string MySmallMap = "efC1_020";
    public const string Collect_Head = "efC1_027";
    public const string Way_Head = "efC1_025";
    public const string Task_Collect = "efC1_026";
    public Transform playerPrefab;
    public Transform npcPrefab;
    public Transform monsterPrefab;
    public Transform collectPrefab;
    public Transform shadowPrefab;
    public Transform treasurePrefab;
    /// <summary>
    /// Indexed by the marker level computed in InstanceQuest (0, 1 or 2), so it needs at least
    /// three entries.
    /// </summary>
    public Transform[] TaskPrefab;
    public Transform touchPrefab;
    public Transform focusPrefab;
    /// <summary>
    /// Only element 0 is ever instantiated, by InstanceTarget.
    /// </summary>
    public Transform[] targetPrefab;
    /// <summary>
    /// Static copies of the inspector prefabs, so static methods can instantiate them without an
    /// instance. They stay null until Awake runs.
    /// </summary>
    public static Transform touch;
    public static Transform focus;
    public static Transform[] target;
    /// <summary>
    /// Set only when a NORMAL effect message named Gate arrives. InstanceGate instantiates it, so
    /// that message has to be handled before any GATE message.
    /// </summary>
    Transform gatePrefab;
    void Awake()
    {
        touch = touchPrefab;
        focus = focusPrefab;
        target = targetPrefab;
        // Shared effects are requested at startup. Later code asks for them by these names with
        // GetDownloaded and gets nothing if the download has not finished.
        // The gate's effect is asked for as NORMAL: InstanceEffect keeps it as gatePrefab (a BIND one without an object to bind to is dropped).
        DownloadManager.AddDown(Gate, StateData.gameType.EFFECT, StateData.instanceState.NORMAL, null);
        DownloadManager.AddDown(MySmallMap, StateData.gameType.EFFECT, StateData.instanceState.BIND, null);
        DownloadManager.AddDown(Collect_Head, StateData.gameType.EFFECT, StateData.instanceState.BIND, null);
        DownloadManager.AddDown(Way_Head, StateData.gameType.EFFECT, StateData.instanceState.BIND, null);
        DownloadManager.AddDown(Task_Collect, StateData.gameType.EFFECT, StateData.instanceState.BIND, null);
        // Every message posted by AddInstance reaches Instance through this registration.
        GControl.AddEvent(GControl.GEvent.Instance, Instance);
    }
    /// <summary>
    /// m.obj is cast straight to instanceData, so a message of another shape on this event throws.
    /// Types with no case here are ignored.
    /// </summary>
    void Instance(Message m)
    {
        InstanceManager.instanceData idata = (InstanceManager.instanceData)m.obj;
        switch (idata.type)
        {
            case StateData.gameType.ROLE:
                InstanceRole(idata);
                break;
            case StateData.gameType.NPC:
                InstanceNpc(idata);
                break;
            case StateData.gameType.MERCENARY:
                InstanceMercenary(idata);
                break;
            case StateData.gameType.ROBOT:
                InstanceRobot(idata);
                break;
            case StateData.gameType.GATE:
                InstanceGate(idata);
                break;
            case StateData.gameType.COLLECT:
                InstanceCollect(idata);
                break;
            case StateData.gameType.MAP:
                InstanceMap(idata);
                break;
            case StateData.gameType.MONSTER:
                InstanceMonster(idata);
                break;
            case StateData.gameType.QUEST:
                InstanceQuest(idata);
                break;
            case StateData.gameType.EFFECT:
                InstanceEffect(idata);
                break;
            case StateData.gameType.TREASURE:
                InstanceTreasure(idata);
                break;
        }
    }
    /// <summary>
    /// The meaning of id depends on the branch: a role or NPC id in the world, a fighter seat index
    /// (cast to byte) in battle, a map template id for gates and collect zones. complete separates
    /// the first message that builds a frame (false) from the later one that attaches the model
    /// (true). bind is the parent used by BIND states.
    /// </summary>
    public struct instanceData
    {
        public StateData.gameType type;
        public int id;
        public string name;
        public StateData.instanceState state;
        public bool complete;
        public Transform bind;
    }
    /// <summary>
    /// bind, when given, must be a GameObject or the cast throws. id is also passed as the message
    /// id. The struct is copied into the message, so later changes to data do not reach the
    /// handler.
    /// </summary>
    public static void AddInstance(StateData.gameType type, int id, string name, StateData.instanceState state, bool c = false, object bind = null)
    {
        InstanceManager.instanceData data = new instanceData();
        data.id = id;
        data.state = state;
        data.name = name;
        data.type = type;
        data.complete = c;
        if (bind != null)
            data.bind = ((GameObject)bind).transform;
        GControl.AddMessage(GControl.GEvent.Instance, id, data);
    }
    /// <summary>
    /// The first call for a chest builds the frame, the model, the name label and the "Open"
    /// animation setup, and stores them in td. Every call, including the first, then sets what is
    /// shown for td.state. A later call with td.mod set only updates that visibility.
    /// </summary>
    public void InstanceTreasure(InstanceManager.instanceData idata)
    {
        TreasureData td = NetData.RD[idata.id];
        if (td.mod == null)
        {
            Transform tf = Instantiate(treasurePrefab) as Transform;
            tf.parent = NetData.player.frame.parent;
            td.frame = tf;
            tf.position = td.lastPosition;
            tf.name = idata.id.ToString();
            // The chest model is fetched from the NPC download category, keyed by the message
            // name.
            Transform refTf = DownloadManager.GetDownloaded(StateData.gameType.NPC, idata.name);
            Transform tfMod = Instantiate(refTf) as Transform;
            tfMod.parent = tf;
            tfMod.localPosition = Vector3.zero;
            tfMod.localEulerAngles = new Vector3(0, 180, 0);
            td.mod = tfMod;
            // The model needs children named "O" and "P". The state switch below reads them
            // without null checks.
            td.open = tfMod.Find("O");
            td.protect = tfMod.Find("P");
            AddName("Treasure", tfMod, 1.0f, LBTool.GetLanguage(XmlData.treasureTemplate[td.rid].name));
            // Putting "Open" on layer 2 lets it play over animations on lower layers, which
            // Unity's animation layering gives priority to.
            AnimationState state = tfMod.animation["Open"];
            state.layer = 2;
        }
        switch (td.state)
        {
            case StateData.treasureState.Show:
                td.open.gameObject.SetActive(false);
                td.protect.gameObject.SetActive(false);
                break;
            case StateData.treasureState.Protect:
                td.open.gameObject.SetActive(false);
                td.protect.gameObject.SetActive(true);
                break;
            case StateData.treasureState.Opened:
                td.mod.animation.Play("Open");
                td.open.gameObject.SetActive(true);
                td.protect.gameObject.SetActive(false);
                // An opened chest plays its animation and is then queued for removal through
                // DestroyManager.
                DestroyManager.AddDestroy(StateData.gameType.TREASURE, idata.id, StateData.instanceState.BIND, false);
                break;
        }
    }
    /// <summary>
    /// Handles effect messages. BIND attaches a copy of the downloaded effect to idata.bind with a
    /// zeroed local pose. NORMAL only records the gate prefab, and any other name is ignored.
    /// </summary>
    public void InstanceEffect(InstanceManager.instanceData idata)
    {
        if (idata.state == StateData.instanceState.BIND)
        {
            if (idata.bind != null)
            {
                Transform tfMod = DownloadManager.GetDownloaded(StateData.gameType.EFFECT, idata.name);
                Transform effect = Instantiate(tfMod)as Transform;
                effect.parent = idata.bind;
                effect.localPosition = Vector3.zero;
                effect.localEulerAngles = Vector3.zero;
            }
        }
        else
        {
            if (idata.name == Gate)
                gatePrefab = DownloadManager.GetDownloaded(StateData.gameType.EFFECT, Gate);
        }
    }
    /// <summary>
    /// Returns null when the effect has not been downloaded. A positive t schedules destruction
    /// after t seconds: t = 2 removes the copy two seconds after it is made. The default -1 keeps
    /// it until someone destroys it.
    /// </summary>
    public static Transform InstanceEffect(string n, float t = -1)
    {
        Transform tfm = DownloadManager.GetDownloaded(StateData.gameType.EFFECT, n);
        if (tfm != null)
        {
            Transform te = Instantiate(tfm) as Transform;
            if (t > 0)
                Destroy(te.gameObject, t);
            return te;
        }
        else
            return null;
    }
    /// <summary>
    /// idata.id is a map template id. Each configured gate gets a copy of gatePrefab at its
    /// position, named after the gate id, with a trigger sphere of radius 0.75, a label 1.3 above
    /// it, layer 16 and the "Gate" tag. A map with no gate table produces nothing.
    /// </summary>
    void InstanceGate(InstanceManager.instanceData idata)
    {
        if (XmlData.mapTemplate[idata.id].gate != null)
        {
            foreach (int gateid in XmlData.mapTemplate[idata.id].gate.Keys)
            {
                Transform tf = Instantiate(gatePrefab) as Transform;
                tf.name = gateid.ToString();
                tf.position = XmlData.mapTemplate[idata.id].gate[gateid];
                tf.parent = NetData.player.frame.parent;
                // The collider is added at runtime, and the next line reads it back to make it a
                // trigger, so walking into it raises trigger events rather than blocking.
                tf.gameObject.AddComponent<SphereCollider>().radius = 0.75f;
                tf.GetComponent<SphereCollider>().isTrigger = true;
                AddName("Gate", tf, 1.3f, LBTool.GetLanguage(XmlData.gateTemplate[gateid].infor));
                LBTool.SetLayer(tf, 16);//layer
                LBTool.SetTag(tf, "Gate");
            }
        }
    }
    /// <summary>
    /// Spawns one collect zone per map entry, named by its id. The uniform scale equals sci.range,
    /// so a range of 3 gives a zone three times the prefab's size. Assigning the parent afterwards
    /// keeps the world position just set.
    /// </summary>
    void InstanceCollect(InstanceManager.instanceData idata)
    {
        if (XmlData.mapTemplate[idata.id].collect != null)
        {
            for (int i = 0; i < XmlData.mapTemplate[idata.id].collect.Count; i++)
            {
                XmlData.s_collectInfo sci = XmlData.mapTemplate[idata.id].collect[i];
                Transform tf = Instantiate(collectPrefab) as Transform;
                tf.name = sci.id.ToString();
                tf.position = sci.vec;
                tf.localScale = Vector3.one * sci.range;
                tf.parent = NetData.player.frame.parent;
            }
        }
    }
    /// <summary>
    /// The model is fetched once for every state, but only some branches use this tfMod.
    /// </summary>
    void InstanceRole(InstanceManager.instanceData idata)
    {
        Transform tfMod = DownloadManager.GetDownloaded(idata.type, idata.name);
        if (idata.state == StateData.instanceState.NORMAL)
        {
            if (idata.id == NetData.player.roleID)
            {
                // DestroyImmediate removes the old player model at once instead of at the end of
                // the frame, so only the new model is under the frame afterwards.
                if (NetData.player.mod != null)
                    DestroyImmediate(NetData.player.mod.gameObject);
                Transform tf = Instantiate(tfMod) as Transform;
                tf.parent = NetData.player.frame;
                tf.localPosition = Vector3.zero;
                tf.localEulerAngles = Vector3.zero;
                NetData.player.mod = tf;
                // Layer 17 is applied to the player model only; other players' models keep the
                // prefab's layer.
                LBTool.SetLayer(tf, 17);
                AddName(tf.parent.tag, NetData.player.frame, 1.1f, NetData.player.name);
                InstanceShadow(NetData.player.frame, 0.8f);
            }
            else
            {
                // Other players take two messages. complete = false builds a frame from
                // playerPrefab at lastPosition and links it to PlayerAI. complete = true then
                // attaches the downloaded model to that frame, so the frame message has to come
                // first. An id missing from NetData.PD is ignored.
                if (NetData.PD.ContainsKey(idata.id))
                {
                    if (idata.complete)
                    {
                        Transform tf = Instantiate(tfMod) as Transform;
                        tf.parent = NetData.PD[idata.id].frame;
                        tf.localPosition = Vector3.zero;
                        tf.localEulerAngles = Vector3.zero;
                        tf.localScale = Vector3.one;
                        NetData.PD[idata.id].mod = tf;
                        AddName(tf.parent.tag, NetData.PD[idata.id].frame, 1.1f, NetData.PD[idata.id].name);
                    }
                    else
                    {
                        Transform tf = Instantiate(playerPrefab) as Transform;
                        tf.parent = NetData.player.frame.parent;
                        tf.position = NetData.PD[idata.id].lastPosition;
                        tf.name = idata.id.ToString();
                        // A new frame starts turned 180 degrees about the vertical axis, the same
                        // yaw used for treasure models.
                        tf.eulerAngles = new Vector3(0, 180, 0);
                        tf.GetComponent<PlayerAI>().pd = NetData.PD[idata.id];
                        NetData.PD[idata.id].frame = tf;
                        InstanceShadow(tf, 0.8f);

                    }
                }
            }
            // Team members also get a UI model refresh whenever they are built in the world.
            if (NetData.player.teamMember.Contains(idata.id))
                UIManager.AddMessage(UIManager.UIEvent.ModRefresh, idata.id, 0, idata.type);
        }
        else if (idata.state == StateData.instanceState.BATTLE)
        {
            Transform tf = null;
            // In battle, idata.id is a fighter seat. The player's seat clones the player's current
            // world model. Another seat clones that player's world model when it is loaded, and
            // otherwise falls back to a fresh copy of the download named idata.name.
            if ((byte)idata.id == Battle.battleData.playerSite)
            {
                tf = Instantiate(NetData.player.mod) as Transform;
            }
            else
                if (NetData.PD.ContainsKey(Battle.battleData.fighters[(byte)idata.id].id)&&NetData.PD[Battle.battleData.fighters[(byte)idata.id].id].mod!=null)
                    tf = Instantiate(NetData.PD[Battle.battleData.fighters[(byte)idata.id].id].mod) as Transform;
                else
                    tf = Instantiate(DownloadManager.GetDownloaded(idata.type, idata.name)) as Transform;
            tf.parent = Battle.battleData.fighters[(byte)idata.id].frame;
            tf.localPosition = Vector3.zero;
            tf.localEulerAngles = Vector3.zero;
            Battle.battleData.fighters[(byte)idata.id].mod = tf;
            // Every battle model starts in the Fight pose. A fighter already at 0 hp also gets
            // Die, so it appears defeated on entry.
            tf.GetComponent<Animator>().SetBool(StateData.pAct.Fight.ToString(), true);
            if (Battle.battleData.fighters[(byte)idata.id].hp == 0)
            {
                tf.GetComponent<Animator>().SetBool("Die", true);
            }
            InstanceShadow(tf, 0.8f);
            // The battle label text is idata.name, the same string used as the download key in the
            // fallback above.
            AddName(tf.parent.tag, tf, 1.1f, idata.name);

        }
        else if (idata.state == StateData.instanceState.SHOW)
        {
            // On the login screen only the character whose id matches CreatePanel.tempOC is built.
            // Messages for any other id are dropped, so only the current choice is displayed.
            if (GControl.nowState == GControl.gameState.Login)
            {
                if ((byte)CreatePanel.Instance.tempOC != (byte)idata.id)
                    return;
                Transform tf = Instantiate(tfMod) as Transform;
                tf.parent = CreatePanel.Instance.Site;
                tf.localPosition = Vector3.zero;
                tf.localEulerAngles = Vector3.zero;
                tf.localScale = Vector3.one * 1.2f;
                Transform stf = null;//头部特效
                Transform flrTf = null;//地面特效
                // Four ids get extra effects: a head effect and a floor effect for 13, 7 and 19,
                // and only a floor effect for 25. Any id without an effect is shown without one.
                if (idata.id == 13)//挫虚
                {
                    stf = InstanceEffect("efC1_007_01", -1);
                    flrTf = InstanceEffect("efC1_007", -1);
                }
                else if (idata.id == 7)//振天音
                {
                    stf = InstanceEffect("efC1_012_01", -1);
                    flrTf = InstanceEffect("efC1_012", -1);
                }
                else if (idata.id == 19)//化道门
                {
                    stf = InstanceEffect("efD1_017", -1);
                    flrTf = InstanceEffect("efC1_018", -1);
                }
                else if (idata.id == 25)//极界绝
                {
                    flrTf = InstanceEffect("efC1_019", -1);
                }
                if (stf != null)
                {
                    // The head effect follows the model's "Bip001 Prop1" child, so the model must
                    // contain that child.
                    stf.parent = LBTool.GetChild(tf, "Bip001 Prop1");
                    stf.localPosition = Vector3.zero;
                    stf.localEulerAngles = Vector3.zero;
                }
                if (flrTf != null)
                {
                    // The floor effect copies the model's world position and rotation and is then
                    // parented to CreatePanel.Instance.Site, so it stays on the ground and does
                    // not follow the model's animation.
                    flrTf.parent = tf.parent;
                    flrTf.position = tf.position;
                    flrTf.eulerAngles = tf.eulerAngles;
                    flrTf.parent = CreatePanel.Instance.Site;
                }
                // Show1 is switched on briefly by DoAct, so the creation screen plays that action
                // once.
                StartCoroutine(DoAct(tf, StateData.pAct.Show1));
                InstanceShadow(tf, 0.8f);
                
            }
            else
                UIManager.AddMessage(UIManager.UIEvent.ModRefresh, idata.id, 0, idata.type);
        }
        else if (idata.state == StateData.instanceState.EMPLOY)
        {
            // EMPLOY creates nothing here. It passes the type as a byte and the download name to
            // the UI, which builds its own view.
            UIManager.AddMessage(UIManager.UIEvent.ModRefresh, idata.id, (byte)idata.type, idata.name);
        }
        else if (idata.state == StateData.instanceState.BIND)
        {
            if (idata.bind != null)
            {
                Transform tfm = Instantiate(tfMod) as Transform;
                tfm.parent = idata.bind;
                tfm.localPosition = Vector3.zero;
                tfm.localEulerAngles = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Sets the bool, waits 0.2 seconds, then clears it, so the Animator sees a short pulse much
    /// like a trigger. The null check covers a model destroyed during the wait, which Unity's
    /// overloaded == reports as null.
    /// </summary>
    IEnumerator DoAct(Transform tf, StateData.pAct a)
    {
        tf.GetComponent<Animator>().SetBool(a.ToString(), true);
        yield return new WaitForSeconds(0.2f);
        if (tf != null)
            tf.GetComponent<Animator>().SetBool(a.ToString(), false);
    }
    /// <summary>
    /// Monster models exist only in battle (seat ids) or as a UI refresh for SHOW. Other states do
    /// nothing.
    /// </summary>
    void InstanceMonster(InstanceManager.instanceData idata)
    {
        Transform tfMod = DownloadManager.GetDownloaded(StateData.gameType.MONSTER, idata.name);
        if (idata.state == StateData.instanceState.BATTLE)
        {
            // The template comes from the fighter's rid. Its bhw.y sets the shadow width and bhw.x
            // the label height.
            XmlData.s_monsterTemplate m = XmlData.monsterTemplate[Battle.battleData.fighters[(byte)idata.id].rid];
            Transform tf = Instantiate(tfMod) as Transform;
            tf.parent = Battle.battleData.fighters[(byte)idata.id].frame;
            tf.localPosition = Vector3.zero;
            tf.localEulerAngles = Vector3.zero;
            tf.GetComponent<Animator>().SetBool(StateData.pAct.Fight.ToString(), true);
            if (Battle.battleData.fighters[(byte)idata.id].hp == 0)
            {
                tf.GetComponent<Animator>().SetBool("Die", true);
            }
            Battle.battleData.fighters[(byte)idata.id].mod = tf;
            InstanceShadow(tf, m.bhw.y);
            Battle.battleData.fighters[(byte)idata.id].name = LBTool.GetLanguage(m.name);
            // Only fighters of type MONSTER get the rare prefix. A mercenary pet's label takes its
            // colour quality from the mercenary template of the fighter returned by
            // Battle.GetCompanion for this seat.
            if (Battle.battleData.fighters[(byte)idata.id].type == StateData.fighterType.MONSTER && m.isRare)
                AddName(tf.parent.tag, tf, m.bhw.x, "(稀有)" + Battle.battleData.fighters[(byte)idata.id].name);
            else if (Battle.battleData.fighters[(byte)idata.id].type == StateData.fighterType.MERCENARYPET)
                AddName(tf.parent.tag, tf, m.bhw.x, Battle.battleData.fighters[(byte)idata.id].name, "", XmlData.mercenaryTemplate[Battle.battleData.fighters[Battle.GetCompanion((byte)idata.id)].rid].quality);
            else
                AddName(tf.parent.tag, tf, m.bhw.x, Battle.battleData.fighters[(byte)idata.id].name);
        }
        else if (idata.state == StateData.instanceState.SHOW)
        {
            UIManager.AddMessage(UIManager.UIEvent.ModRefresh, idata.id, (byte)idata.type, idata.name);
        }
    }
    /// <summary>
    /// idata.id is an NPC id, and NPCs not in NetData.ND are skipped. The quest list is rebuilt
    /// from scratch on every call. It holds quests this NPC starts that are CANDO, and quests it
    /// ends that are FAIL, COMPLETE or CANCOMPLETE.
    /// </summary>
    void InstanceQuest(InstanceManager.instanceData idata)
    {
        int npc = idata.id;
        if (!NetData.ND.ContainsKey(npc))
            return;
        NetData.ND[npc].questList = new Dictionary<int, StateData.questState>();
        foreach (int questid in NetData.player.quest.Keys)
        {
            if (XmlData.questTemplate.ContainsKey(questid))
            {
                if (XmlData.questTemplate[questid].startNpc == npc && NetData.player.quest[questid] == StateData.questState.CANDO)
                {
                    NetData.ND[npc].questList.Add(questid, NetData.player.quest[questid]);
                }
                else if (XmlData.questTemplate[questid].endNpc == npc)
                {
                    if (NetData.player.quest[questid] == StateData.questState.FAIL || NetData.player.quest[questid] == StateData.questState.COMPLETE || NetData.player.quest[questid] == StateData.questState.CANCOMPLETE)
                        NetData.ND[npc].questList.Add(questid, NetData.player.quest[questid]);
                }
            }
        }
        // The old marker is always removed. With an empty list no new one is made, so an NPC with
        // nothing to offer loses its marker.
        if (NetData.ND[npc].quest != null)
            Destroy(NetData.ND[npc].quest.gameObject);
        if (NetData.ND[npc].questList.Count != 0)
        {
            // Picks the marker level: 2 if any quest is COMPLETE, else 1 if any is CANDO, else 0
            // (only FAIL or CANCOMPLETE). The sum < 2 guard makes the result independent of order:
            // a list of {COMPLETE, CANDO} gives 2.
            int sum = 0;
            foreach (int qid in NetData.ND[npc].questList.Keys)
            {
                if (NetData.ND[npc].questList[qid] == StateData.questState.COMPLETE)
                    sum = 2;
                else if (NetData.ND[npc].questList[qid] == StateData.questState.CANDO && sum < 2)
                    sum = 1;
            }
            Transform quest = Instantiate(TaskPrefab[sum]) as Transform;
            XmlData.s_npcTemplate s_n = XmlData.npcTemplate[npc];
            NetData.ND[npc].quest = quest;
            quest.parent = NetData.ND[idata.id].frame;
            // The marker floats 0.7 above the template's bhw.x height: bhw.x = 2.0 puts it at 2.7
            // on the NPC frame.
            quest.localPosition = new Vector3(0, s_n.bhw.x + 0.7f, 0);
        }
    }
    /// <summary>
    /// idata.id is a fighter seat. The model always comes from the download named idata.name, and
    /// the label uses the mercenary template's localised name and quality.
    /// </summary>
    void InstanceMercenary(InstanceManager.instanceData idata)
    {
        Transform tfRef = DownloadManager.GetDownloaded(idata.type, idata.name);
        Transform tf = Instantiate(DownloadManager.GetDownloaded(idata.type, idata.name)) as Transform;
        tf.parent = Battle.battleData.fighters[(byte)idata.id].frame;
        tf.localPosition = Vector3.zero;
        tf.localEulerAngles = Vector3.zero;
        Battle.battleData.fighters[(byte)idata.id].mod = tf;
        tf.GetComponent<Animator>().SetBool(StateData.pAct.Fight.ToString(), true);
        if (Battle.battleData.fighters[(byte)idata.id].hp == 0)
        {
            tf.GetComponent<Animator>().SetBool("Die", true);
        }
        InstanceShadow(tf, 0.8f);
        // idata is a by-value copy, so replacing name here changes only the label text, not the
        // caller's data.
        idata.name = LBTool.GetLanguage(XmlData.mercenaryTemplate[Battle.battleData.fighters[(byte)idata.id].rid].name);
        AddName(tf.parent.tag, tf, 1.1f, idata.name, "", XmlData.mercenaryTemplate[Battle.battleData.fighters[(byte)idata.id].rid].quality);
    }
    /// <summary>
    /// Built like a mercenary, but the label uses the robottemplate entry found by the fighter's id
    /// field and shows the stored name as it is.
    /// </summary>
    void InstanceRobot(InstanceManager.instanceData idata)
    {
        Transform tfRef = DownloadManager.GetDownloaded(idata.type, idata.name);
        Transform tf = Instantiate(DownloadManager.GetDownloaded(idata.type, idata.name)) as Transform;
        tf.parent = Battle.battleData.fighters[(byte)idata.id].frame;
        tf.localPosition = Vector3.zero;
        tf.localEulerAngles = Vector3.zero;
        Battle.battleData.fighters[(byte)idata.id].mod = tf;
        tf.GetComponent<Animator>().SetBool(StateData.pAct.Fight.ToString(), true);
        if (Battle.battleData.fighters[(byte)idata.id].hp == 0)
        {
            tf.GetComponent<Animator>().SetBool("Die", true);
        }
        InstanceShadow(tf, 0.8f);
        idata.name = XmlData.robottemplate[Battle.battleData.fighters[(byte)idata.id].id].name;
        AddName(tf.parent.tag, tf, 1.1f, idata.name);
    }
    /// <summary>
    /// BIND attaches a copy of the NPC model to idata.bind. BATTLE builds a fighter model on a
    /// seat. Every other state builds world NPCs in two phases, like other players: complete =
    /// false makes frames from npcPrefab, and complete = true attaches models to them.
    /// </summary>
    void InstanceNpc(InstanceManager.instanceData idata)
    {
        if (idata.state == StateData.instanceState.BIND)
        {
            if (idata.bind != null)
            {
                Transform tfRef = DownloadManager.GetDownloaded(StateData.gameType.NPC, idata.name);
                Transform tf = Instantiate(tfRef) as Transform;
                tf.parent = idata.bind;
                tf.localPosition = Vector3.zero;
                tf.localEulerAngles = Vector3.zero;
            }
        }
        else if (idata.state == StateData.instanceState.BATTLE)
        {
            XmlData.s_npcTemplate s_n = XmlData.npcTemplate[Battle.battleData.fighters[(byte)idata.id].rid];
            Transform tfRef = DownloadManager.GetDownloaded(StateData.gameType.NPC, idata.name);
            Transform tf = Instantiate(tfRef) as Transform;
            tf.parent = Battle.battleData.fighters[(byte)idata.id].frame;
            tf.localPosition = Vector3.zero;
            tf.localEulerAngles = Vector3.zero;
            tf.GetComponent<Animator>().SetBool(StateData.pAct.Fight.ToString(), true);
            if (Battle.battleData.fighters[(byte)idata.id].hp == 0)
            {
                tf.GetComponent<Animator>().SetBool("Die", true);
            }
            Battle.battleData.fighters[(byte)idata.id].mod = tf;
            InstanceShadow(tf, s_n.bhw.y);
            AddName(tf.parent.tag, tf, s_n.bhw.x, LBTool.GetLanguage(s_n.name));
        }
        else
        {
            // COLLECT and TRIGGER NPCs use NetData.FD and get one frame per entry in lastPosition,
            // with matching rotation entries. Every other type uses NetData.ND and gets a single
            // frame.
            if (XmlData.npcTemplate[idata.id].type == StateData.NpcType.COLLECT || XmlData.npcTemplate[idata.id].type == StateData.NpcType.TRIGGER)
            {
                for (int i = 0; i < NetData.FD[idata.id].lastPosition.Count; i++)
                {
                    if (!idata.complete)
                    {
                        Transform tf = Instantiate(npcPrefab) as Transform;
                        tf.parent = NetData.player.frame.parent;
                        tf.position = NetData.FD[idata.id].lastPosition[i];
                        tf.name = idata.id.ToString();
                        tf.eulerAngles = new Vector3(0f, NetData.FD[idata.id].rotation[i], 0f);
                        tf.GetComponent<FNpcAI>().fd = NetData.FD[idata.id];
                        tf.GetComponent<FNpcAI>().site = i;
                        XmlData.s_npcTemplate s_n = XmlData.npcTemplate[idata.id];
                        // The label anchor is kept on FNpcAI as namePrefab.
                        tf.GetComponent<FNpcAI>().namePrefab = AddName("Npc", tf, s_n.bhw.x, idata.name);
                        // A shadow is added only when the template names a prefab.
                        if (s_n.prefab != null)
                        {
                            InstanceShadow(tf, s_n.bhw.y);
                        }

                        NetData.FD[idata.id].frame.Add(tf);
                        // npcPrefab carries both NpcAI and FNpcAI. These frames drop NpcAI and
                        // MoveMotor and keep FNpcAI, while single NPCs below drop FNpcAI.
                        Destroy(tf.GetComponent<NpcAI>());
                        Destroy(tf.GetComponent<MoveMotor>());
                        Transform ef = DownloadManager.GetDownloaded(StateData.gameType.EFFECT, Task_Collect);
                        // Until the effect is downloaded an empty object stands in, so FNpcAI and
                        // GControl.RefreshFNpc always have an effectPrefab to switch.
                        Transform efshow = ef != null ? Instantiate(ef) as Transform : new GameObject(Task_Collect).transform;
                        efshow.parent = tf;
                        efshow.localPosition = Vector3.zero;
                        efshow.localScale = Vector3.one;
                        efshow.gameObject.SetActive(false);
                        // frame[i] is the frame just added only while this NPC's frame list was
                        // empty before the loop, so index i and position i stay aligned.
                        NetData.FD[idata.id].frame[i].GetComponent<FNpcAI>().effectPrefab = efshow;

                    }
                    else
                    {

                        // The model phase walks the same positions and attaches one model to each
                        // existing frame[i]. The frames therefore have to exist, one per position,
                        // before the complete message arrives.
                        Transform tfRef = DownloadManager.GetDownloaded(StateData.gameType.NPC, idata.name);
                        Transform tf = Instantiate(tfRef) as Transform;
                        tf.name = i.ToString();
                        tf.parent = NetData.FD[idata.id].frame[i];
                        NetData.FD[idata.id].mod.Add(tf);
                        tf.localPosition = Vector3.zero;
                        tf.localEulerAngles = Vector3.zero;

                    }

                }
            }
            else
            {
                if (!idata.complete)
                {
                    Transform tf = Instantiate(npcPrefab) as Transform;
                    tf.parent = NetData.player.frame.parent;
                    tf.position = NetData.ND[idata.id].lastPosition;
                    tf.name = idata.id.ToString();
                    tf.eulerAngles = new Vector3(0f, NetData.ND[idata.id].rotation, 0f);
                    tf.GetComponent<NpcAI>().nd = NetData.ND[idata.id];
                    Destroy(tf.GetComponent<FNpcAI>());
                    XmlData.s_npcTemplate s_n = XmlData.npcTemplate[idata.id];
                    AddName("Npc", tf, s_n.bhw.x, idata.name, LBTool.GetLanguage(s_n.title));
                    if (s_n.prefab != null)
                    {
                        InstanceShadow(tf, s_n.bhw.y);
                    }
                    // The frame is stored before InstanceQuest runs, because the quest marker is
                    // parented to this frame.
                    NetData.ND[idata.id].frame = tf;
                    InstanceQuest(idata);
                }
                else
                {
                    Transform tfRef = DownloadManager.GetDownloaded(StateData.gameType.NPC, idata.name);
                    Transform tf = Instantiate(tfRef) as Transform;
                    tf.parent = NetData.ND[idata.id].frame;
                    tf.localPosition = Vector3.zero;
                    tf.localEulerAngles = Vector3.zero;
                    NetData.ND[idata.id].mod = tf;
                }
            }
        }
    }
    /// <summary>
    /// NORMAL replaces the loaded scenes with the map and then adds one overlay scene: "Game" at
    /// once if Q is held or two touches are down, "Story1" below level 4, "Story6" at level 4 when
    /// Story5.Jump is set, and otherwise "Game". For example, level 2 gives Story1, and level 4
    /// without Jump gives Game.
    /// </summary>
    void InstanceMap(InstanceManager.instanceData idata)
    {
        if (idata.state == StateData.instanceState.NORMAL)
        {
            Application.LoadLevel(idata.name);
            if (Input.GetKey(KeyCode.Q) || Input.touchCount == 2)
            {
                Application.LoadLevelAdditiveAsync("Game");
                return;
            }
            if (NetData.player.level < 4)
                Application.LoadLevelAdditiveAsync("Story1");
            else if(NetData.player.level==4&&Story5.Jump)
            {
                Application.LoadLevelAdditiveAsync("Story6");
                // The flag is cleared so Story6 is chosen for only one map load.
                Story5.Jump = false;
            }
            else
                Application.LoadLevelAdditiveAsync("Game");
        }
        else if (idata.state == StateData.instanceState.SHOW||idata.state == StateData.instanceState.BATTLE)
        {
            // SHOW and BATTLE load the map on top of the current scenes in a coroutine and act
            // once it finishes. Other states do nothing.
            StartCoroutine(AsyncInstanceMap(idata));
        }
    }
    IEnumerator AsyncInstanceMap(InstanceManager.instanceData idata)
    {
        AsyncOperation async = Application.LoadLevelAdditiveAsync(idata.name);
        yield return async;
        // Battle code waits on mapReady, which is set only after the additive load completes.
        if (idata.state == StateData.instanceState.BATTLE)
            Battle.battleData.mapReady = true;
        else if (idata.state == StateData.instanceState.SHOW)
        {
            // Bloom is added only when the setting is on and the camera does not already have it,
            // so repeated loads do not stack copies.
            if(GameData.Bloom&&Camera.main.gameObject.GetComponent<MobileBloom>()==null)//开启Bloom
                Camera.main.gameObject.AddComponent<MobileBloom>();
            CreatePanel.Instance.IsLoad = true;
            if (ServerPanel.Instance.gb != null)
            {
                ServerPanel.Instance.gb.ButtonExit();
                ServerPanel.Instance.gb = null;
            }
            // -1 has every bit set, and subtracting 2048 (1 << 11) clears only bit 11. The main
            // camera therefore draws every layer except 11, the layer InstanceTemp puts its
            // display copies on.
            Camera.main.camera.cullingMask = -1-2048;
        }

    }
    /// <summary>
    /// Creates an empty "top" anchor above tf and asks the UI to attach a label to it, passing {t,
    /// n, anchor, title} and the quality as a byte. The height is h + 0.15, or h + 0.3 when a title
    /// is given (h = 1.1 gives 1.25 or 1.4). A null title is not string.Empty, so it takes the
    /// higher offset. The world position is set before parenting, so the offset survives the
    /// parent's scale.
    /// </summary>
    Transform AddName(string t, Transform tf, float h, string n, string title = "", StateData.Quality quility = StateData.Quality.NONE)
    {
        GameObject go = new GameObject();
        go.name = "top";
        if (title == string.Empty)
            go.transform.position = tf.position + new Vector3(0, h + 0.15f, 0);
        else
            go.transform.position = tf.position + new Vector3(0, h + 0.3f, 0);
        go.transform.parent = tf;
        object o = new object[]{t, n, go.transform,title};
        UIManager.AddMessage(UIManager.UIEvent.AddName, (byte)quility, 0, o);
        return go.transform;
    }
    /// <summary>
    /// Scale is set to 2w before parenting, and assigning the parent keeps world scale, so the
    /// shadow is 2w wide in the world whatever the parent's scale (w = 0.8 gives 1.6). The 0.01
    /// lift is applied afterwards in the parent's local space.
    /// </summary>
    void InstanceShadow(Transform tf, float w)
    {
        Transform ts = Instantiate(shadowPrefab) as Transform;
        ts.name = "shadow";
        ts.localScale = new Vector3(w, w, w) * 2;
        ts.parent = tf;
        ts.localPosition = new Vector3(0, 0.01f, 0);
    }
    /// <summary>
    /// Each tap clears the current focus and leaves a touch marker at pos that is destroyed after
    /// one second.
    /// </summary>
    public static void InstanceTouch(Vector3 pos)
    {
        InputControl.FocusClear();
        GameObject g = Instantiate(touch.gameObject, pos, Quaternion.identity) as GameObject;
        Destroy(g, 1f);
    }
    /// <summary>
    /// Only one focus ring exists at a time: the one held by InputControl.focus is destroyed first.
    /// The new ring is returned but not stored in InputControl.focus here. Its world scale is w,
    /// because the scale is set before parenting.
    /// </summary>
    public static Transform InstanceFocus(Transform tf, float w)
    {
        if (InputControl.focus != null)
            Destroy(InputControl.focus.gameObject);
        Transform t = Instantiate(focus) as Transform;
        t.localScale = new Vector3(w, w, w);
        t.parent = tf;
        t.localPosition = new Vector3(0f, 0.02f, 0f);
        return t;
    }
    /// <summary>
    /// The marker copies tf's localScale as its world scale (set before parenting) and sits 0.02
    /// above tf's origin.
    /// </summary>
    public static Transform InstanceTarget(Transform tf)
    {
        Transform t = Instantiate(target[0]) as Transform;
        t.localScale = tf.localScale;
        t.parent = tf;
        t.localPosition = Vector3.up * 0.02f;
        return t;
    }
    /// <summary>
    /// Replaces the state effect above the player or a known player's model. COLLECT and
    /// TASKCOLLECT use Collect_Head, and AUTOMOVE uses Way_Head. Any other state only removes the
    /// previous effect. An unknown id, a missing model or an effect not yet downloaded leaves
    /// nothing attached.
    /// </summary>
    public static void InstanceState(int id, StateData.pState s)
    {
        Transform frame = null;
        if (id == NetData.player.roleID)
        {
            frame = NetData.player.mod;
            if(NetData.player.statePrefab!=null)
                Destroy(NetData.player.statePrefab.gameObject);
        }
        else if(NetData.PD.ContainsKey(id))
        {
            frame = NetData.PD[id].mod;
            if (NetData.PD[id].statePrefab != null)
                Destroy(NetData.PD[id].statePrefab.gameObject);
        }
        Transform stateHead = null;
        switch (s)
        {
            case StateData.pState.COLLECT:
            case StateData.pState.TASKCOLLECT:
                stateHead = DownloadManager.GetDownloaded(StateData.gameType.EFFECT, Collect_Head);
                break;
            case StateData.pState.AUTOMOVE:
                stateHead = DownloadManager.GetDownloaded(StateData.gameType.EFFECT, Way_Head);
                break;
        }
        if (stateHead != null&&frame!=null)
        {
            Transform effect = Instantiate(stateHead) as Transform;
            effect.parent = frame;
            effect.localPosition = Vector3.zero;
            effect.localScale = Vector3.one;
            if (id == NetData.player.roleID)
            {
                NetData.player.statePrefab = effect;
            }
            else if(NetData.PD.ContainsKey(id))
            {
                NetData.PD[id].statePrefab = effect;
            }
        }
    }
    /// <summary>
    /// Clears p and places a display copy of a role, monster or NPC under it on layer 11, returning
    /// that copy or null. Destroy is deferred to the end of the frame, so the old children still
    /// exist during this call. When the model is not downloaded yet, a download is queued and null
    /// is returned.
    /// </summary>
    public static Transform InstanceTemp(int id, StateData.gameType t, Transform p, string mn = "")
    {
        Transform tf = null;
        foreach (Transform te in p)
            Destroy(te.gameObject);
        string m = mn;
        switch (t)
        {
            case StateData.gameType.ROLE:
                if (id == NetData.player.roleID)
                {
                    tf = Instantiate(NetData.player.mod) as Transform;
                    tf.parent = p;
                    tf.localScale = Vector3.one;
                    tf.localPosition = Vector3.zero;
                    tf.localEulerAngles = Vector3.zero;
                    LBTool.SetLayer(tf, 11);
                }
                else if (NetData.player.teamMember.Contains(id))
                {


                    // For team members the model name always comes from their role template,
                    // replacing any mn passed in. The world model is cloned when loaded, otherwise
                    // the downloaded one. If neither is available nothing is created or queued.
                    m = XmlData.roleTemplate[NetData.player.teamDetails[id].oc].prefab;
                    if (NetData.PD.ContainsKey(id) && NetData.PD[id].mod != null)
                    {
                        tf = Instantiate(NetData.PD[id].mod) as Transform;

                        tf.parent = p;
                        tf.localPosition = Vector3.zero;
                        tf.localEulerAngles = Vector3.zero;
                        LBTool.SetLayer(tf, 11);
                        NetData.player.teamDetails[id].mod = tf;
                    }
                    else
                    {
                        if (DownloadManager.role.ContainsKey(m))
                        {
                            tf = Instantiate(DownloadManager.GetDownloaded(StateData.gameType.ROLE, m)) as Transform;
                            tf.parent = p;
                            tf.localPosition = Vector3.zero;
                            tf.localEulerAngles = Vector3.zero;
                            LBTool.SetLayer(tf, 11);
                            NetData.player.teamDetails[id].mod = tf;
                        }

                    }

                }
                else if (m != string.Empty)
                {
                    if (DownloadManager.role.ContainsKey(m))
                    {
                        tf = Instantiate(DownloadManager.GetDownloaded(StateData.gameType.ROLE, m)) as Transform;
                        tf.parent = p;
                        tf.localPosition = Vector3.zero;
                        tf.localEulerAngles = Vector3.zero;
                        LBTool.SetLayer(tf, 11);
                    }
                    else
                    {
                        DownloadManager.AddDown(m, StateData.gameType.ROLE, StateData.instanceState.EMPLOY, null);
                    }
                }
                break;
            case StateData.gameType.MONSTER:
                if (m == string.Empty)
                {
                    // An empty name falls back to the template's prefab. The template is still
                    // read for volume below, so id must be a valid monster id either way.
                    m = XmlData.monsterTemplate[id].prefab;
                }
                if (DownloadManager.otherAlive.ContainsKey(m))
                {
                    tf = Instantiate(DownloadManager.GetDownloaded(StateData.gameType.MONSTER, m)) as Transform;
                    tf.parent = p;
                    // Volume scales the model relative to its scale after parenting: volume 1.5
                    // makes it one and a half times as large.
                    tf.localScale = tf.localScale * XmlData.monsterTemplate[id].volume;
                    tf.localPosition = Vector3.zero;
                    tf.localEulerAngles = Vector3.zero;
                    LBTool.SetLayer(tf, 11);
                }
                else
                {
                    DownloadManager.AddDown(id, StateData.gameType.MONSTER, StateData.instanceState.SHOW);
                }
                break;
            case StateData.gameType.NPC:
                if (m == string.Empty)
                {
                    m = XmlData.npcTemplate[id].prefab;
                }
                if (DownloadManager.otherAlive.ContainsKey(m))
                {
                    tf = Instantiate(DownloadManager.GetDownloaded(StateData.gameType.NPC, m)) as Transform;
                    tf.parent = p;
                    tf.localPosition = Vector3.zero;
                    tf.localEulerAngles = Vector3.zero;
                    LBTool.SetLayer(tf, 11);
                }
                else
                {
                    DownloadManager.AddDown(id, StateData.gameType.NPC, StateData.instanceState.SHOW);
                }
                break;
        }
        return tf;
    }

}
