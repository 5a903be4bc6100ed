/*
 * Drives the quality-upgrade view for the pet held in GameUIPetPanel.Instance.targetData. It shows
 * progress toward the next quality tier, the current stats beside a preview of the next tier, and
 * a grid of same-rid sleeping pets and matching fragments the player can pick as material. Init
 * fills every part in a fixed order, and clicking a grid entry toggles its PetHead focus.
 * ButtonUpdate turns the focused entries into three parallel lists and sends them with the pet id.
 * The singleton set in Awake lets two UIManager events rebuild the grid, but only while the view
 * is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUIPet_UpQuality : MonoBehaviour {
    /// <summary>
    /// Set in Awake and never cleared in this class; both event handlers test it before rebuilding.
    /// </summary>
    private static GameUIPet_UpQuality mInstance;

    public UISlider expSlider;
    public UILabel expLabel;
    public MyPetHead oldHead;
    public UILabel oldName;
    /// <summary>
    /// Six labels in the fixed order HPMax, Attack, Defence, Speed, Hit, Dodge; RefreshAtt writes
    /// indexes 0 to 5, so the array needs at least six entries.
    /// </summary>
    public UILabel[] oldAttrs;
    public MyPetHead newHead;
    public UILabel newName;
    /// <summary>
    /// Same six-slot order as oldAttrs, filled by RefreshNewAtt with the preview values or "???".
    /// </summary>
    public UILabel[] newAttrs;

    /// <summary>
    /// Prototype cloned under grid whenever RefreshPetList needs more entries than objList holds.
    /// </summary>
    public GameObject one;
    public GameObject grid;
    /// <summary>
    /// Pooled grid entries with pets first and then fragments; entries beyond the current count are
    /// hidden rather than destroyed, so they keep their PetHead state until reused.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();//宠物或者碎片，统一放一个列表

    public static GameUIPet_UpQuality Instance {
        get { return GameUIPet_UpQuality.mInstance; }
    }

    void Awake() {
        GameUIPet_UpQuality.mInstance = this;
        // Registered in Awake so the subscriptions exist before the view is first shown; each
        // handler returns early while the view is hidden.
        UIManager.AddEvent(UIManager.UIEvent.Pet_PartsRefresh, Pet_PartsRefresh_Event);
        UIManager.AddEvent(UIManager.UIEvent.Pet, RefreshList);
    }

	void Start () {
	
	}

    /// <summary>
    /// 开关函数
    /// </summary>
    /// <param name="bValue"></param>
    public void SetShow(bool bValue) {
        if (bValue) {
            // Init runs before SetActive, so the content is filled before the object becomes
            // visible.
            Init();
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow() {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init() {
        MonsterData tempData = GameUIPetPanel.Instance.targetData;
        if (tempData != null) {
            // The bar measures progress toward tier qualityID+1; for example, 30 exp against a
            // next-tier maxExp of 120 gives slider 0.25 and label "30/120". With no next tier the
            // pet is treated as maxed.
            if (XmlData.petQuaTemplate.ContainsKey(tempData.qualityID + 1)) {
                XmlData.s_petQuaTemplate sptData = XmlData.petQuaTemplate[tempData.qualityID + 1];
                // The float casts avoid integer division, which would show 0 for any partial
                // progress.
                expSlider.sliderValue = (float)tempData.qualitylevelexp / (float)sptData.maxExp;
                expLabel.text = tempData.qualitylevelexp + "/" + sptData.maxExp;
            } else {
                expSlider.sliderValue = 0f;
                expLabel.text = "已满级";
            }
        } else {
            expSlider.sliderValue = 0f;
            expLabel.text = string.Empty;
        }

        // Stats are drawn first, then the old selection is cleared, then the grid is rebuilt from
        // current data.
        RefreshAtt();
        RefreshNewAtt();
        CloseFocus();

        RefreshPetList();
    }

    /// <summary>
    /// 按钮-提升
    /// </summary>
    public void ButtonUpdate() {
        if (GameUIPetPanel.Instance.targetData == null) {
            LBTool.ShowHeadInfo("请先选择一个宠物");
            return;
        }
        // Three parallel lists with one entry per focused grid slot at the same position: a flag
        // (1 fragment, 0 pet), an id, and a count. A focused pet followed by a focused stack of 4
        // fragments gives flags [0,1] and counts [1,4].
        List<byte> mmList = new List<byte>();
        List<int> itemBaseIDList = new List<int>();
        List<int> numList = new List<int>();
        for (int i = 0; i < objList.Count; i++) {
            PetHead PH = objList[i].GetComponent<PetHead>();
            // Hidden pooled entries never count, because RefreshPetList clears every focus before
            // it hides the extras.
            if (PH.focus.activeSelf) {
                if (PH.head.isParts) {
                    mmList.Add(1);
                    // A fragment entry sends its item id and the whole stack count stored by
                    // PetHead.Init.
                    itemBaseIDList.Add(PH.monsterPartsItemID);
                    numList.Add(PH.num);
                } else {
                    mmList.Add(0);
                    // A pet entry sends its own instance id with a count of 1.
                    itemBaseIDList.Add(PH.head.data.id);
                    numList.Add(1);
                }
            }
        }
        if (mmList.Count <= 0) {
            LBTool.ShowHeadInfo("请选择下方宠物或碎片");
            return;
        }
        // The selection is cleared right after sending. The grid itself is rebuilt only by Init or
        // by the two UIManager events.
        NetWorkManager.Send_Pet_QualityUp(GameUIPetPanel.Instance.petID, mmList, itemBaseIDList, numList);
        CloseFocus();
    }

    /// <summary>
    /// 刷新旧的属性栏
    /// </summary>
    public void RefreshAtt() {
        MonsterData tempData = GameUIPetPanel.Instance.targetData;
        if (tempData != null) {
            oldHead.data = tempData;
            // The current tier is looked up without a ContainsKey check, so the pet's qualityID
            // must exist in petQuaTemplate.
            XmlData.s_petQuaTemplate sptData = XmlData.petQuaTemplate[tempData.qualityID];
            // NGUI colour tags: the name is coloured by tier quality and closed with [-]. A second
            // colour comes from casting qualitylv to Quality, followed by "+level", so qualitylv 2
            // shows "+2".
            oldName.text = UIData.ColorToString(UIDataShare.GetQualityColor(sptData.quality)) + tempData.name + "[-]" + UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)sptData.qualitylv)) + "+" + sptData.qualitylv + "[-]";
            // "F0" formats the stat as a whole number.
            oldAttrs[0].text = tempData.basicAttribute[StateData.pAttribute.HPMax].ToString("F0");
            oldAttrs[1].text = tempData.basicAttribute[StateData.pAttribute.Attack].ToString("F0");
            oldAttrs[2].text = tempData.basicAttribute[StateData.pAttribute.Defence].ToString("F0");
            oldAttrs[3].text = tempData.basicAttribute[StateData.pAttribute.Speed].ToString("F0");
            oldAttrs[4].text = tempData.basicAttribute[StateData.pAttribute.Hit].ToString("F0");
            oldAttrs[5].text = tempData.basicAttribute[StateData.pAttribute.Dodge].ToString("F0");
        } else {
            // With no pet selected, the head is cleared through itemID 0 and every text is
            // blanked.
            oldHead.itemID = 0;

            oldName.text = string.Empty;
            oldAttrs[0].text = string.Empty;
            oldAttrs[1].text = string.Empty;
            oldAttrs[2].text = string.Empty;
            oldAttrs[3].text = string.Empty;
            oldAttrs[4].text = string.Empty;
            oldAttrs[5].text = string.Empty;
            
        }
    }

    /// <summary>
    /// 刷新新的属性栏
    /// </summary>
    public void RefreshNewAtt() {
        MonsterData tempData = GameUIPetPanel.Instance.targetData;
        if (tempData != null) {
            if (XmlData.petQuaTemplate.ContainsKey(tempData.qualityID + 1)) {
                // The tier bump and the attribute recomputation are applied to the object returned
                // by Clone rather than to targetData directly. The preview uses tier qualityID+1
                // and LBTool.RefreshPetAttribute.
                MonsterData myNewData = (MonsterData)tempData.Clone();
                myNewData.qualityID += 1;
                LBTool.RefreshPetAttribute(myNewData);
                
                newHead.data = myNewData;
                XmlData.s_petQuaTemplate sptData = XmlData.petQuaTemplate[myNewData.qualityID];
                newName.text = UIData.ColorToString(UIDataShare.GetQualityColor(sptData.quality)) + tempData.name + "[-]" + UIData.ColorToString(UIDataShare.GetQualityColor((StateData.Quality)sptData.qualitylv)) + "+" + sptData.qualitylv + "[-]";
                newAttrs[0].text = myNewData.basicAttribute[StateData.pAttribute.HPMax].ToString("F0");
                newAttrs[1].text = myNewData.basicAttribute[StateData.pAttribute.Attack].ToString("F0");
                newAttrs[2].text = myNewData.basicAttribute[StateData.pAttribute.Defence].ToString("F0");
                newAttrs[3].text = myNewData.basicAttribute[StateData.pAttribute.Speed].ToString("F0");
                newAttrs[4].text = myNewData.basicAttribute[StateData.pAttribute.Hit].ToString("F0");
                newAttrs[5].text = myNewData.basicAttribute[StateData.pAttribute.Dodge].ToString("F0");
            } else {
                // At the top tier the preview shows the current head and name without a tier
                // suffix, and every stat shows "???".
                newHead.data = tempData;
                StateData.Quality quality = XmlData.petQuaTemplate[tempData.qualityID].quality;
                XmlData.s_monsterTemplate smTemplate = XmlData.monsterTemplate[tempData.rid];
                newName.text = UIData.ColorToString(UIDataShare.GetQualityColor(quality)) + tempData.name;
                newAttrs[0].text ="???";
                newAttrs[1].text ="???";
                newAttrs[2].text ="???";
                newAttrs[3].text ="???";
                newAttrs[4].text ="???";
                newAttrs[5].text ="???";
            }
        } else {
            // Mirrors the empty state of RefreshAtt.
            newHead.itemID = 0;

            newName.text = string.Empty;
            newAttrs[0].text = string.Empty;
            newAttrs[1].text = string.Empty;
            newAttrs[2].text = string.Empty;
            newAttrs[3].text = string.Empty;
            newAttrs[4].text = string.Empty;
            newAttrs[5].text = string.Empty;
        }
    }

    /// <summary>
    /// 还原所有去选状态
    /// </summary>
    public void CloseFocus() {
        // Clears the selection on every pooled entry, hidden ones included.
        foreach (GameObject go in objList) {
            go.GetComponent<PetHead>().focus.SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds the material grid from NetData, reusing pooled entries before creating new ones; it
    /// shows nothing when no pet is selected.
    /// </summary>
    private void RefreshPetList() {
        // Clearing first keeps reused entries from carrying an old selection into new content.
        CloseFocus();
        List<MonsterData> monsterList = new List<MonsterData>();
        Dictionary<int, int> partsIDNumDic = new Dictionary<int, int>();

        if (GameUIPetPanel.Instance.targetData != null) {
            //刷新宠物列表
            foreach (var pair in NetData.MD) {
                // A candidate pet must not be the target itself, must be in SLEEP state, and must
                // share the target's rid.
                if (pair.Key != GameUIPetPanel.Instance.petID && pair.Value.state == StateData.petState.SLEEP && GameUIPetPanel.Instance.targetData.rid == pair.Value.rid) {
                    monsterList.Add(pair.Value);
                }
            }
            //刷新碎片列表
            foreach (var pair in NetData.player.petPartsList) {
                // The fragment's petid names another item whose effectValue holds the rid as its
                // first comma-separated field. Only fragments for the target's rid are kept.
                int id = XmlData.itemTemplate[pair.Key].petid;
                string[] tStrArray = XmlData.itemTemplate[id].effectValue.Split(',');
                // int.Parse throws if that first field is not numeric.
                int rid = int.Parse(tStrArray[0]);
                if (rid == GameUIPetPanel.Instance.targetData.rid) {
                    // The dictionary is keyed by fragment item id, and the value is the owned
                    // count from petPartsList.
                    partsIDNumDic.Add(pair.Key, pair.Value);
                }
            }
        }

        //刷新List
        for (int i = 0; i < monsterList.Count; i++) {
            GameObject goTemp = null;
            if (i < objList.Count) {
                goTemp = objList[i];
            } else {
                // A new entry is parented under grid with its local position and scale reset so
                // UIGrid can place it; its name is its slot index.
                GameObject go = Instantiate(one) as GameObject;
                go.name = i.ToString();
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                goTemp = go;
                objList.Add(go);
            }
            goTemp.SetActive(true);
            goTemp.GetComponent<PetHead>().Init(monsterList[i]);
        }
        //刷新List
        int index = monsterList.Count;
        foreach (var pair in partsIDNumDic) {
            GameObject goTemp = null;
            if (index < objList.Count) {
                goTemp = objList[index];
            } else {
                GameObject go = Instantiate(one) as GameObject;
                go.name = index.ToString();
                go.transform.parent = grid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                goTemp = go;
                objList.Add(go);
            }
            goTemp.SetActive(true);
            goTemp.GetComponent<PetHead>().Init(pair.Key, pair.Value);
            index++;
        }

        //将多余隐藏
        for (int i = partsIDNumDic.Count + monsterList.Count; i < objList.Count; i++) {
            objList[i].SetActive(false);
        }


        // Tells the UIGrid to lay out its active children again after entries were shown or
        // hidden.
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 刷新宠物碎片列表响应
    /// </summary>
    /// <param name="msg"></param>
    void Pet_PartsRefresh_Event(Message msg) {
        // Skips the rebuild while hidden, since Init rebuilds the grid on the next show.
        if (GameUIPet_UpQuality.Instance == null || !GetShow()) {
            return;
        }

        RefreshPetList();
    }

    /// <summary>
    /// 刷新宠物列表(非碎片列表)响应
    /// </summary>
    /// <param name="msg"></param>
    void RefreshList(Message msg) {
        // Same guard as the parts handler, for changes to the pet list.
        if (GameUIPet_UpQuality.Instance == null || !GetShow()) {
            return;
        }

        RefreshPetList();
    }
}
