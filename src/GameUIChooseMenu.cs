/*
 * Implements a scrollable pick list. Open clones the demo row once per string, stacks the rows
 * Hight units apart under grid and stores the caller's handler. A click counts only on the row
 * under the current scroll position. ButtonChoose then hides the menu and calls the handler with
 * that index and text; ButtonExit calls it with -1 and an empty string. Both paths clear the
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLibrary;

public class ButtonChooseItem : MonoBehaviour {

    public enum STYLE
    {
        Choose
    }

    public STYLE style;

    [HideInInspector]
    public int index;

    public GameObject panel;

    void OnClick()
    {
        switch (style)
        {
            case STYLE.Choose:
                {
                    // Rounds the panel's y offset to the nearest row: a remainder of 50 or more
                    // adds 50 before integer division by Hight. Example with Hight 100: y 230
                    // leaves 30 and gives index 2; y 260 leaves 60 and gives (260+50)/100 = 3.
                    int height = 0;
                    if ((int)panel.transform.localPosition.y % Mathf.Abs(GameUIChooseMenu.Instance.Hight) >= 50)
                    {
                        height = 50;
                    }
                    int curIndex = Mathf.Abs(((int)panel.transform.localPosition.y + height)
                        / (int)GameUIChooseMenu.Instance.Hight);
                    if (curIndex == this.index)
                    {
                        GameUIChooseMenu.Instance.ButtonChoose(curIndex);
                    }
                }
                break;
        }
    }
}

public class ButtonChooseMenu : MonoBehaviour {

    public enum STYLE
    {
        Exit
    }

    public STYLE style;

    void OnClick()
    {
        switch (style)
        {
            case STYLE.Exit:
                GameUIChooseMenu.Instance.ButtonExit();
                break;
        }
    }
}

public class GameUIChooseMenu : MonoBehaviour {

    private static GameUIChooseMenu mInstance = null;
    public static GameUIChooseMenu Instance
    {
        get { return mInstance; }
    }

    //选择项应该有对应的得到数据结果的委托

    public delegate void ChooseResultHandler(int index, string content);//选择事件

    /// <summary>
    /// Holds one handler, since Open assigns rather than adds.
    /// </summary>
    public event ChooseResultHandler onChooseEvent;//选择结果事件

    public GameObject demo;

    public GameObject grid;
    [HideInInspector]
    public List<string> saveList;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

    [HideInInspector]
    public string targetContent = string.Empty;

	[HideInInspector]
	public int targetIndex = -1;

    float py;//按下的坐标
    float cy;//当前坐标
    [HideInInspector]
    public float Hight = 100;

    void Awake()
    {
        mInstance = this;
    }

    void Start () {
        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
        }
        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void Open(List<string> list, ChooseResultHandler handle)
    {
        this.onChooseEvent = handle;

        // Rows from a previous Open are destroyed before the new rows are built.
        foreach (GameObject tempObj in objList)
        {
            GameObject.Destroy(tempObj);
        }
        objList.Clear();

        // Kept by reference; ButtonChoose reads the chosen text from it, so the index must lie
        // within this list.
        saveList = list;
        int count = list.Count;
        for (int i = 0; i < list.Count; ++i)
        {
            string tempStr = list[i];
            GameObject newObj = GameObject.Instantiate(demo) as GameObject;
            newObj.name = i.ToString();
            newObj.transform.parent = grid.transform;
            newObj.transform.localPosition = new Vector3(0, -Hight * (i), 0);
            newObj.transform.localScale = Vector3.one;
            newObj.gameObject.SetActive(true);

            ButtonChooseItem itemBtn = newObj.GetComponent<ButtonChooseItem>();
            itemBtn.index = i;

            UILabel label = newObj.transform.FindChild("Label").GetComponent<UILabel>();
            label.text = tempStr;

            objList.Add(newObj);
        }

        grid.transform.parent.GetComponent<ResetScrollBar>().InitScrollBar();
        SetShow(true);
    }

    #region
    public void ButtonChoose(int index)
    {
        targetIndex = index;
        targetContent = saveList[index];
        ChooseResultHandler handler = onChooseEvent;
        // Cleared before firing so a later close does not call the caller a second time.
        onChooseEvent = null;
        SetShow(false);
        if (handler != null)
        {
            handler(targetIndex, targetContent);//回调效力
        }
    }
    #endregion
    #region
    public void ButtonExit()
    {
        // Cancel reports index -1 with empty text, then drops the handler.
        if (onChooseEvent != null)
        {
            onChooseEvent(-1, string.Empty);
            onChooseEvent = null;
        }
        SetShow(false);
    }
    #endregion
}
