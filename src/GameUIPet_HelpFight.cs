/*
 * Builds the pet assist-battle screen: a row of sleeping pets filtered by the checked fight type,
 * the player's hero card with the current main pet, and eight assist slots filled from pets in the
 * ASSIST state. Init clears choosePet and then runs the three refresh methods in order. The two
 * pet events registered in Awake rerun the same three refreshes, but only while the panel is
 * active. The static Instance is set in Awake, so other scripts can reach the panel once it has
 * woken.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIPet_HelpFight : MonoBehaviour
{
    private static GameUIPet_HelpFight mInstance = null;
    [HideInInspector]
    public PetHelpFight choosePet = null;
    public GameObject one;
    public GameObject grid;
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();
    public UICheckbox[] petListCheckList;//按类型
    public UISprite heroIcon;
    public UILabel heroLv;
    public UILabel heroName;
    public PetHelpFight petHelpFight;
    public GameObject helpGrid;
    public static GameUIPet_HelpFight Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
        // Pet data changes and pet state changes share one handler, which does nothing while the
        // panel is hidden.
        UIManager.AddEvent(UIManager.UIEvent.Pet_RefreshPetData, PlayerLevelChangeEvent);
        UIManager.AddEvent(UIManager.UIEvent.Pet_State, PlayerLevelChangeEvent);
    }
    void Start()
    {

    }
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            Init();
        }
        // Init runs before activation, so the content is already filled when the panel becomes
        // visible.
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        choosePet = null;
        RefreshPetList();
        RefreshHeroAndPet();
        RefreshHelpList();
    }
    /// <summary>
    /// 刷新宠物列表
    /// </summary>
    public void RefreshPetList()
    {
        // Cards from the previous build are destroyed and the list is emptied before rebuilding,
        // so switching the filter never stacks entries.
        foreach (GameObject obj in objList)
        {
            Destroy(obj);
        }
        objList.Clear();
        StateData.PetFightType fightType = StateData.PetFightType.Fight;
        // The first checkbox selects Fight; any other toggle state falls back to Defense.
        if (petListCheckList[0].isChecked)
        {
            fightType = StateData.PetFightType.Fight;
        }
        else
        {
            fightType = StateData.PetFightType.Defense;
        }
        MonsterData monsterData = null;
        // index counts only pets that pass both filters, so cards are packed without gaps: the
        // third matching pet sits at x = 176 * 2 = 352 even if earlier pets in the player's list
        // were skipped.
        int index = 0;
        for (int i = 0; i < NetData.player.pet.Count; i++)
        {
            int petID = NetData.player.pet[i];
            monsterData = LBTool.GetPetData(petID);
            if (monsterData.state == StateData.petState.SLEEP)
            {
                if (XmlData.monsterTemplate[monsterData.rid].fightType == fightType)
                {
                    GameObject obj = Instantiate(one) as GameObject;
                    // The card name is the pet's position in NetData.player.pet, not its place
                    // along the row.
                    obj.name = i.ToString();
                    obj.transform.parent = grid.transform;
                    obj.transform.localPosition = new Vector3(176 * index, 0, 0);
                    obj.transform.localScale = Vector3.one;
                    obj.gameObject.SetActive(true);
                    index += 1;
                    obj.GetComponent<PetHelpFight>().Init(petID, monsterData);
                    objList.Add(obj);
                }
            }
        }
    }
    /// <summary>
    /// 刷新列表焦点状态
    /// </summary>
    public void RefreshPetListFoucus()
    {
        foreach (GameObject obj in objList)
        {
            obj.GetComponent<PetHelpFight>().RefreshFocus();
        }
    }
    public void RefreshHeroAndPet()
    {
        LBTool.SetIcon(heroIcon, XmlData.roleTemplate[NetData.player.oc].icon);
        heroLv.text = NetData.player.level.ToString();
        heroName.text = NetData.player.name;
        //主控宠物初始化
        petHelpFight.InitPet();
        // InitPet resets the main pet card first; it is filled only when GetPetData returns data
        // for the player's petID.
        MonsterData btlpt = LBTool.GetPetData(NetData.player.petID);
        if (btlpt != null)
        {
            petHelpFight.Init(NetData.player.petID, btlpt);
        }
    }
    /// <summary>
    /// 刷新辅助宠物队伍
    /// </summary>
    public void RefreshHelpList()
    {
        // All eight slots, children named "0" to "7", are reset before assisting pets are placed,
        // so a slot whose pet left assist shows empty.
        for (int i = 0; i < 8; i++)
        {
            helpGrid.transform.FindChild(i.ToString()).GetComponent<PetHelpFight>().Init(i);
        }
        foreach (MonsterData m in NetData.MD.Values)
        {
            if (m.state == StateData.petState.ASSIST)
            {
                // battleSite is 1-based: a pet with battleSite 3 goes into the child named "2".
                helpGrid.transform.FindChild((m.battleSite - 1).ToString()).GetComponent<PetHelpFight>().Init(m.id, m);
            }
        }
    }
    /// <summary>
    /// Only a checkbox turning on triggers a rebuild; turning off is ignored.
    /// </summary>
    void OnChoose0(bool value)
    {
        if (value)
        {
            RefreshPetList();
        }
    }
    void OnChoose1(bool value)
    {
        if (value)
        {
            RefreshPetList();
        }
    }
    void PlayerLevelChangeEvent(Message msg)
    {
        // Events arriving while the panel is inactive are dropped; Init refreshes everything when
        // it is shown again.
        if (GameUIPet_HelpFight.Instance == null || !GetShow())
        {
            return;
        }
        RefreshPetList();
        RefreshHeroAndPet();
        RefreshHelpList();
    }
}
