/*
 * Runs a scripted tutorial battle as a chain of coroutines, each step starting the next. Step1
 * builds the fighters through InitBattle and AddFight, waits until the map is ready, then swaps
 * the scene roots and shows the UI camera. Each later step waits for the static Continue flag,
 * clears it, and then does one of two things: it shows speech bubbles with DoTalk, or it refills
 * Battle.StepbyStep through AddStep. Either way it then posts a BattleState message. Step8 ends
 * the battle, and Close hands control to Next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Story2 : MonoBehaviour
{
    #region 常量
    const int ZS_PET = 69;//张飞
    const int FS_PET = 78;//凤仙
    const int QS_PET = 82;//清霜
    const int SR_PET = 47;//孙权
    #endregion
    #region 变量
    /// <summary>
    /// Set in Start and cleared in Close, so it is non-null only while this battle sequence runs.
    /// </summary>
    static public Transform S2;
    /// <summary>
    /// Shared hand-off flag: each wait spins on it and resets it to false before acting, so one
    /// true value releases one wait.
    /// </summary>
    static public bool Continue = false;
    /// <summary>
    /// True while a bubble with ac 0 waits; Update clears it on a left mouse press.
    /// </summary>
    bool isTalk;
    public Transform TalkP;
    public UILabel TalkT;
    public GameObject RD;
    public GameObject LD;
    public GameObject RU;
    public GameObject LU;
    public GameObject Next;
    #endregion
    #region 脚本
    void Start()
    {
        S2 = transform;
        StartCoroutine(Step1());
    }
    IEnumerator Step1()
    {
        InitBattle();
        yield return new WaitForSeconds(0.8f);
        // Polls once per frame, after the fixed 0.8 s delay, until the new battle data reports its
        // map as ready.
        while (Battle.battleData == null || !Battle.battleData.mapReady)
            yield return null;
        GameData.Normal.SetActive(false);
        GameData.Battle.SetActive(true);
        UIManager.UIMainCamera.parent.gameObject.SetActive(true);
        StartCoroutine(Step2());
        UIManager.AddMessage(UIManager.UIEvent.Guide_Judge, 1, 0, GuidePanel.guideTriggle.Battle);
    }
    IEnumerator Step2()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        // Fighter keys are the csite values from InitBattle, with 17 being the MONSTER. No ac is
        // passed, so each bubble stays until a click.
        yield return StartCoroutine(DoTalk(Vector3.zero, 120039, Color.white, 2, Battle.battleData.fighters[4].mod, 1));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120040, Color.red, 4, Battle.battleData.fighters[17].mod, 2, 0, 40));
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROLEPART);
        StartCoroutine(Step3());
    }
    IEnumerator Step3()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        Battle.StepbyStep = new List<Battle.Step>();
        // Each call is one SKILL order with a single HP entry, taking mover fid, skill id, target
        // fid and value. Fighter 17 acts first on site 2, the player, and every other step targets
        // 17 in the listed order.
        AddStep(Battle.orderType.SKILL, 17, 161, 2, -20200);
        AddStep(Battle.orderType.SKILL, 1, 4000, 17, -3300);
        AddStep(Battle.orderType.SKILL, 6, 608, 17, -3700);
        AddStep(Battle.orderType.SKILL, 3, 2004, 17, -3330);
        AddStep(Battle.orderType.SKILL, 8, 609, 17, -3710);
        AddStep(Battle.orderType.SKILL, 4, 1000, 17, -3400);
        AddStep(Battle.orderType.SKILL, 9, 610, 17, -3720);
        AddStep(Battle.orderType.SKILL, 0, 3000, 17, -3970);
        AddStep(Battle.orderType.SKILL, 5, 611, 17, -3680);
        // The player's skill id is read from battleData.useSkill when this step runs, which is
        // after the ROLEPART state posted by Step2.
        AddStep(Battle.orderType.SKILL, 2, Battle.battleData.useSkill, 17, -3280);
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROUNDFLOW);
        StartCoroutine(Step4());
    }
    IEnumerator Step4()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        yield return StartCoroutine(DoTalk(Vector3.zero, 120041, Color.white, 2, Battle.battleData.fighters[4].mod, 1));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120042, Color.white, 2, Battle.battleData.fighters[3].mod, 1));
        yield return StartCoroutine(DoTalk(Vector3.zero, 120043, Color.white, 2, Battle.battleData.fighters[0].mod, 1));
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROLEPART);
        StartCoroutine(Step5());
    }
    IEnumerator Step5()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        Battle.StepbyStep = new List<Battle.Step>();
        AddStep(Battle.orderType.SKILL, 0, 3001, 2, 20800);
        // Uses the AVOID result with a 0 value instead of the SUCCESS default.
        AddStep(Battle.orderType.SKILL, 5, 611, 17, 0,  Battle.hurtResult.AVOID);
        // The only step with HitFly set and a talk id. Because the type is Dead, AddStep files the
        // talk under the target fid 0, not the mover.
        AddStep(Battle.orderType.SKILL, 17, 166, 0, -20190, Battle.hurtResult.SUCCESS, true, 120044, Battle.talkType.Dead);
        AddStep(Battle.orderType.SKILL, 1, 4001, 17, -3300);
        AddStep(Battle.orderType.SKILL, 6, 608, 17, -3700);
        AddStep(Battle.orderType.SKILL, 3, 2005, 17, -3300);
        AddStep(Battle.orderType.SKILL, 8, 609, 17, -3710);
        AddStep(Battle.orderType.SKILL, 4, 1001, 17, -3400);
        AddStep(Battle.orderType.SKILL, 9, 610, 17, -3720);
        AddStep(Battle.orderType.SKILL, 2, Battle.battleData.useSkill, 17, -3280);
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROUNDFLOW);
        StartCoroutine(Step6());
    }
    IEnumerator Step6()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        // Fighter 7 is left out of InitBattle and joins here. It then gets its frame from
        // Battle.We[7], a download request and a panel refresh before the dialogue.
        AddFight(7, StateData.fighterType.NPC, 0, 64, string.Empty, 10000000, 5);
        Battle.battleData.fighters[7].frame = Battle.We[7];
        DownloadManager.AddDown(7, StateData.gameType.BATTLE, StateData.instanceState.GETAWAY);
        NewBattlePanel.Instance.PetSummonRefresh(7);
        yield return new WaitForSeconds(1f);
        yield return StartCoroutine(DoTalk(Vector3.zero, 120045, Color.red, 4, Battle.battleData.fighters[17].mod, 2, 0, 40));
        // Dir 3 and 4 are the lower tails, for which DoTalk halves the height offset.
        yield return StartCoroutine(DoTalk(Vector3.zero, 120046, Color.cyan, 3, Battle.battleData.fighters[7].mod, 4, 0, 40));
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROLEPART);
        StartCoroutine(Step7());
    }
    IEnumerator Step7()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        Battle.StepbyStep = new List<Battle.Step>();
        AddStep(Battle.orderType.SKILL, 7, 166, 17, -20006);
        AddStep(Battle.orderType.SKILL, 17, 166, 7, -20080);
        AddStep(Battle.orderType.SKILL, 1, 4002, 17, -3300);
        AddStep(Battle.orderType.SKILL, 6, 608, 17, -3700);
        AddStep(Battle.orderType.SKILL, 3, 2006, 17, -3330);
        AddStep(Battle.orderType.SKILL, 8, 609, 17, -3710);
        AddStep(Battle.orderType.SKILL, 4, 1002, 17, -3400);
        AddStep(Battle.orderType.SKILL, 9, 610, 17, -3720);
        AddStep(Battle.orderType.SKILL, 2, Battle.battleData.useSkill, 17, -3280);
        // Closes the round with a RUN order from fighter 17 to itself, with no skill id and a 0
        // value.
        AddStep(Battle.orderType.RUN, 17, 0, 17, 0);
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.ROUNDFLOW);
        StartCoroutine(Step8());
    }
    IEnumerator Step8()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        // Clears the guide flag InitBattle set. The step then waits on Continue twice, before and
        // after posting END.
        NewBattlePanel.Instance.bGuide = false;
        GControl.AddMessage(GControl.GEvent.BattleState, 0, StateData.fState.END);
        while (!Continue)
            yield return null;
        // Plays the sound from the map template of the player's current sceneID.
        GControl.AddMessage(GControl.GEvent.Audio, 1, XmlData.mapTemplate[NetData.player.sceneID].nSound);
        Continue = false;
        Battle.isShow = false;
        Close();
    }
    void Close()
    {
        S2 = null;
        Next.SetActive(true);
        gameObject.SetActive(false);
        UIManager.UIMainCamera.parent.gameObject.SetActive(false);
    }
    #endregion
    #region 方法
    /// <summary>
    /// Appends one order to Battle.StepbyStep, so the calling step must create the list first. The
    /// single target entry is HP-typed and holds hvalue, and ovalue is always 1. A nonzero talk
    /// also files a TalkBasic under ttype in TalkList, creating that list on first use. For
    /// example, Step5's talk 120044 with Dead gives did 17 and tid 0.
    /// </summary>
    void AddStep(Battle.orderType order, int mfid, int oid, int tfid, int hvalue, Battle.hurtResult hresult = Battle.hurtResult.SUCCESS, bool fly = false, int talk = 0, Battle.talkType ttype = Battle.talkType.Skill)
    {
        Battle.Step s = new Battle.Step();
        s.otype = order;
        s.oid = oid;
        s.ovalue = 1;
        s.mfid = mfid;
        s.tfid = tfid;
        Battle.tStep t = new Battle.tStep();
        t.fid = tfid;
        t.hResult = hresult;
        t.HitFly = fly;
        t.valueType = Battle.hurtType.HP;
        t.value = hvalue;
        s.tS.Add(t);
        Battle.StepbyStep.Add(s);
        if (talk != 0)
        {
            Battle.talkType tt = ttype;
            BattleData.TalkBasic v = new BattleData.TalkBasic();
            v.did = mfid;
            // Dead talks attach to the fighter that was hit; every other type attaches to the
            // mover.
            if (ttype == Battle.talkType.Dead)
                v.tid = tfid;
            else
                v.tid = mfid;
            v.talkid = talk;
            if (Battle.battleData.TalkList.ContainsKey(tt))
                Battle.battleData.TalkList[tt].Add(v);
            else
            {
                List<BattleData.TalkBasic> p = new List<BattleData.TalkBasic>();
                p.Add(v);
                Battle.battleData.TalkList.Add(tt, p);
            }
        }
    }
    /// <summary>
    /// Creates a fresh BattleData with fighter 17 as the MONSTER and fighters 0–6, 8 and 9 as NPC,
    /// PLAYER and PET entries; fid 7 stays free for Step6. It also sets the guide and show flags,
    /// requests the scene map download and posts a battle fade-in.
    /// </summary>
    void InitBattle()
    {
        NewBattlePanel.Instance.bGuide = true;
        Battle.battleData = new BattleData();
        Battle.isShow = true;
        //敌人
        AddFight(17, StateData.fighterType.MONSTER, 0, 1050, string.Empty, 10000000, 4);
        //已方
        AddFight(0, StateData.fighterType.NPC, 0, 60, string.Empty, 20130, 1);
        AddFight(1, StateData.fighterType.NPC, 0, 70, string.Empty, 20120, 2);
        Battle.battleData.playerSite = 2;
        AddFight(2, StateData.fighterType.PLAYER, NetData.player.roleID, 0, string.Empty, 21000, 3);
        AddFight(3, StateData.fighterType.NPC, 0, 71, string.Empty, 20110, 4);
        //动物
        AddFight(4, StateData.fighterType.NPC, 0, ZS_PET, string.Empty, 20200, 5);
        AddFight(5, StateData.fighterType.PET, 0, SR_PET, string.Empty, 20230, 6);
        AddFight(6, StateData.fighterType.PET, 0, QS_PET, string.Empty, 20140, 7);
        AddFight(8, StateData.fighterType.PET, 0, FS_PET, string.Empty, 20110, 9);
        AddFight(9, StateData.fighterType.PET, 0, ZS_PET, string.Empty, 20220, 10);
        DownloadManager.AddDown(NetData.player.sceneID, StateData.gameType.MAP, StateData.instanceState.GETAWAY);
        GControl.AddMessage(GControl.GEvent.Fade, 1, BlackScreen.fadeType.battle_in);
    }
    /// <summary>
    /// Builds a FighterData at full HP, 1 MP and level 0, and adds it under csite, so battleData
    /// must already exist. Every branch replaces the name argument: MONSTER and PET names come from
    /// the monster template, NPC names from the npc template, and PLAYER uses the local player's
    /// name.
    /// </summary>
    void AddFight(byte csite, StateData.fighterType type, int id, int rid, string name, int hp, byte site)
    {
        FighterData p = new FighterData();
        p.fid = csite;
        p.id = id;
        p.type = type;
        p.rid = rid;
        p.name = name;
        p.level = 0;
        p.hpmax = hp;
        p.hp = hp;
        p.mpmax = 1;
        p.mp = 1;
        p.site = site;
        if (p.type == StateData.fighterType.MONSTER || p.type == StateData.fighterType.PET)
            p.name = LBTool.GetLanguage(XmlData.monsterTemplate[rid].name);
        else if (p.type == StateData.fighterType.NPC)
            p.name = LBTool.GetLanguage(XmlData.npcTemplate[rid].name);
        else
            p.name = NetData.player.name;
        Battle.battleData.fighters.Add(csite, p);
    }
    /// <summary>
    /// Shows one bubble and waits. Dir 1–4 picks one tail and a fixed offset p; any other value
    /// keeps p at zero and leaves the tails unchanged. With tf set, the point height units above it
    /// is projected into a centred 1280x720 space. On a 1920x1080 screen, screen point (1440, 540)
    /// becomes (320, 0), and dir 1 then places the bubble at (422, 87).
    /// </summary>
    IEnumerator DoTalk(Vector3 s, int content, Color color, byte dir = 0, Transform tf = null, float height = 0, float ac = 0, int size = 30)
    {
        isTalk = true;
        Vector3 p = Vector3.zero;
        if (dir == 1)
        {
            RD.SetActive(false);
            LD.SetActive(true);
            RU.SetActive(false);
            LU.SetActive(false);
            p = new Vector3(102, 87, 0);
        }
        else if (dir == 2)
        {
            RD.SetActive(true);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(false);
            p = new Vector3(-128, 87, 0);
        }
        else if (dir == 3)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(true);
            LU.SetActive(false);
            height *= 0.5f;
            p = new Vector3(-128, -93, 0);
        }
        else if (dir == 4)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(true);
            height *= 0.5f;
            p = new Vector3(102, -93, 0);
        }
        TalkP.gameObject.SetActive(true);
        if (tf != null)
        {
            s = Camera.main.WorldToScreenPoint(tf.position + Vector3.up * height);
            // Screen.width / 2 is integer division, so an odd width shifts the centre by half a
            // pixel.
            s = new Vector3((s.x - Screen.width / 2) / (Screen.width / 1280f), (s.y - Screen.height / 2) / (Screen.height / 720f), 0);
        }
        TalkP.localPosition = s + p;
        TalkT.text = UIDataShare.CheckSpecialString(LBTool.GetLanguage(content));
        TalkT.transform.localScale = new Vector3(size, size, 1);
        TalkT.color = color;
        // Update runs before yield-null coroutines resume, so the click that ends this bubble does
        // not also end one the caller starts in the same frame.
        if (ac == 0)
        {
            while (isTalk)
                yield return null;
        }
        else
            yield return new WaitForSeconds(ac);
        TalkP.gameObject.SetActive(false);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
            isTalk = false;
    }
    #endregion
}
