/*
 * Manages one slot for an assist or fight pet position in GameUIPet_HelpFight. Init(int) shows the
 * slot locked with its required level or open and empty, and Init(int, MonsterData) fills it with
 * a pet. Clicks either mark the slot as the panel's chosen pet or send a state change for the
 * chosen pet. The selection lives in GameUIPet_HelpFight.Instance.choosePet, shared by all slots,
 * and every change ends with RefreshPetListFoucus so the highlights follow it. rootYes, rootNo,
 * rootFocus and yesJianTou may be null.
 */
using UnityEngine;

public class PetHelpFight : MonoBehaviour {
    [HideInInspector]
    public int id;
    [HideInInspector]
    public MonsterData data;
    /// <summary>
    /// Zero-based slot position, sent to the server as index+1 when placing an assist pet, so slot
    /// 2 sends 3.
    /// </summary>
    [HideInInspector]
    public int index; //0-1-2-3-4

    public GameObject rootYes;
    public GameObject rootNo;

    /// <summary>
    /// 尚未开启
    /// </summary>
    public UILabel noLv;

    /// <summary>
    /// 已经开启
    /// </summary>
    public UISprite yesIcon;
    public UISprite yesQuality;
    public UILabel yesLv;
    public UISprite yesLvSprite;
    public UILabel yesName;
    public UISprite yesJianTou;

    /// <summary>
    /// 选择宠物的高亮
    /// </summary>
    public GameObject rootFocus;

    public void Init(int index) {
        this.index = index;
        id = 0;
        data = null;
        // The unlock level is read from petBattleTemplate entry 1, keyed by index+1; a player
        // level equal to it counts as unlocked.
        int needLv = XmlData.petBattleTemplate[(byte)1].open[(byte)(index + 1)];
        if (NetData.player.level >= needLv) {
            yesIcon.spriteName = "FuZhanJieMianKongGe";
            yesIcon.MakePixelPerfect();
            yesQuality.gameObject.SetActive(false);
            yesLv.text = string.Empty;
            yesLvSprite.gameObject.SetActive(false);
            yesJianTou.gameObject.SetActive(true);
            yesName.text ="放入宠物";
            yesName.color = Color.yellow;

            rootNo.SetActive(false);
            rootYes.SetActive(true);
        } else {
            // A locked slot shows only its required level.
            noLv.text = needLv.ToString();

            rootNo.SetActive(true);
            rootYes.SetActive(false);
        }
    }

    /// <summary>
    /// 强制改放入宠物界面，方便 转换 已有宠物 到放入宠物
    /// </summary>
    public void InitPet() { 
            // Resets the slot to empty without touching rootYes or rootNo, so its lock state stays
            // as Init left it.
            id = 0;
            data = null;
            yesIcon.spriteName = "FuZhanJieMianKongGe";
            yesIcon.MakePixelPerfect();
            yesQuality.gameObject.SetActive(false);
            yesLv.text = string.Empty;
            yesLvSprite.gameObject.SetActive(false);
            yesJianTou.gameObject.SetActive(true);
            yesName.text = "放入宠物";
            yesName.color = Color.yellow;
    }

    /// <summary>
    /// 初始化已经开启的格子，并且里头已经有辅助战斗宠物了
    /// </summary>
    /// <param name="id"></param>
    /// <param name="data"></param>
    public void Init(int id, MonsterData data) {
        this.id = id;
        this.data = data;
        RefreshPet();
    }

    public void RefreshPet() {
        // Requires data to be set, which Init(int, MonsterData) does before calling this.
        XmlData.s_monsterTemplate smTemplate = XmlData.monsterTemplate[data.rid];
        LBTool.SetIcon(yesIcon, smTemplate.icon);

        yesLv.text = data.level.ToString();
        yesLvSprite.gameObject.SetActive(true);
        // The null checks let slots built without the arrow, focus or root objects reuse this
        // method.
        if (yesJianTou != null) {
            yesJianTou.gameObject.SetActive(false);
        }

        XmlData.s_petQuaTemplate sptTemplate = XmlData.petQuaTemplate[data.qualityID];
        yesName.text = UIData.ColorToString(UIDataShare.GetQualityColor(sptTemplate.quality)) + data.name;
        yesName.color = Color.white;
        LBTool.SetQuality(yesQuality, sptTemplate.quality);

        if (rootFocus != null) {//需要焦点的问题
            if (GameUIPet_HelpFight.Instance.choosePet == this) {
                rootFocus.SetActive(true);
            } else {
                rootFocus.SetActive(false);
            }
        }


        if (rootYes != null && rootNo != null) {
            rootNo.SetActive(false);
            rootYes.SetActive(true);
        }
    }
    /// <summary>
    /// Updates only the highlight, avoiding a full redraw of every slot.
    /// </summary>
    public void RefreshFocus() {//为了避免数量多时，频繁刷新
        if (rootFocus != null) {
            if (GameUIPet_HelpFight.Instance.choosePet == this) {
                rootFocus.SetActive(true);
            } else {
                rootFocus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 点击上方进行选择
    /// </summary>
    public void ButtonChoose() {
        // Clicking the chosen slot again clears the selection; any other click makes this slot the
        // chosen one.
        if (GameUIPet_HelpFight.Instance.choosePet == null) {
            GameUIPet_HelpFight.Instance.choosePet = this;
        } else if (GameUIPet_HelpFight.Instance.choosePet == this) {
            GameUIPet_HelpFight.Instance.choosePet = null;
        } else {
            GameUIPet_HelpFight.Instance.choosePet = this;
        }

        GameUIPet_HelpFight.Instance.RefreshPetListFoucus();
    }

    /// <summary>
    /// 点击上方进行 放入 或者 取下
    /// </summary>
    public void ButtonAddOrDelete() {
        // With nothing chosen, clicking an occupied slot sends SLEEP to remove its pet. With a pet
        // chosen, an open assist slot sends ASSIST with position index+1, a locked one only shows
        // a message, and a slot without rootYes sends FIGHT.
        if (GameUIPet_HelpFight.Instance.choosePet == null && id != 0) {//取下
            NetWorkManager.Send_Pet_State(id, StateData.petState.SLEEP);
        } else if (GameUIPet_HelpFight.Instance.choosePet != null) {//放入
            if (rootYes != null) {//己方辅助战格子，如果是自己辅助位置
                // Init(int) activates rootYes only when the player meets the slot's level.
                if (rootYes.activeSelf) {//放入且开启
                    NetWorkManager.Send_Pet_State(GameUIPet_HelpFight.Instance.choosePet.id, StateData.petState.ASSIST, (byte)((byte)index + 1));
                } else {
                    LBTool.ShowHeadInfo("尚未开启。");
                }
            } else {//放入出战位置
                NetWorkManager.Send_Pet_State(GameUIPet_HelpFight.Instance.choosePet.id, StateData.petState.FIGHT);
            }
        }
        // The selection is cleared after every click, whether or not anything was sent.
        GameUIPet_HelpFight.Instance.choosePet = null;
        GameUIPet_HelpFight.Instance.RefreshPetListFoucus();
    }
}
