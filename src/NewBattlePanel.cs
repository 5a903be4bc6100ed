/*
 * Drives the battle command UI by watching the shared battle data every frame and mirroring its
 * phase and sub-state into its own eState, which decides which command group is open. Each state
 * change closes the old state's group and opens the new one with the float that Close returned,
 * then sets the auto, return, stop and static controls. When auto battle is on and the data's
 * autoTime is below zero, Update first picks a random skill for the role or the pet, checks it,
 * and pushes the sub-state to TARGET, so the mirroring further down opens a target group. Other
 * scripts reach the panel through the static Instance set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBattlePanel : MonoBehaviour
{
    /// <summary>
    /// Panel-side states. Ignore is both the "no next state" default of ChangeState and the
    /// starting BackupState, and None (0) is the value of a fresh State field.
    /// </summary>
    public enum eState
    {
        None = 0,
        Ignore,

        RoleMenu,
        PetMenu,
        RoleTarget,
        PetTarget,
        RoleSkill,
        RoleItem,
        PetSkill,
        PetItem,
        PetList,

        Wait,
        End,
    }

    public static NewBattlePanel Instance;
    /// <summary>
    /// Copied from Battle.battleData in Init. Update reads only this copy, so Init has to run
    /// before Update once a battle exists.
    /// </summary>
    public static BattleData battleData;

    public GameObject StaticGroup;
    public GameObject CellGroup;

    public GameObject RoleMenuGroup;
    public GameObject RoleTargetGroup;
    public GameObject RoleSkillGroup;
    public GameObject RoleItemGroup;

    public GameObject PetMenuGroup;
    public GameObject PetTargetGroup;
    public GameObject PetSkillGroup;
    public GameObject PetItemGroup;

    public GameObject FightersInfoGroup;
    public GameObject AutoBut;
    public GameObject StopInfinityBut;
    public UISprite AutoButSpr;
    public GameObject ReturnBut;

    public bool bGuide;
    /// <summary>
    /// State is the open panel state. BackupState holds the state before the last change, which the
    /// return button goes back to. NextState is only written when ChangeState gets a Next other
    /// than Ignore.
    /// </summary>
    public eState State;
    public eState BackupState;
    public eState NextState;

    /// <summary>
    /// Acts only on a real change. Showing activates the object and then runs Init, hiding runs
    /// Clear and then deactivates, and passing the current value does nothing.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue && !GetShow())
        {
            gameObject.SetActive(bValue);
            Init();
        }
        else if (!bValue && GetShow())
        {
            Clear();
            gameObject.SetActive(bValue);
        }
    }
    public bool GetShow()
    {
        return (gameObject.activeSelf);
    }
    public void Open()
    {
        SetShow(true);
    }
    public void Close()
    {
        SetShow(false);
    }
    public void Init()
    {
        battleData = Battle.battleData;

        AutoBut.SetActive(true);
        ReturnBut.SetActive(false);
        // Auto on shows one sprite and auto off the other; SetButton and the Auto button use the
        // same pair.
        if (Battle.Auto)
            AutoButSpr.spriteName = "TuiChuZiDong";
        else
            AutoButSpr.spriteName = "ZiDongZhanDouZi";

        // A hidden avatar group is not touched here; its own SetShow runs its Init when it is
        // shown.
        if (NewBattlePanel_AvatarGroup.Instance.GetShow())
            NewBattlePanel_AvatarGroup.Instance.Init();

        StopInfinityBut.SetActive(false);

        NewBattle_DialogGroup.Instance.Clear();

        NewBattlePanel_RoleMenuGroup.Instance.SetBeGuide();
    }
    public void Clear()
    {
        // Each Instance is null-checked, so Clear does not throw when a group's singleton has not
        // been set.
        if (NewBattlePanel_FloatInfoGroup.Instance != null)
            NewBattlePanel_FloatInfoGroup.Instance.Close();
        if (NewBattlePanel_StaticGroup.Instance != null)
            NewBattlePanel_StaticGroup.Instance.Close();

        if (NewBattlePanel_RoleSkillGroup.Instance != null)
            NewBattlePanel_RoleSkillGroup.Instance.Close();
        if (NewBattlePanel_RoleItemGroup.Instance != null)
            NewBattlePanel_RoleItemGroup.Instance.Close();

        if (NewBattlePanel_PetSkillGroup.Instance != null)
            NewBattlePanel_PetSkillGroup.Instance.Close();
        if (NewBattlePanel_PetListGroup.Instance != null)
            NewBattlePanel_PetListGroup.Instance.Close();
    }

    void Awake()
    {
        Instance = this;
        //上一次的引导时有特殊行为,此次未必，需还原
        bGuide = false;
    }

    // Use this for initialization
    void Start()
    {
        // The panel starts hidden with every command group closed and BackupState at Ignore; Open
        // later activates it and runs Init.
        gameObject.SetActive(false);

        NewBattlePanel_RoleMenuGroup.Instance.Close();
        NewBattlePanel_RoleTargetGroup.Instance.Close();
        NewBattlePanel_RoleSkillGroup.Instance.Close();
        NewBattlePanel_RoleItemGroup.Instance.Close();
        NewBattlePanel_PetMenuGroup.Instance.Close();
        NewBattlePanel_PetTargetGroup.Instance.Close();
        NewBattlePanel_PetSkillGroup.Instance.Close();
        NewBattlePanel_PetItemGroup.Instance.Close();
        NewBattlePanel_StaticGroup.Instance.Close();

        BackupState = eState.Ignore;
        CellGroup.SetActive(false);

        // The fighters info group is initialised once here and then closed.
        NewBattlePanel_FightersInfoGroup.Instance.Init();
        NewBattlePanel_FightersInfoGroup.Instance.Close();

        NewBattlePanel_PetListGroup.Instance.Close();
    }

    // Update is called once per frame
    void Update()
    {
        // The auto branch runs only while autoTime is below zero; the Auto button sets it to -1.
        bool bAuto = Battle.Auto;
        if (bAuto)
        {
            if (battleData.autoTime < 0)
            {
                if (battleData.state == StateData.fState.ROLEPART)
                {
                    // Type 1 draws from the player's common attack and skills.
                    int sklid = GetRandomSkillID(1);
                    UIDataShare.eBattleCommandCheck ret = UIDataShare.BattleCommandCheck(NetData.player.roleID, sklid, StateData.fState.ROLEPART);
                    if (ret != UIDataShare.eBattleCommandCheck.OK)
                    {
                        Debug.Log(ret);
                        // On an HP or MP shortage the role falls back to its common attack through
                        // Battle.rsID and useSkill is left as it was; any other failure is only
                        // logged.
                        if (ret == UIDataShare.eBattleCommandCheck.Role_Hp_Lack
                            || ret == UIDataShare.eBattleCommandCheck.Role_Mp_Lack)
                        {
                            if (battleData.fighters.ContainsKey(battleData.playerSite))
                            {
                                Battle.rsID = XmlData.roleTemplate[NetData.player.oc].nCommonAttack;
                            }
                        }
                    }
                    else
                    {
                        battleData.useSkill = sklid;
                        battleData.useOrder = Battle.orderType.SKILL;
                    }

                    // The sub-state moves to TARGET whether the check passed or not, so the
                    // mirroring below opens RoleTarget.
                    if (battleData.sstate_now != StateData.fsState.TARGET)
                    {
                        battleData.SubStateChange(StateData.fsState.TARGET);
                    }
                }
                else if (battleData.state == StateData.fState.PETPART)
                {
                    // Pet auto needs a fighter at petSite and a petSite above 0. Otherwise nothing
                    // is chosen and only a log line is written.
                    if (battleData.fighters.ContainsKey(battleData.petSite)
                        && battleData.petSite > 0)
                    {
                        int sklid = GetRandomSkillID(2);
                        UIDataShare.eBattleCommandCheck ret = UIDataShare.BattleCommandCheck(Battle.pID, sklid, StateData.fState.PETPART);
                        if (ret != UIDataShare.eBattleCommandCheck.OK)
                        {
                            // On any of these four pet failures, a pet at petSite with hp above 0
                            // becomes Battle.pID, with its template's common attack in
                            // Battle.psID. Other failures leave both untouched.
                            if (ret == UIDataShare.eBattleCommandCheck.Pet_ID_Wrong
                                || ret == UIDataShare.eBattleCommandCheck.Pet_Skill_ID_Wrong
                                || ret == UIDataShare.eBattleCommandCheck.Pet_Hp_Lack
                                || ret == UIDataShare.eBattleCommandCheck.Pet_Mp_Lack)
                            {
                                if (battleData.fighters[battleData.petSite].hp > 0)
                                {
                                    Battle.pID = battleData.fighters[battleData.petSite].id;
                                    Battle.psID = XmlData.monsterTemplate[battleData.fighters[battleData.petSite].rid].commonAttack;
                                }
                            }
                        }
                        else
                        {
                            battleData.useSkill = sklid;
                            battleData.useOrder = Battle.orderType.SKILL;
                        }

                        if (battleData.sstate_now != StateData.fsState.TARGET)
                        {
                            battleData.SubStateChange(StateData.fsState.TARGET);
                        }
                    }
                    else
                    {
                        Debug.Log("No Pet But In Pet Part State");
                    }
                }
            }
        }

        // Only the first matching branch runs per frame, and each branch also needs State to
        // differ, so ChangeState is called once per transition rather than every frame. ROUNDFLOW
        // and WAIT both map to Wait, and CALL during the role part opens the pet list.
        if (battleData.state == StateData.fState.ROLEPART
            && battleData.sstate_now == StateData.fsState.MENU
            && State != eState.RoleMenu)
        {
            ChangeState(eState.RoleMenu);
        }
        else if (battleData.state == StateData.fState.ROLEPART
            && battleData.sstate_now == StateData.fsState.SKILL
            && State != eState.RoleSkill)
        {
            ChangeState(eState.RoleSkill);
        }
        else if (battleData.state == StateData.fState.ROLEPART
            && battleData.sstate_now == StateData.fsState.ITEM
            && State != eState.RoleItem)
        {
            ChangeState(eState.RoleItem);
        }
        else if (battleData.state == StateData.fState.ROLEPART
            && battleData.sstate_now == StateData.fsState.TARGET
            && State != eState.RoleTarget)
        {
            ChangeState(eState.RoleTarget);
        }
        else if (battleData.state == StateData.fState.PETPART
            && battleData.sstate_now == StateData.fsState.MENU
            && State != eState.PetMenu)
        {
            ChangeState(eState.PetMenu);
        }
        else if (battleData.state == StateData.fState.PETPART
            && battleData.sstate_now == StateData.fsState.SKILL
            && State != eState.PetSkill)
        {
            ChangeState(eState.PetSkill);
        }
        else if (battleData.state == StateData.fState.PETPART
            && battleData.sstate_now == StateData.fsState.ITEM
            && State != eState.PetItem)
        {
            ChangeState(eState.PetItem);
        }
        else if (battleData.state == StateData.fState.PETPART
            && battleData.sstate_now == StateData.fsState.TARGET
            && State != eState.PetTarget)
        {
            ChangeState(eState.PetTarget);
        }
        else if ((battleData.state == StateData.fState.ROUNDFLOW
                || battleData.state == StateData.fState.WAIT)
            && State != eState.Wait)
        {
            ChangeState(eState.Wait);
        }
        else if (battleData.state == StateData.fState.ROLEPART
            && battleData.sstate_now == StateData.fsState.CALL
            && State != eState.PetList)
        {
            ChangeState(eState.PetList);
        }
        else if (battleData.state == StateData.fState.END
            && State != eState.End)
        {
            ChangeState(eState.End);
        }
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Returns at once if ste is already the state. Otherwise the old state moves to BackupState
    /// and its group's Close returns a float that is passed to the new group's Open. States without
    /// a group (None, Ignore, Wait, End) leave that float at 0. For example, RoleMenu to RoleSkill
    /// closes the role menu and opens the role skill group with the value the role menu returned.
    /// </summary>
    public void ChangeState(eState ste, eState Next = eState.Ignore)
    {
        if (State == ste)
            return;

        BackupState = State;
        State = ste;

        float index = 0;
        // NextState keeps its old value when Next is Ignore.
        if (Next != eState.Ignore)
            NextState = Next;

        if (BackupState == eState.RoleMenu)
            index = NewBattlePanel_RoleMenuGroup.Instance.Close();
        else if (BackupState == eState.RoleTarget)
            index = NewBattlePanel_RoleTargetGroup.Instance.Close();
        else if (BackupState == eState.RoleSkill)
            index = NewBattlePanel_RoleSkillGroup.Instance.Close();
        else if (BackupState == eState.RoleItem)
            index = NewBattlePanel_RoleItemGroup.Instance.Close();
        else if (BackupState == eState.PetMenu)
            index = NewBattlePanel_PetMenuGroup.Instance.Close();
        else if (BackupState == eState.PetTarget)
            index = NewBattlePanel_PetTargetGroup.Instance.Close();
        else if (BackupState == eState.PetSkill)
            index = NewBattlePanel_PetSkillGroup.Instance.Close();
        else if (BackupState == eState.PetItem)
            index = NewBattlePanel_PetItemGroup.Instance.Close();
        else if (BackupState == eState.PetList)
            index = NewBattlePanel_PetListGroup.Instance.Close();

        if (State == eState.RoleMenu)
        {
            NewBattlePanel_RoleMenuGroup.Instance.Open(index);
        }
        else if (State == eState.RoleTarget)
        {
            NewBattlePanel_RoleTargetGroup.Instance.Open(index);
        }
        else if (State == eState.RoleSkill)
        {
            NewBattlePanel_RoleSkillGroup.Instance.Open(index);
        }
        else if (State == eState.RoleItem)
        {
            NewBattlePanel_RoleItemGroup.Instance.Open(index);
        }
        else if (State == eState.PetMenu)
        {
            NewBattlePanel_PetMenuGroup.Instance.Open(index);
        }
        else if (State == eState.PetTarget)
        {
            NewBattlePanel_PetTargetGroup.Instance.Open(index);
        }
        else if (State == eState.PetSkill)
        {
            NewBattlePanel_PetSkillGroup.Instance.Open(index);
        }
        else if (State == eState.PetItem)
        {
            NewBattlePanel_PetItemGroup.Instance.Open(index);
        }
        else if (State == eState.PetList)
        {
            NewBattlePanel_PetListGroup.Instance.Open(index);
        }
        else if (State == eState.End)
        {
            // On End the return button is hidden and, for Infinity battles, the stop button is
            // shown. SetButton then hides the static group.
            ReturnBut.SetActive(false);

            if (Battle.battleData.type == Battle.battleType.Infinity)
            {
                StopInfinityBut.SetActive(true);
            }
        }

        SetButton();
    }

    /// <summary>
    /// Wait and the two menu states show Auto and hide Return. Other states except End do the
    /// opposite, and End leaves both as they were. StopInfinityBut is only turned on here. The
    /// bGuide check runs last, so in every state it overrides Auto's visibility.
    /// </summary>
    void SetButton()
    {
        if (State == eState.Wait)
        {
            AutoBut.SetActive(true);
            ReturnBut.SetActive(false);

            if (Battle.battleData.type == Battle.battleType.Infinity)
            {
                StopInfinityBut.SetActive(true);
            }

            if (Battle.Auto)
                AutoButSpr.spriteName = "TuiChuZiDong";
            else
                AutoButSpr.spriteName = "ZiDongZhanDouZi";
        }
        else if (State == eState.PetMenu || State == eState.RoleMenu)
        {
            AutoBut.SetActive(true);
            ReturnBut.SetActive(false);
            if (Battle.battleData.type == Battle.battleType.Infinity)
            {
                StopInfinityBut.SetActive(true);
            }


            if (Battle.Auto)
                AutoButSpr.spriteName = "TuiChuZiDong";
            else
                AutoButSpr.spriteName = "ZiDongZhanDouZi";
        }
        else if (State != eState.End)
        {
            AutoBut.SetActive(false);
            ReturnBut.SetActive(true);
        }
        if (State == eState.End)
        {
            StaticGroup.SetActive(false);
        }
        else
        {
            StaticGroup.SetActive(true);
        }

        if (bGuide)
        {
            AutoBut.SetActive(false);
        }
    }

    /// <summary>
    /// Returns -1 when there is no battle data, when type is neither 1 nor 2, or, for type 2, when
    /// no fighter sits at petSite. Both types start the pool with the common attack and add every
    /// known active skill whose target is ENEMY. When more than one fighter is counted, those with
    /// a nonzero scope also go into skills_f, and a nonempty skills_f is drawn from instead.
    /// Example: with three counted fighters and skills A (scope 0) and B (scope 2), the pool is
    /// [common, A, B] and skills_f is [B], so B is returned.
    /// </summary>
    public int GetRandomSkillID(int type)
    {
        int id = -1;
        List<int> skills = new List<int>();
        List<int> skills_f = new List<int>();
        if (Battle.battleData == null)
            return id;
        int enemyNum = 0;
        // Counts fighters at keys above 9 whose hp is above 0.
        foreach (byte key in Battle.battleData.fighters.Keys)
        {
            if (key > 9 && Battle.battleData.fighters[key].hp > 0)
                enemyNum++;
        }

        if (type == 1)
        {
            skills.Add(XmlData.roleTemplate[NetData.player.oc].nCommonAttack);
            if (NetData.player.skill != null)
            {
                foreach (int sk in NetData.player.skill.Keys)
                {
                    if (XmlData.skillTemplate.ContainsKey(sk))
                    {
                        if (XmlData.skillTemplate[sk].isActive)
                        {
                            if (XmlData.skillTemplate[sk].target == StateData.targetType.ENEMY)
                            {
                                skills.Add(sk);
                                if (enemyNum > 1)
                                {
                                    // The scope entry is indexed by the value the player's skill
                                    // dictionary holds for sk.
                                    if (XmlData.skillTemplate[sk].scope[NetData.player.skill[sk]] != 0)
                                        skills_f.Add(sk);
                                }
                            }
                        }
                    }
                }
            }
            // The integer Random.Range excludes its upper bound, so the index is always valid, and
            // the pool always holds at least the common attack.
            if (enemyNum <= 1 || skills_f.Count < 1)
            {
                int rndindex = Random.Range(0, skills.Count);
                id = skills[rndindex];
            }
            else
            {
                int rndindex = Random.Range(0, skills_f.Count);
                id = skills_f[rndindex];
            }

            return id;
        }
        else if (type == 2)
        {
            BattleData data = Battle.battleData;
            if (data.fighters.ContainsKey(data.petSite))
            {
                int bid = data.fighters[data.petSite].id;
                skills.Add(XmlData.monsterTemplate[data.fighters[data.petSite].rid].commonAttack);
                foreach (byte f in NetData.MD[bid].skill.Keys)
                {
                    int sk = NetData.MD[bid].skill[f].id;
                    if (XmlData.skillTemplate.ContainsKey(sk))
                    {
                        if (XmlData.skillTemplate[sk].isActive)
                        {
                            if (XmlData.skillTemplate[sk].target == StateData.targetType.ENEMY)
                            {
                                skills.Add(sk);
                                if(enemyNum>1)
                                {
                                    // Pet skills always use the first scope entry.
                                    if (XmlData.skillTemplate[sk].scope[0] != 0)
                                        skills_f.Add(sk);
                                }
                            }
                        }
                    }
                }
                if (enemyNum <= 1 || skills_f.Count < 1)
                {
                    int rndindex = Random.Range(0, skills.Count);
                    id = skills[rndindex];
                }
                else
                {
                    int rndindex = Random.Range(0, skills_f.Count);
                    id = skills_f[rndindex];
                }

                return id;
            }
            return id;
        }
        return id;
    }

    /// <summary>
    /// Called when a fighter is summoned at site s. The avatar group refreshes only when s is the
    /// pet site, and a health bar and buff row are added for s.
    /// </summary>
    public void PetSummonRefresh(byte s)
    {
        if (s == Battle.battleData.petSite)
        {
            NewBattlePanel_AvatarGroup.Instance.RefreshPet();
        }

        //Add fighter info for new fighter
        UIManager.AddMessage(UIManager.UIEvent.Battle_Add_Fighters_Info, s);

        // The buff row for site s is added after the info message is queued.
        NewBattlePanel_FightersInfoGroup.Instance.AddFightersBuff(s);
    }
}
