/*
 * Shows the player's and the pet's portraits, levels, names and HP/MP fill bars during battle.
 * Update copies Battle.battleData into its own static each frame and, when it is present,
 * refreshes the role bars and the pet block. The pet block is rebuilt through InitPet whenever the
 * fighter id at petSite differs from the last one drawn, and it is hidden when no fighter sits
 * there. Role icon, level and name are set only in InitRole, which runs on Start and on each Init.
 * The target block is hidden in Start, and its methods do nothing.
 */
using UnityEngine;

public class NewBattlePanel_AvatarGroup : MonoBehaviour
{
    public static NewBattlePanel_AvatarGroup Instance;
    public static BattleData battleData;

    public GameObject RoleGroup;
    public GameObject PetGroup;
    public GameObject TarGroup;

    public UISprite RoleIcon;
    public UISprite PetIcon;
    public UISprite TarIcon;

    public UISprite RoleHp;
    public UISprite PetHp;
    public UISprite TarHp;
    public UISprite RoleMp;
    public UISprite PetMp;
    public UISprite TarMp;

    public UILabel RoleLv;
    public UILabel PetLv;
    public UILabel TarLv;
    public UILabel RoleName;
    public UILabel PetName;
    public UILabel TarName;

    public int OldTarSite;
    /// <summary>
    /// Fighter id last drawn by InitPet; RefreshPet compares against it to spot a pet swap.
    /// </summary>
    int OldPetId;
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
        InitRole();
        InitPet();
    }
    public void Clear()
    {
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        InitRole();
        InitPet();

        TarGroup.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame so a new battle's data is picked up without re-init; nothing is
        // refreshed while it is null.
        battleData = Battle.battleData;
        if (battleData == null)
            return;
        RefreshRole();
        RefreshPet();
        RefreshTar();
    }

    void LateUpdate()
    {
    }

    public void InitRole()
    {
        string icon = XmlData.roleTemplate[NetData.player.oc].icon;
        LBTool.SetIcon(RoleIcon, icon);
        // MakePixelPerfect sizes the sprite to its source, and then the scale is forced to 100 by
        // 100, so every role icon shows at the same size.
        RoleIcon.MakePixelPerfect();
        RoleIcon.transform.localScale = new Vector3(100, 100, 1);
        RoleLv.text = "" + NetData.player.level;
        RoleName.text = NetData.player.name;
    }

    public void RefreshRole()
    {
        if (battleData.fighters.ContainsKey(battleData.playerSite))
        {
            float value = 0.0f;
            if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.HP))
            {
                // Fill is current over max: hp 30 of 120 gives 0.25. It stays 0 when the player
                // has no HP entry in basicAttribute.
                value = (float)battleData.fighters[battleData.playerSite].hp / (float)battleData.fighters[battleData.playerSite].hpmax;
            }
            RoleHp.fillAmount = value;

            float valuem = 0.0f;
            if (NetData.player.basicAttribute.ContainsKey(StateData.pAttribute.MP))
            {
                valuem = (float)battleData.fighters[battleData.playerSite].mp / (float)battleData.fighters[battleData.playerSite].mpmax;
            }
            RoleMp.fillAmount = valuem;
        }
    }

    public void InitPet()
    {
        bool bshow = false;
        if (Battle.battleData != null)
        {
            battleData = Battle.battleData;
            // The pet block is filled only when petSite is not 100, the site holds a fighter, that
            // fighter's id is in NetData.MD and the resulting rid has a monster template.
            if (Battle.battleData.petSite != 100 && battleData.fighters != null && battleData.fighters.ContainsKey(battleData.petSite))
            {
                int id = battleData.fighters[battleData.petSite].id;

                if (NetData.MD.ContainsKey(id))
                {
                    int rid = NetData.MD[id].rid;

                    if (XmlData.monsterTemplate.ContainsKey(rid))
                    {
                        bshow = true;
                        PetGroup.SetActive(true);
                        LBTool.SetIcon(PetIcon, XmlData.monsterTemplate[rid].icon);
                        PetIcon.MakePixelPerfect();
                        PetIcon.transform.localScale = new Vector3(65, 65, 1);
                        PetName.text = LBTool.GetLanguage(XmlData.monsterTemplate[rid].name);
                        PetLv.text = "" + NetData.MD[id].level;
                        OldPetId = id;
                    }
                }
            }
        }
        if (!bshow)
        {
            PetGroup.SetActive(true);
        }
    }

    public void RefreshPet()
    {
        int s = battleData.petSite;
        // With no fighter at petSite, or with petSite at 0 or below, the pet block is hidden.
        if (!battleData.fighters.ContainsKey(battleData.petSite) || battleData.petSite <= 0)
        {
            PetGroup.SetActive(false);
        }
        else
        {
            // InitPet runs when the group itself is hidden or when the pet id has changed, so
            // icon, name and level are rebuilt only then; the bars update every call.
            if (!GetShow())
            {
                InitPet();
            }
            else
            {
                int id = battleData.fighters[battleData.petSite].id;
                if (OldPetId != id)
                    InitPet();
            }
            PetGroup.SetActive(true);
            float value = (float)battleData.fighters[battleData.petSite].hp / (float)battleData.fighters[battleData.petSite].hpmax;
            PetHp.fillAmount = value;
            float valuem = (float)battleData.fighters[battleData.petSite].mp / (float)battleData.fighters[battleData.petSite].mpmax;
            PetMp.fillAmount = valuem;
            s = battleData.petSite;
        }
    }

    public void InitTarget()
    {
    }

    public void RefreshTar()
    {
    }
}
