/*
 * Shows the base-info sub-panel for the pet chosen in GameUIPetPanel and handles releasing that
 * pet. Init creates a BaseInline child from a Resources prefab on first use and passes it
 * GameUIPetPanel.Instance.targetData. ChoosePet must therefore have run first for the data to be
 * current.
 */
using UnityEngine;


public class GameUIPet_Base : MonoBehaviour
{
    private static GameUIPet_Base mInstance;

    public static GameUIPet_Base Instance
    {
        get { return mInstance; }
    }

    void Awake()
    {
        mInstance = this;
    }

    void Start ()
    {
    }
	
    /// <summary>
    /// Init runs before activation, so the content is already filled when the panel appears.
    /// </summary>
    public void SetShow(bool bValue)
    {
        if (bValue)
        {
            Init();
        }

        gameObject.SetActive(bValue);
    }
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        // The child is found by name, so the instance renamed to BaseInline below is reused on
        // later calls instead of loading the prefab again.
        Transform baseInline = transform.FindChild("BaseInline");

        if (baseInline == null)
        {
            GameObject pre = Resources.Load("Panel/BaseInline") as GameObject;
            GameObject overInline = Instantiate(pre) as GameObject;
            overInline.name = "BaseInline";
            overInline.transform.parent = transform;
            overInline.transform.localScale = Vector3.one;
            // Placed at z -10 relative to this panel.
            overInline.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
            overInline.transform.localEulerAngles = Vector3.zero;

            baseInline = overInline.transform;
        }
        baseInline.GetComponent<GameUIBaseInline>().Init(GameUIPetPanel.Instance.targetData);
    }

    /// <summary>
    /// Release is offered only for pets in the SLEEP state. Any other state shows a head message
    /// and stops, and nothing happens when no pet data is held.
    /// </summary>
    public void ButtonDrop()
    {
        int id = GameUIPetPanel.Instance.petID;
        MonsterData md = GameUIPetPanel.Instance.targetData;

        if(md!=null)
        {
            if(md.state != StateData.petState.SLEEP)
            {
                LBTool.ShowHeadInfo(LBTool.GetLanguage(-136045), false);
                return;
            }
            // Asks before the release; FreePetHandle sends it with the pet id kept in the box.
            GameUIYesNoBox box = GameUIMessageBox.Instance.ShowYesNoBox("是否放生" + md.name + "？", FreePetHandle);
            box.data = id;
        }
    }

    /// <summary>
    /// Called by the yes/no box. Only a yes sends the delete request, using the id stored in
    /// box.data.
    /// </summary>
    void FreePetHandle(GameUIYesNoBox box, bool value)
    {
        if (value)
        {
            NetWorkManager.Sever_Delete(StateData.fighterType.PET, (int)box.data);
        }
    }
}
