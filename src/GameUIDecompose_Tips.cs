/*
 * Singleton panel that shows inline item tips inside its own object, either for a bag item or for
 * an item id, and then makes itself visible.
 */
using UnityEngine;

public class GameUIDecompose_Tips : MonoBehaviour
{
    static private GameUIDecompose_Tips mInstance;

    static public GameUIDecompose_Tips Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    //use this for initialization
    void Start()
    {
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

    public void ShowTips(StateData.pBag item)
    {
        // LBTool fills this object with the tip content before the panel is activated.
        LBTool.ShowInlineTips(item, gameObject);

        SetShow(true);
    }

    public void ShowTips(int itemID)
    {
        LBTool.ShowInlineTips(itemID, gameObject);

        SetShow(true);
    }
}
