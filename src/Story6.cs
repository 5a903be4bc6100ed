/*
 * Runs a scripted guide battle against fighter 17 as a chain of coroutines. Start stores this
 * transform in S6 and starts Step1, which plays dialogue. Step2 builds battleData through
 * InitBattle and waits for the battle map before switching to the battle view. Step3 and Step5
 * fill Battle.StepbyStep with fixed attacks through AddStep and post ROUNDFLOW. Step3, Step4 and
 * Step6 each wait for the static Continue flag to turn true and then clear it, so every wait needs
 * a fresh signal. Step6 sends the player to scene 4 and clears S6 and Battle.isShow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Story6 : MonoBehaviour {
    /// <summary>
    /// These are rid values for AddFight. ZS_PET is used both for an NPC, read from npcTemplate,
    /// and for a PET, read from monsterTemplate.
    /// </summary>
    private const int ZS_PET = 69;
    private const int FS_PET = 78;
    private const int QS_PET = 82;
    public Transform ZS;
    public Transform FS;
    public Transform QS;
    public Transform Player;
    public Transform Boss;
    public Transform TalkP;
    public UILabel TalkT;
    public GameObject RD, LD, RU, LU;
    public CameraEffect CE;
    public GameObject Camera1;
    public static Transform S6;
    public static bool Continue;
    private bool isTalk;
    void Start()
    {
        S6 = transform;
        GameData.Guide_Level_Four = true;
        StartCoroutine(Step1());
    }
    IEnumerator Step1()
    {
        // Fades in from black over four seconds. The fade is not awaited, so the Fight flags below
        // are set halfway through it.
        StartCoroutine(Fade(4, false));
        yield return new WaitForSeconds(2);
        StartCoroutine(DoAct(ZS, StateData.pAct.Fight, 0));
        StartCoroutine(DoAct(FS, StateData.pAct.Fight, 0));
        StartCoroutine(DoAct(QS, StateData.pAct.Fight, 0));
        StartCoroutine(DoAct(Player, StateData.pAct.Fight, 0));
        yield return new WaitForSeconds(2);
        // Each DoTalk is awaited, so the four lines play one after another, each until a click;
        // the first sits over Boss with the LD tail shown.
        yield return StartCoroutine(DoTalk(Vector3.zero, 120060, Color.red, 1, Boss, 3f, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120061, Color.white, 1, FS, 1.2f, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120062, Color.white, 2, ZS, 1.2f, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120063, Color.white, 2, ZS, 1.2f, 0, 30));
        StartCoroutine(Step2());
    }
    IEnumerator Step2()
    {
        // InitBattle must run before the wait below, because that loop reads Battle.battleData and
        // its mapReady flag.
        InitBattle();
        //等几秒
        CE.BackSide = false;
        yield return new WaitForSeconds(0.8f);
        while (Battle.battleData == null || !Battle.battleData.mapReady) yield return null;
        Camera1.SetActive(false);
        GameData.Normal.SetActive(false);
        GameData.Battle.SetActive(true);
        UIManager.UIMainCamera.parent.gameObject.SetActive(true);
        StartCoroutine(Step3());
    }
    IEnumerator Step3()
    {
        //台词1
        while (!Continue) yield return null;
        Continue = false;
        // Fighter 17 is the MONSTER that InitBattle added at csite 17, and its mod transform
        // anchors the bubble. dir 4 halves the 2-unit height to 1.
        yield return StartCoroutine(DoTalk(Vector3.zero, 120064, Color.red, 4, Battle.battleData.fighters[17].mod, 2f, 0, 40));
        // A new list replaces any earlier steps, so the round holds only the steps added below.
        Battle.StepbyStep = new List<Battle.Step>();
        //怪物攻击
        AddStep(Battle.orderType.SKILL, 17, 161, 2, -20200, Battle.hurtResult.SUCCESS, false, 0, Battle.talkType.Skill);
        // From here every step targets 17. Fighters 3, 8, 1 and 6 hit first, then the player, then
        // 4 and 9. The hits total -24440, including the player's -3280.
        AddStep(Battle.orderType.SKILL, 3, 2007, 17, -3330, Battle.hurtResult.SUCCESS, false, 120065, Battle.talkType.Skill);
        AddStep(Battle.orderType.SKILL, 8, 609, 17, -3710, Battle.hurtResult.SUCCESS, false, 0, Battle.talkType.Skill);
        AddStep(Battle.orderType.SKILL, 1, 4005, 17, -3300, Battle.hurtResult.SUCCESS, false, 120066, Battle.talkType.Skill);
        AddStep(Battle.orderType.SKILL, 6, 608, 17, -3700, Battle.hurtResult.SUCCESS, false, 0, Battle.talkType.Skill);
        //玩家
        switch (NetData.player.oc)
        {
            case StateData.ocType.APPRENTICESOLDIER:
                AddStep(Battle.orderType.SKILL, 2, 1, 17, -3280, Battle.hurtResult.SUCCESS, false, 120067, Battle.talkType.Skill);
                break;
            case StateData.ocType.MAGICAPPRENTICE:
                AddStep(Battle.orderType.SKILL, 2, 2, 17, -3280, Battle.hurtResult.SUCCESS, false, 120067, Battle.talkType.Skill);
                break;
            case StateData.ocType.FIEARMS:
                AddStep(Battle.orderType.SKILL, 2, 3, 17, -3280, Battle.hurtResult.SUCCESS, false, 120067, Battle.talkType.Skill);
                break;
            case StateData.ocType.APPRENTICE:
                AddStep(Battle.orderType.SKILL, 2, 4, 17, -3280, Battle.hurtResult.SUCCESS, false, 120067, Battle.talkType.Skill);
                break;
        }
        AddStep(Battle.orderType.SKILL, 4, 1003, 17, -3400, Battle.hurtResult.SUCCESS, false, 120069, Battle.talkType.Skill);
        AddStep(Battle.orderType.SKILL, 9, 610, 17, -3720, Battle.hurtResult.SUCCESS, false, 0, Battle.talkType.Skill);
        // This is posted only after every step is added, so the full list is in place when the
        // message is queued.
        GControl.AddMessage(GControl.GEvent.BattleState, 0.0f, StateData.fState.ROUNDFLOW);
        StartCoroutine(Step4());
    }
    IEnumerator Step4()
    {
        while (!Continue) yield return null;
        Continue = false;
        // Fighter 7 joins mid-battle at site 5. Its frame comes from Battle.We[7], and its model
        // is queued for download before the pet panel refreshes slot 7.
        AddFight(7, StateData.fighterType.NPC, 0, 64, string.Empty, 10000000, 5);
        Battle.battleData.fighters[7].frame = Battle.We[7];
        DownloadManager.AddDown(7, StateData.gameType.HALFSTORY, StateData.instanceState.LOAD);
        NewBattlePanel.Instance.PetSummonRefresh(7);
        //台词2
        yield return new WaitForSeconds(1);
        yield return StartCoroutine(DoTalk(Vector3.zero, 120070, Color.red, 4, Battle.battleData.fighters[17].mod, 2f, 0, 40));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120071, Color.red, 4, Battle.battleData.fighters[17].mod, 2f, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120072, Color.red, 4, Battle.battleData.fighters[17].mod, 2f, 0, 30));
        // This bubble moves to fighter 7 with the RU tail; dir 3 halves its 3-unit height to 1.5.
        yield return StartCoroutine(DoTalk(Vector3.zero, 120073, Color.cyan, 3, Battle.battleData.fighters[7].mod, 3f, 0, 40));
        yield return new WaitForSeconds(0.5f);
        Step5();
    }
    void Step5()
    {
        // Step5 is a plain method, not a coroutine, so it builds the round and posts ROUNDFLOW in
        // one frame before Step6 starts waiting.
        Battle.StepbyStep = new List<Battle.Step>();
        //指挥
        AddStep(Battle.orderType.SKILL, 7, 166, 17, -20006, Battle.hurtResult.SUCCESS, false, 0, Battle.talkType.Skill);
        //魔王
        AddStep(Battle.orderType.SKILL, 17, 166, 2, -20080, Battle.hurtResult.SUCCESS, false, 120075, Battle.talkType.Skill);
        GControl.AddMessage(GControl.GEvent.BattleState, 0.0f, StateData.fState.ROUNDFLOW);
        StartCoroutine(Step6());
    }
    IEnumerator Step6()
    {
        while (!Continue) yield return null;
        Continue = false;
        yield return new WaitForSeconds(2);
        // dir 0 with no tf leaves the bubble at TalkP's local origin with all four tail objects
        // hidden.
        yield return StartCoroutine(DoTalk(Vector3.zero, 120076, Color.cyan, 0, null, 2f, 0, 30));
        yield return new WaitForSeconds(1);
        NetData.player.sceneID=4;
        GControl.AddMessage(GControl.GEvent.GameState, 0.0f, GControl.gameState.Load);
        GControl.AddMessage(GControl.GEvent.PlayerState, NetData.player.roleID, StateData.pState.GATE);
        S6 = null;
        Battle.isShow = false;
    }
    /// <summary>
    /// Starts a fresh BattleData and adds seven fighters. csite keys the fighters table and becomes
    /// fid csite+100, while site is the last argument. playerSite 2 matches the player's csite.
    /// </summary>
    void InitBattle()
    {
        NewBattlePanel.Instance.bGuide = true;
        Battle.battleData = new BattleData();
        Battle.isShow = true;
        //魔王
        AddFight(17, StateData.fighterType.MONSTER, 0, 1050, string.Empty, 10000000, 4);
        AddFight(1, StateData.fighterType.NPC, 0, 70, string.Empty, 20120, 2);
        Battle.battleData.playerSite = 2;
        //自己
        AddFight(2, StateData.fighterType.PLAYER, NetData.player.roleID, 0, string.Empty, 21000, 3);
        AddFight(3, StateData.fighterType.NPC, 0, 71, string.Empty, 20110, 4);
        AddFight(4, StateData.fighterType.NPC, 0, ZS_PET, string.Empty, 20200, 5);
        AddFight(6, StateData.fighterType.PET, 0, QS_PET, string.Empty, 20140, 7);
        AddFight(8, StateData.fighterType.PET, 0, FS_PET, string.Empty, 20110, 9);
        AddFight(9, StateData.fighterType.PET, 0, ZS_PET, string.Empty, 20220, 10);
        // The scene download uses the current sceneID, before Step6 changes it to 4.
        DownloadManager.AddDown(NetData.player.sceneID, StateData.gameType.INSTANCE, StateData.instanceState.LOAD);
        GControl.AddMessage(GControl.GEvent.Fade, 1.0f, BlackScreen.fadeType.battle_in);
    }
    /// <summary>
    /// Builds one fighter at level 0, with mp 1 of 1 and hp at its max. fid is csite+100, so csite
    /// 17 gives fid 117, matching AddStep's offsets. The name argument is replaced in every branch:
    /// MONSTER and PET take names from monsterTemplate, NPC from npcTemplate, and any other type
    /// takes the player's own name.
    /// </summary>
    void AddFight(byte csite, StateData.fighterType type, int id, int rid, string name, int hp, byte site)
    {
        FighterData fighter = new FighterData();
        fighter.fid = (byte)(csite + 100);
        fighter.id = id;
        fighter.type = type;
        fighter.rid = rid;
        fighter.name = name;
        fighter.level = 0;
        fighter.hpmax = hp;
        fighter.hp = hp;
        fighter.mpmax = 1;
        fighter.mp = 1;
        fighter.site = site;
        if (fighter.type == StateData.fighterType.MONSTER || fighter.type == StateData.fighterType.PET)
        {
            fighter.name = LBTool.GetLanguage(XmlData.monsterTemplate[rid].name);
        }
        else if (fighter.type == StateData.fighterType.NPC)
        {
            fighter.name = LBTool.GetLanguage(XmlData.npcTemplate[rid].name);
        }
        else
        {
            fighter.name = NetData.player.name;
        }
        Battle.battleData.fighters.Add(csite, fighter);
    }
    /// <summary>
    /// Adds one step with a single HP target entry. Both fighter ids get the same +100 offset as in
    /// AddFight, so AddStep(SKILL, 17, 161, 2, -20200) gives mfid 117, tfid 102 and value -20200.
    /// The byte casts keep ids up to 155 unchanged. A nonzero talk adds a TalkBasic to TalkList
    /// under ttype and creates that list on first use. Its tid is the target for Dead and the actor
    /// otherwise.
    /// </summary>
    void AddStep(Battle.orderType order, int mfid, int oid, int tfid, int hvalue, Battle.hurtResult hresult = Battle.hurtResult.SUCCESS, bool fly = false, int talk = 0, Battle.talkType ttype = Battle.talkType.Skill)
    {
        Battle.Step step = new Battle.Step();
        step.otype = order;
        step.oid = oid;
        step.ovalue = 1;
        step.mfid = (byte)(mfid + 100);
        step.tfid = (byte)(tfid + 100);
        Battle.tStep tstep = new Battle.tStep();
        tstep.fid = (byte)(tfid + 100);
        tstep.hResult = hresult;
        tstep.HitFly = fly;
        tstep.valueType = Battle.hurtType.HP;
        tstep.value = hvalue;
        step.tS.Add(tstep);
        Battle.StepbyStep.Add(step);
        if (talk != 0)
        {
            Battle.talkType ttt = ttype;
            BattleData.TalkBasic talkBasic;
            talkBasic = new BattleData.TalkBasic();
            talkBasic.did = (byte)(mfid + 100);
            if (ttype == Battle.talkType.Dead)
            {
                talkBasic.tid = (byte)(tfid + 100);
            }
            else
            {
                talkBasic.tid = (byte)(mfid + 100);
            }
            talkBasic.talkid = talk;
            if (Battle.battleData.TalkList.ContainsKey(ttt))
            {
                Battle.battleData.TalkList[ttt].Add(talkBasic);
            }
            else
            {
                List<BattleData.TalkBasic> tmptalkBasics = new List<BattleData.TalkBasic>();
                tmptalkBasics.Add(talkBasic);
                Battle.battleData.TalkList.Add(ttt, tmptalkBasics);
            }
        }
    }
    //动作
    private IEnumerator DoAct(Transform tf, StateData.pAct act, float t)
    {
        tf.GetChild(0).GetComponent<Animator>().SetBool(act.ToString(), true);
        if (t != 0)
        {
            yield return new WaitForSeconds(t);
            tf.GetChild(0).GetComponent<Animator>().SetBool(act.ToString(), false);
        }
    }
    //渐变
    private IEnumerator Fade(float time, bool io)
    {
        if (io)
        {
            CameraEffect.alpha = 0;
        }
        else
        {
            CameraEffect.alpha = 1;
        }
        float rate = 1.0f / time;
        float t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.deltaTime * rate;
            if (io)
            {
                CameraEffect.alpha = t;
            }
            else
            {
                CameraEffect.alpha = 1 - t;
            }
            yield return null;
        }
        if (io)
        {
            CameraEffect.alpha = 1;
        }
        else
        {
            CameraEffect.alpha = 0;
        }
    }
    //对话
    private IEnumerator DoTalk(Vector3 s, int content, Color color, byte dir = 0, Transform tf = null, float height = 0, float ac = 0, int size = 30)
    {
        isTalk = true;
        Vector3 pos = Vector3.zero;
        if (dir == 1)
        {
            RD.SetActive(false);
            LD.SetActive(true);
            RU.SetActive(false);
            LU.SetActive(false);
            pos = new Vector3(102, 87, 0);
        }
        else if (dir == 2)
        {
            RD.SetActive(true);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(false);
            pos = new Vector3(-128, 87, 0);
        }
        else if (dir == 3)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(true);
            LU.SetActive(false);
            height *= 0.5f;
            pos = new Vector3(-128, -93, 0);
        }
        else if (dir == 4)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(true);
            height *= 0.5f;
            pos = new Vector3(102, -93, 0);
        }
        else if (dir == 0)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(false);
        }
        TalkP.gameObject.SetActive(true);
        if (tf != null)
        {
            s = Camera.main.WorldToScreenPoint(tf.position + Vector3.up * height);
            s = new Vector3((s.x - Screen.width / 2) / (Screen.width / 1280.0f), (s.y - Screen.height / 2) / (Screen.height / 720.0f), 0);
        }
        TalkP.localPosition = s + pos;
        TalkT.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(content)); ;
        TalkT.transform.localScale = new Vector3(size, size, 1);
        TalkT.color = color;
        if (ac == 0)
        {
            while (isTalk)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(2);
        }
        TalkP.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            isTalk = false;
        }
    }
}
