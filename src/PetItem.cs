/*
 * Shows one row of the pet list. Init loads the pet by id, shows its head, quality-coloured name
 * and level, and rewires the two buttons' UIButtonMessage targets according to the pet's state.
 * Clicking the row focuses it and tells GameUIPetPanel which pet is chosen. Each state button
 * refuses ASSIST pets and otherwise selects the row before sending the new state.
 */
using UnityEngine;

public class PetItem : MonoBehaviour {

    public MyPetHead head;
    public UILabel name;
    public UILabel lv;
    public UILabel make;
    public UIButtonMessage makeMes;
    public UILabel ready;
    public UIButtonMessage readyMes;
    public GameObject focus;
    public UISprite stateImg;

    [HideInInspector]
    public int id;
    [HideInInspector]
    public MonsterData data;
    

    public void Init(int id) {
        this.id = id;
        data = LBTool.GetPetData(id);
        int rid = data.rid;
        XmlData.s_monsterTemplate smTemplate = XmlData.monsterTemplate[rid];
        head.data = data;
        StateData.Quality quality = XmlData.petQuaTemplate[data.qualityID].quality;
        name.text = UIData.ColorToString(UIDataShare.GetQualityColor(quality)) + data.name;
        lv.text = data.level.ToString();
        // Button wiring by state: FIGHT gives make→ButtonSleep and ready→ButtonReadyFight; READY
        // gives make→ButtonFight and ready→ButtonSleep; any other state gives make→ButtonFight and
        // ready→ButtonReadyFight.
        if (data.state == StateData.petState.FIGHT) {//出战
            stateImg.gameObject.SetActive(true);
            stateImg.spriteName = "ChuZhan";
            make.text = LBTool.GetLanguage(-91407);
            makeMes.functionName = "ButtonSleep";
            ready.text = LBTool.GetLanguage(-136048);
            readyMes.functionName = "ButtonReadyFight";
        } else if (data.state == StateData.petState.READY) {//备战
            stateImg.gameObject.SetActive(true);
            stateImg.spriteName = "BeiZhan";
            make.text = LBTool.GetLanguage(-91406);
            makeMes.functionName = "ButtonFight";
            ready.text = LBTool.GetLanguage(-91407);
            readyMes.functionName = "ButtonSleep";
        } else {//其余情况，不可以变身
            stateImg.gameObject.SetActive(false);
            make.text = LBTool.GetLanguage(-91406);
            makeMes.functionName = "ButtonFight";
            ready.text = LBTool.GetLanguage(-136048);
            readyMes.functionName = "ButtonReadyFight";
        }
    }

    public void OnClick() {
        // An already-focused row returns early, so the same pet is not chosen again.
        if (focus.activeSelf) {
            return;
        }
        GameUIPetPanel.Instance.ClosePetList();
        focus.SetActive(true);
        GameUIPetPanel.Instance.ChoosePet(id);
    }

    #region 按钮

    public void ButtonFight() {
        if (data.state == StateData.petState.ASSIST) {
            LBTool.ShowHeadInfo("辅助战斗宠物无法更改此状态。");
            return;
        }
        if (data.state != StateData.petState.FIGHT) {

            // The row is selected before the request so the panel shows the pet being changed.
            OnClick();
            NetWorkManager.Send_Pet_State(id, StateData.petState.FIGHT);
        }
    }

    public void ButtonSleep() {
        if (data.state == StateData.petState.ASSIST) {
            LBTool.ShowHeadInfo("辅助战斗宠物无法更改此状态。");
            return;
        }
        if (data.state != StateData.petState.SLEEP) {
            OnClick();
            NetWorkManager.Send_Pet_State(id, StateData.petState.SLEEP);
        }
    }

    public void ButtonReadyFight() {
        if (data.state == StateData.petState.ASSIST) {
            LBTool.ShowHeadInfo("辅助战斗宠物无法更改此状态。");
            return;
        }
        // The READY cap is checked only when leaving SLEEP. The count covers every pet in
        // NetData.MD, so five ready pets block a sixth.
        if (data.state == StateData.petState.SLEEP) {
            int num = 0;
            foreach (MonsterData md in NetData.MD.Values) {
                if (md.state == StateData.petState.READY) {
                    num++;
                }
            }
            if (num >= 5) {
                LBTool.ShowHeadInfo("备战宠物不能超过5个。");
                return;
            }
        }
        // A pet already in READY sends nothing.
        if (data.state != StateData.petState.READY) {
            OnClick();
            NetWorkManager.Send_Pet_State(id, StateData.petState.READY);
        }
    }
    #endregion
}
