/*
 * Shows the pet training slots and chooses which one gets focus. SetShow asks the server for the
 * training list before running Init, and the training list event reruns Init only while both this
 * panel and GameUIPetPanel are shown. Init hides every focus and resets each slot, then chooses
 * the slot already training the selected pet, or failing that the first empty slot. Nothing is
 * chosen when no pet is selected.
 */
using UnityEngine;

public class GameUIPet_Train : MonoBehaviour
{
    private static GameUIPet_Train mInstance = null;
    public PetTrain[] trainList;

    public static GameUIPet_Train Instance { get { return mInstance; } }

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.Pet_RefreshPetTrainList, RefreshTrainList);
    }
    void Start()
    {

    }
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            NetWorkManager.Send_Pet_TrainList();
            Init();
        }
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
        //关闭全部焦点
        for (int i = 0; i < trainList.Length; i++)
        {
            // Every focus is hidden first, so at most the one slot chosen below ends up
            // highlighted.
            trainList[i].focus.SetActive(false);
            trainList[i].Init();
        }
        //优先检测已选宠物与培养位中是否存在相同宠物，若存在，自动激活该培养位焦点
        for (int i = 0; i < NetData.player.trainList.Count; i++)
        {
            if (GameUIPetPanel.Instance.targetData != null)
            {
                // Entry i of the player's training list is shown by trainList[i], so the matching
                // index selects the matching widget.
                if (NetData.player.trainList[i].petID == GameUIPetPanel.Instance.targetData.id)
                {
                    trainList[i].ButtonChoose();
                    return;
                }
            }
        }
        //指定一个较空的培养位激活焦点
        for (int i = 0; i < NetData.player.trainList.Count; i++)
        {
            // Reached only when no slot holds the selected pet; the first slot in the Empty state
            // is chosen and the loop stops.
            if (GameUIPetPanel.Instance.targetData != null)
            {
                if (NetData.player.trainList[i].state == StateData.TrainState.Empty)//培养位上无宠物
                {
                    trainList[i].ButtonChoose();
                    return;
                }
            }
        }
    }

    public void CloseFocus()
    {
        for (int i = 0; i < trainList.Length; i++)
        {
            trainList[i].focus.SetActive(false);
        }
    }

    void RefreshTrainList(Message msg)
    {
        // The event can arrive before either panel has woken, so both static instances are checked
        // before use.
        if (GameUIPetPanel.Instance == null || Instance == null)
        {
            return;
        }
        if (!GameUIPetPanel.Instance.GetShow() || !GetShow())
        {
            return;
        }
        Init();
    }
}
