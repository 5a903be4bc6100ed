/*
 * Drives the login screen. On wake it stores itself in Instance, refills the account and password
 * inputs from the PlayerPrefs keys "UN" and "PS", queues several SpecialAffects bundles for
 * download and hides Back. Each frame, a hint object is shown only while its input is empty.
 * Enabling the panel resets SendPackaging.AccountID to zero. Disabling it closes any open wait
 * box. Login sends a "Login" command through SDKInterface.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 登录面板.
/// </summary>
public class LoginPanel : MonoBehaviour
{

    /// <summary>
    /// Returns the saved "LoginHost" preference, or the built-in default when no value has been
    /// saved.
    /// </summary>
    public static string loginHost { get { return PlayerPrefs.GetString("LoginHost", "http://203.0.113.10:8080/loginServer/l.d"); } }

    public const int port = 8888;

    /// <summary>
    /// 账号输入框
    /// </summary>
    public UIInput UN;
    /// <summary>
    /// 账号提示信息
    /// </summary>
    public GameObject Tip1;

    /// <summary>
    /// 密码输入框
    /// </summary>
    public UIInput PS;
    /// <summary>
    /// 密码提示信息
    /// </summary>
    public GameObject Tip2;

    /// <summary>
    /// 账号
    /// </summary>
    public static string username;

    /// <summary>
    /// 密码
    /// </summary>
    public static string password;

    public static LoginPanel Instance;

    public GameObject Back;

    private GameUIWaitBox gb;

    void OnEnable()
    {
        // This runs every time the panel is enabled, not only on the first load.
        SendPackaging.AccountID = 0;
    }

    public void SetShow(bool bValue)
    {
        this.gameObject.SetActive(bValue);
    }

    // Use this for initialization
    void Awake()
    {
        Instance = this;
        // GetString returns an empty string for a missing key, so on a first run both fields start
        // empty and both hints show.
        UN.text = PlayerPrefs.GetString("UN");
        PS.text = PlayerPrefs.GetString("PS");
        DownloadManager.AddDown("efC1_012_01", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        DownloadManager.AddDown("efC1_012", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        DownloadManager.AddDown("efC1_007_01", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        DownloadManager.AddDown("efC1_007", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        DownloadManager.AddDown("efD1_017", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        DownloadManager.AddDown("efC1_018", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        DownloadManager.AddDown("efC1_019", StateData.gameType.SpecialAffects, StateData.instanceState.NORMAL);
        Back.SetActive(false);
    }

    void Start()
    {
        AudioManager.AddSound("Login", StateData.instanceState.NORMAL);
    }

    void Update()
    {
        if (UN.text != string.Empty)
        {
            Tip1.SetActive(false);
        }
        else
        {
            Tip1.SetActive(true);
        }

        if (PS.text != string.Empty)
        {
            Tip2.SetActive(false);
        }
        else
        {
            Tip2.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (gb != null)
        {
            // The wait box is closed and its reference cleared, so a later disable does not close
            // it a second time.
            gb.ButtonExit();
            gb = null;
        }
    }

    public void Login()
    {
        // The single argument "A" is passed as it stands; the typed username and password are not
        // sent here.
        SDKInterface.CallJavaCommand("Login", new string[] { "A" });
    }

}
