/*
 * Runs a short hand-off scene. Start shows the UI camera and the simple main panel, enables the
 * controller and player, hides the other characters, re-shows the objects saved in
 * Story_1.SaveHide and reports loading finished. Step1 waits for the static Continue flag, hides
 * the player, and one second later Close hides the scene, activates Next and requests a transfer.
 */
using UnityEngine;
using System.Collections;

public class Story4 : MonoBehaviour
{
    #region 变量
    static public Transform S4;
    static public bool Continue = false;
    public GameObject GameController, Player, ZS, FS, QS, PlayerP, SR;
    public GameObject Next;
    #endregion
    #region 脚本
    void Start()
    {
        UIManager.UIMainCamera.parent.gameObject.SetActive(true);
        MainPanel.Instance.ShowSimple(false);
        GameController.SetActive(true);
        Player.SetActive(true);
        PlayerP.SetActive(false);
        ZS.SetActive(false);
        FS.SetActive(false);
        QS.SetActive(false);
        SR.SetActive(false);
        Show();
        S4 = transform;
        NetWorkManager.Load_Finish();
        StartCoroutine(Step1());
        // The level guide message is posted only for a level 1 player.
        if (NetData.player.level == 1)
            UIManager.AddMessage(UIManager.UIEvent.Guide_Judge, 1, 0, GuidePanel.guideTriggle.Level);
        StartCoroutine(TexturePanel.Instance.WaitPic());
    }
    IEnumerator Step1()
    {
        while (!Continue)
            yield return null;
        Continue = false;
        Player.SetActive(false);
        yield return new WaitForSeconds(1f);
        Close();
    }
    void Close()
    {
        S4 = null;
        Hide();
        Next.SetActive(true);
        gameObject.SetActive(false);
        Player.SetActive(false);
        GameController.SetActive(false);
        UIManager.UIMainCamera.parent.gameObject.SetActive(false);
        NetWorkManager.Transfer_NpcOrGate(0, 4, 6);
    }
    void Show()
    {
        if (Story_1.SaveHide != null)
        {
            foreach (Transform t in Story_1.SaveHide)
            {
                if (t != null)
                    t.gameObject.SetActive(true);
            }
        }
    }
    void Hide()
    {
        // Hides every direct child of GameData.Normal except the one named LBTerrain.
        foreach (Transform t in GameData.Normal.transform)
        {
            if (t.name != "LBTerrain")
                t.gameObject.SetActive(false);
        }
    }
    #endregion
}
