/*
 * Lists the player's target-system entries as rows cloned from a template. The whole list is
 * rebuilt when the panel is shown, or when a TargetSystemRefresh event arrives while it is
 * visible. A rebuild destroys the old rows, then creates one row under the grid per entry in
 * NetData.player.targetSystemList and passes it that entry's key and value.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUITargetSystem : MonoBehaviour
{
    private static GameUITargetSystem mInstance;


    public GameObject one;
    public GameObject grid;

    /// <summary>
    /// Rows created by the last rebuild, kept so the next rebuild can destroy them.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objList=new List<GameObject>();
    
    /// <summary>
    /// 基础UI的成员函数
    /// </summary>
    public static GameUITargetSystem Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
        UIManager.AddEvent(UIManager.UIEvent.TargetSystemRefresh, new UIManager.eventHandler(TargetSystemRefreshEvent));
    }

    void Start()
    {
        SetShow(false);
    }

    #region 信息窗口设置
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            Init();
        }
        this.gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return this.gameObject.activeSelf;

    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public void ButtonExit()
    {
        SetShow(false);
    }
    #endregion

    #region 信息刷新函数
    public void Init()
    {
        RefreshTargetSystemList();
    }



    public void RefreshTargetSystemList()
    {
        foreach (GameObject o in objList)
        {
            Destroy(o);
        }

        objList.Clear();

        int i = 0;
        foreach (var de in NetData.player.targetSystemList)
        {
            GameObject o = Instantiate(one) as GameObject;
            // Rows are named by their index and stacked 137 units apart, so row 2 sits at y =
            // -274.
            o.name = i.ToString();
            o.transform.parent = grid.transform;
            o.transform.localPosition = new Vector3(0, -137 * i, 0);
            o.transform.localScale = Vector3.one;
            o.gameObject.SetActive(true);

            o.GetComponent<TargetSystemItem>().Init(de.Key, de.Value);

            objList.Add(o);

            ++i;
        }
    }

    void TargetSystemRefreshEvent(Message msg)
    {
        // A hidden panel skips the rebuild, because showing it runs Init anyway.
        if (Instance == null || !GetShow())
        {
            return;
        }
        Init();
    }
    #endregion
}
