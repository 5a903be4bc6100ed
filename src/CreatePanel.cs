/*
 * Runs the character creation screen. On first show it queues the creation scene, and each show
 * previews a warrior model on Site. Class buttons swap the preview through InstanceRole and update
 * tempOC, which also picks the sex for random names. Create validates the typed name and sends
 * tempOC to the server. The role-list reply reaches EnterGame, which either keeps the screen for
 * creation or saves the server choice and enters the game.
 */
using UnityEngine;
using System.Collections.Generic;
public class CreatePanel : MonoBehaviour {

    public const string FS_SHOW1 = "efC1_007_01";
    public const string FS_SHOW2 = "efC1_007";
    public const string ZS_SHOW1 = "efC1_012_01";
    public const string ZS_SHOW2 = "efC1_012";
    public const string GS_SHOW1 = "efD1_017";
    public const string GS_SHOW2 = "efC1_018";
    public const string MS_SHOW2 = "efC1_019";
    const string CreateMap = "Map_Create2";

    public static CreatePanel Instance;
    public UILabel Name;
    public UILabel About;
    public StateData.ocType tempOC;
    public GameObject Tip;
    public Transform Site;
    public UICheckbox ZS;
    public bool IsLoad = false;
    private bool isRotate;
    /// <summary>
    /// Name of the pressed rotate button; "RotateR" turns the model one way and any other name
    /// turns it the other way.
    /// </summary>
    private string rotateName;
    void Awake()
    {
        IsLoad = false;
        Instance = this;
        Site = GameObject.Find("Site").transform;
        UIManager.AddEvent(UIManager.UIEvent.Create_RoleList, EnterGame);
        SetShow(false);
    }

    //获取界面存在状态
    public bool GetShow()
    {
        return gameObject.activeSelf;
    }

    //该方法也用于获取玩家数量响应时
    void EnterGame(Message m)
    {
        if (GetShow())
        {
            Dictionary<int, PlayerSData> i =  (Dictionary<int, PlayerSData>)m.obj;
            if (i.Count == 0)
            {
                // Instance is this object, so the panel stays shown for role creation.
                Instance.SetShow(true);
            }
            else
            {
                ServerPanel.Instance.SaveLast();
                NetWorkManager.Sever_Play(NetData.player.roleID);
            }
        }
    }
    //预载关闭角色下载人物
    void OnEnable()
    {
        //创建角色用场景
        if (!IsLoad)
        {
            DownloadManager.AddDown(CreateMap, StateData.gameType.MAP, StateData.instanceState.FINISH, null);
        }
        Name.text = string.Empty;
        ZS.isChecked = true;
        InstanceRole("ZS");

    }

    public void SetShow(bool bValue)
    {
        gameObject.SetActive(bValue);
    }

    #region 界面更新更新
    void LateUpdate()
    {
        // The hint stays visible while the name field is empty.
        if (Name.text == string.Empty)
        {
            Tip.SetActive(true);
        }
        else
        {
            Tip.SetActive(false);
        }

        if (isRotate)
        {
            // Turns Site at 100 degrees per second, scaled by frame time, while rotation is on.
            if (rotateName == "RotateR")
            {
                Site.Rotate(Time.deltaTime * -100 * Vector3.up);
            }
            else
            {
                Site.Rotate(Time.deltaTime * 100 * Vector3.up);
            }
        }
    }
    #endregion

    #region 按钮事件

    //返回
    void Back()
    {
        NetWorkManager.Instance.DisConnect();
        TexturePanel.Instance.SetActive(true);
        LoginPanel.Instance.SetShow(true);
        SetShow(false);
    }


    void Rotate()
    {
        // Each call toggles rotation if something was hit and stores that object's name as the
        // direction. If nothing was hit, rotation stops.
        if (UICamera.lastHit.transform != null)
        {
            isRotate = !isRotate;
            rotateName = UICamera.lastHit.transform.name;
        }
        else
        {
            isRotate = false;
        }
    }

    //随机姓名
    void RandomName()
    {
        // Uses female names for every class between GUNNER and SUPERBREAKER in the enum's order,
        // and male names for all others.
        if (tempOC >= StateData.ocType.GUNNER && tempOC <= StateData.ocType.SUPERBREAKER)
        {
            Name.text = LBTool.GetRandomName(StateData.Sex.Woman);
        }
        else
        {
            Name.text = LBTool.GetRandomName(StateData.Sex.Man);
        }
        
    }

    //选择职业
    void SelectOC(bool b)
    {
        // Acts only when a checkbox turns on, and only for the four class buttons it knows.
        if (b)
        {
            string m = UICamera.lastHit.transform.name;
            if (m=="ZS"|| m=="QS"||m=="FS"||m=="MS")
            {
                InstanceRole(m);
            }
            
        }
    }

    //创建角色模型
    void InstanceRole(string n)
    {
        // Turns the preview back to face the camera and removes the old model before the new one
        // is queued.
        Site.localEulerAngles = new Vector3(0, 180, 0);
        foreach (Transform t in Site.transform )
        {
            Destroy(t.gameObject);
        }
        // Any other name leaves tempOC unchanged, but the description and model are still reloaded
        // for it.
        if (n == "ZS")
        {
            tempOC = StateData.ocType.PRIMARYWARRIOR;
        }
        else if (n == "QS")
        {
            tempOC = StateData.ocType.PRIMARY;
        }
        else if (n == "FS")
        {
            tempOC = StateData.ocType.ENCHANTER;
        }
        else if (n == "MS")
        {
            tempOC = StateData.ocType.JUNIORMINISTER;
        }
        About.text = LBTool.GetLanguage(XmlData.roleTemplate[tempOC].about);
        //玩家模型

        DownloadManager.AddDown((int)tempOC, StateData.gameType.ROLE, StateData.instanceState.FINISH);
        
    }
    //确定
    void Create()
    {

        //字符过滤系统 
        string str = LBTool.CheckSensitiveWords(Name.text);
        //过滤字符，并检测不能为数字
        if (!Name.text.Equals(string.Empty) && Name.text.Length>=2 && Name.text.Length<=7 && str.Equals(Name.text) && LBTool.CheckPointWords(str))
        {
            NetWorkManager.Sever_Create(Name.text, tempOC);
        }
        else
        {
            LBTool.ShowHeadInfo("请输入2-7个字符，不能含有非法字符。",false);
        }
    }

    #endregion

}
