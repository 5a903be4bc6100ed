/*
 * Shows a row of face-down lottery cards after a Lottery_Open message, then hands off to
 * InstanceRewardPanel. Awake hides the object and registers PrepareOpen and Award_Recive with
 * UIManager. A later Open either shows the panel or, with zero cards, opens the reward panel
 * directly. Update ticks a countdown shared with InstanceRewardPanel and closes the panel when it
 * expires.
 */
using System.Collections.Generic;
using UnityEngine;

public class LotteryPanel : MonoBehaviour {

    public static LotteryPanel Instance;
    public UIGrid CellRoot;
    public Lottery_Cell Cell;
    public Lottery_Cell FocusCell;
    public int OpenCount;
    public int CardCount;
    /// <summary>
    /// Set by PrepareOpen and cleared by Open, so Open does nothing unless a Lottery_Open message
    /// came first.
    /// </summary>
    private bool bPrepareOpen;
    public UILabel CountDownText;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // The cast truncates the countdown, so 4.7 seconds shows as 4.
        CountDownText.text = LBTool.GetLanguage(-50094) + (int)InstanceRewardPanel.CountDown;
        if (InstanceRewardPanel.CountDown > 0)
        {
            InstanceRewardPanel.CountDown -= Time.deltaTime;
        }
        // Expiry closes the panel only while OpenCount is positive; otherwise the timer stops at
        // zero and the panel stays.
        if (InstanceRewardPanel.CountDown <= 0 && OpenCount > 0)
        {
            Close();
        }
	}

    void LateUpdate()
    {
      
    }

    void Awake()
    {
        Instance = this;
        bPrepareOpen = false;
        gameObject.SetActive(false);
        UIManager.AddEvent(UIManager.UIEvent.Lottery_Open, PrepareOpen);
        UIManager.AddEvent(UIManager.UIEvent.Lottery_Award_Recive, Award_Recive);
    }

    public void SetShow(bool bValue)
    {
        // Checking the current state keeps Init and Clear from running twice on repeated calls.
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
        return gameObject.activeSelf;
    }

    public void Open()
    {
        if (bPrepareOpen)
        {
            MainViewPanel.Instance.SetShow(false);
            bPrepareOpen = false;
            if (CardCount > 0)
            {
                SetShow(true);
            }
            else
            {
                InstanceRewardPanel.Instance.Open();
            }
        }
    }

    public void PrepareOpen(Message msg = null)
    {
        // A null message leaves bPrepareOpen unchanged.
        if (msg == null)
        {
            return;
        }
        bPrepareOpen = true;
        CardCount = msg.arg1;
    }

    public void Close()
    {
        SetShow(false);
        InstanceRewardPanel.Instance.Open();
    }

    public void Init()
    {
        Reset();
    }

    public void Clear()
    {
        if (CellRoot.transform.childCount > 0) {
            // Children are collected first because destroying them while indexing by childCount
            // would shift the indices.
            List<Transform> delList = new List<Transform>();
            for (int i = 0; i < CellRoot.transform.childCount; ++i) {
                delList.Add(CellRoot.transform.GetChild(i));
            }
            for (int i = 0; i < delList.Count; ++i) {
                DestroyImmediate(delList[i].gameObject);
            }
            delList.Clear();
            delList = null;
        }
    }

    public void Reset()
    {
        Clear();
        List<int> indexList = new List<int>();
        for (int i = 0; i < CardCount; ++i)
        {
            GameObject obj = Instantiate(Cell.gameObject) as GameObject;
            if (obj != null)
            {
                Lottery_Cell cell = obj.GetComponent<Lottery_Cell>();
                if (cell != null)
                {
                    // Redraws until an unused rank appears, so each cell gets a distinct rank in
                    // 0..CardCount-1; three cards get 0, 1 and 2 in some order.
                    int rank = Random.Range(0, CardCount);
                    while (true)
                    {
                        if (!indexList.Contains(rank))
                        {
                            indexList.Add(rank);
                            break;
                        }
                        rank = Random.Range(0, CardCount);
                    }

                    obj.transform.parent = CellRoot.transform;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = new Vector3(0f, 0f, 0f);
                    cell.Reset(rank, i);
                }
                else
                {
                    DestroyImmediate(obj);
                }
            }
        }
        // Every new cell sits at the origin, so the UIGrid must lay them out.
        CellRoot.repositionNow = true;
        OpenCount = 0;
    }

    public void Award_Recive(Message msg)
    {
        if (msg == null || FocusCell == null)
        {
            return;
        }
        // Only FocusCell receives the award, and only when it is set.
        FocusCell.Open(msg.arg1, msg.arg2);
    }

    void OnClick()
    {
        if (OpenCount >= 1)
        {
            Close();
        }
    }

    public void ForceClose()
    {
        // Unlike Close, this hides the panel without opening InstanceRewardPanel.
        SetShow(false);
    }
}
