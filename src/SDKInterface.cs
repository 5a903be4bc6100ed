/*
 * Connects the game to the Android activity. On start it asks the activity for the channel id.
 * Strings of the form key:value passed to MessageFromSDK then send HTTP requests through
 * NetWorkManager and update GameData and PlayerPrefs. PlayerPrefs holds a pipe-separated list of
 * accounts seen on this device and a one-time activation flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SDK凉桥脚本
/// </summary>
public class SDKInterface : MonoBehaviour
{
    private void Start()
    {
        // The argument array is passed along with the command, and off Android the call returns at
        // once.
        CallJavaCommand("Get_Channelid", new string[] { "A" });
    }

    /// <summary>
    /// 从SDK传送过来的信息
    /// </summary>
    /// <param name="arg">信息</param>
    private void MessageFromSDK(string arg)
    {
        // The key ends up in param[0] and the first value segment in param[1], so "channelid:42"
        // gives ["channelid", "42"].
        string[] param = arg.Split(':');
        if (param[0] == "accountId")
        {
            string id = PlayerPrefs.GetString("accountId");
            List<string> lid = new List<string>();

            // An empty stored string means no account is saved yet, so the list starts empty
            // instead of holding one blank entry.
            if (id != string.Empty)
            {
                string[] d2 = id.Split('|');
                for (int i = 0; i < d2.Length; i++)
                {
                    lid.Add(d2[i]);
                }
            }

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("cmd", "6");
            dic.Add("accountId", param[1]);
            // The login request goes out for every accountId message, whether or not the account
            // is new to this device.
            NetWorkManager.Instance.Connect_Http(dic);

            //从未登入过游戏
            if (!lid.Contains(param[1]))
            {
                lid.Add(param[1]);
                string d = string.Empty;

                for (int i = 0; i < lid.Count; i++)
                {
                    d += lid[i] + "|";
                }

                // Drops the trailing '|' left by the loop; lid always holds at least the id just
                // added, so d is never empty here.
                d = d.Substring(0, d.Length - 1);
                PlayerPrefs.SetString("accountId", d);
            }
        }
        //获取设备类型信息
        else if (param[0] == "sdkData")
        {
            // Keeps the text from one character past "data" up to the first '&', so
            // "sdkData:data=abc&x=1" yields "abc".
            string d = arg.Substring(arg.IndexOf("data") + 5);
            GameData.DeviceInfo = d.Split('&')[0];
        }
        else if (param[0] == "channelid")
        {
            GameData.ChannelID = param[1];
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("cmd", "7");
            dic.Add("channelid", GameData.ChannelID);
            NetWorkManager.Instance.RequestNotice(dic);

            // The Active key stays empty until the first channelid reply, so activation with the
            // device id is sent once per install; later replies only request the notice.
            if (PlayerPrefs.GetString("Active") == string.Empty)
            {
                dic = new Dictionary<string, string>();
                dic.Add("cmd", "5");
                dic.Add("mChannelId", param[1]);
                dic.Add("version", "1.00.0000");
                dic.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
                NetWorkManager.Instance.Connect_Active(dic);
                PlayerPrefs.SetString("Active", "OK");
            }
        }
    }

    /// <summary>
    /// 调用Java代码
    /// </summary>
    /// <param name="command">调用的命令名称</param>
    /// <param name="objs">调用命令附带的参数</param>
    public static void CallJavaCommand(string command, params string[] objs)
    {
        // Off Android the method does nothing, so callers need no platform check of their own.
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            if (jc != null)
            {
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                // Calls the activity's DoCommand with the command name and the string array; any
                // exception is caught and only logged.
                jo.Call("DoCommand", command, objs);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
