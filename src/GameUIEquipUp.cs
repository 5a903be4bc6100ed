/*
 * Hosts three tabs that switch GameUIStrengthen, GameUIIntensify and GameUIDecompose through their
 * singletons; each tab change shows one of them and hides the other two. Opening is gated by
 * LBTool.checkFunctionOpenLevel(5), and the second tab is also gated by function 7. RefreshChoose
 * enables or disables that tab's button, and a player level change reruns the check while the
 * panel is shown.
 */
using UnityEngine;

public class GameUIEquipUp : MonoBehaviour
{
    static private GameUIEquipUp mInstance;

    public UICheckbox[] checkBox;

    static public GameUIEquipUp Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;

        UIManager.AddEvent(UIManager.UIEvent.PlayerLevelChange, PlayerLevelChange_Event);
    }

    //use this for initialization
    void Start()
    {
        // Start hides the panel; it reopens through SetShow or Open.
        SetShow(false);
    }

    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            // When function 5 is not open, a request to show returns before anything changes, so
            // the panel stays as it was.
            if (!LBTool.checkFunctionOpenLevel(5))
            {
                return;
            }

            RefreshChoose();
            checkBox[0].isChecked = true;
            OnChoose0(true);
        }

        gameObject.SetActive(bValue);
    }

    public void Open(int index)
    {
        if (!LBTool.checkFunctionOpenLevel(5))
        {
            return;
        }

        RefreshChoose();

        // Index 0, 1 and 2 select the three tabs in order; any other index shows the panel with no
        // tab forced.
        if (index == 0)
        {
            checkBox[0].isChecked = true;
            OnChoose0(true);
        }
        else if (index == 1)
        {
            // A refusal here returns before SetActive, so the panel is not shown, although
            // RefreshChoose has already run.
            if (!LBTool.checkFunctionOpenLevel(7))
            {
                return;
            }

            checkBox[1].isChecked = true;
            OnChoose1(true);
        }
        else if (index == 2)
        {

            checkBox[2].isChecked = true;
            OnChoose2(true);
        }

        gameObject.SetActive(true);
    }

    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void RefreshChoose()
    {
        if (!LBTool.IsFunctionOpen(7))
        {
            checkBox[1].gameObject.GetComponent<ImageButton>().isEnabled = false;
        }
        else
        {
            checkBox[1].gameObject.GetComponent<ImageButton>().isEnabled = true;
        }
    }

    public void ButtonExit()
    {
        SetShow(false);
    }

    private void OnChoose0(bool bValue)
    {
        if (bValue)
        {
            GameUIIntensify.Instance.SetShow(false);
            GameUIDecompose.Instance.SetShow(false);
            GameUIStrengthen.Instance.SetShow(true);
        }
    }

    private void OnChoose1(bool bValue)
    {
        if (bValue)
        {
            GameUIIntensify.Instance.SetShow(true);
            GameUIDecompose.Instance.SetShow(false);
            GameUIStrengthen.Instance.SetShow(false);
        }
    }

    private void OnChoose2(bool bValue)
    {
        if (bValue)
        {
            GameUIIntensify.Instance.SetShow(false);
            GameUIDecompose.Instance.SetShow(true);
            GameUIStrengthen.Instance.SetShow(false);
        }
    }

    private void PlayerLevelChange_Event(Message msg)
    {
        if (Instance == null)
        {
            return;
        }
        if (!GetShow())
        {
            return;
        }

        RefreshChoose();
    }
}
