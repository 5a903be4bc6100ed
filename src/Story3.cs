/*
 * Plays a cutscene as a chain of coroutines. Start places the cast with DoActive, sets animator
 * flags, parks the camera and starts Step1. Step1 fades in, turns the Boss half a turn, walks it
 * off and hides it. Step2 shows one line from X, who then walks off and is hidden. Step3 fades
 * out, moves camera and cast, fades in, runs eight click-to-advance lines, fades out again and
 * lets Close activate Next.
 */
using UnityEngine;
using System.Collections;

public class Story3 : MonoBehaviour
{
    #region 变量
    public GameObject Boss;
    public Transform ZS;
    public Transform FS;
    public Transform QS;
    public Transform SR;
    public Transform Player;
    public Transform X;
    public GameObject Door;
    /// <summary>
    /// Set by DoTalk; Update clears it on a left click, which ends a bubble shown with ac 0.
    /// </summary>
    bool isTalk;
    public Transform TalkP;
    public UILabel TalkT;
    public GameObject RD;
    public GameObject LD;
    public GameObject RU;
    public GameObject LU;
    public GameObject Next;
    #endregion
    #region 脚本
    void Start()
    {
        DoActive(Door.transform, true, Door.transform.position, Door.transform.eulerAngles);
        DoActive(Boss.transform, true, new Vector3(27.8f, 20f, 23.5f), new Vector3(0, 270, 0));
        DoActive(FS, true, new Vector3(20.5f, 20f, 24.1f), new Vector3(0, 83.2f, 0));
        DoActive(QS, true, new Vector3(21.6f, 20f, 24.9f), new Vector3(0, 100, 0));
        DoActive(SR, true, new Vector3(19.1f, 20f, 22.8f), new Vector3(0, 83.6f, 0));
        // Started with t 0, so FallDown is set once and never cleared here.
        StartCoroutine(DoAct(SR, StateData.pAct.FallDown));
        DoAct(ZS, StateData.pAct.Idle, false);
        DoAct(FS, StateData.pAct.Idle, false);
        DoAct(Player, StateData.pAct.Idle, false);
        DoAct(QS, StateData.pAct.Idle, false);
        DoActive(X, true, new Vector3(24.5f, 20f, 23.2f), new Vector3(0, 90, 0));
        DoActive(Player, true, new Vector3(21.8f, 20f, 23.2f), new Vector3(0, 90, 0));
        DoActive(ZS, true, new Vector3(22.8f, 20f, 22.2f), new Vector3(0, 80, 0));
        Camera.main.transform.position = new Vector3(26.1f, 26.6f, 17.5f);
        StartCoroutine(Step1());
    }
    IEnumerator Step1()
    {
        yield return StartCoroutine(Fade(0.5f, false));
        // Adds 180 to the local y angle, for example 270 to 450. Lerp works per component, so the
        // turn sweeps through 360 instead of wrapping.
        yield return StartCoroutine(Rotate(Boss.transform, Boss.transform.localEulerAngles, Boss.transform.localEulerAngles + new Vector3(0, 180, 0), 1f));
        StartCoroutine(DoAct(Boss.transform, StateData.pAct.Idle, 1));
        yield return StartCoroutine(Goto(Boss.transform, Boss.transform.position, new Vector3(31.4f, 20f, 23.2f), 1));
        Boss.SetActive(false);
        StartCoroutine(Step2());
    }
    IEnumerator Step2()
    {
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120047), Color.cyan, 1, X, 3, 0, 30));
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(DoAct(X, StateData.pAct.Idle, 1));
        yield return StartCoroutine(Goto(X, X.position, new Vector3(31.4f, 20f, 23.2f), 1));
        yield return new WaitForSeconds(0.2f);
        X.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Step3());
    }
    IEnumerator Step3()
    {
        // With io true, CameraEffect.alpha reaches 1 before the camera and cast are moved, and the
        // next Fade takes it back to 0.
        yield return StartCoroutine(Fade(0.3f, true));
        yield return new WaitForSeconds(0.2f);
        Camera.main.transform.position = new Vector3(26.1f, 24.1f, 20.5f);
        DoActive(Player, true, new Vector3(27.2f, 20f, 24.4f), new Vector3(0, 261, 0));
        DoActive(QS, true, new Vector3(24.5f, 20f, 25f), new Vector3(0, 133.2f, 0));
        DoActive(SR, true, new Vector3(25.5f, 20f, 24.1f), new Vector3(0, 83.6f, 0));
        DoActive(ZS, true, new Vector3(26.7f, 20f, 23.1f), new Vector3(0, 308.3f, 0));
        DoActive(FS, true, new Vector3(26.2f, 20f, 25.4f), new Vector3(0, 210.3f, 0));
        DoActive(SR, true, new Vector3(25.5f, 20f, 24.1f), new Vector3(0, 83.6f, 0));
        yield return StartCoroutine(Fade(0.5f, false));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120048), Color.white, 1, Player, 1, 0, 30));
        // SR lines use dir 3 with height 0, so the bubble sits at SR's own projected position plus
        // the (-128, -93) offset.
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120049), Color.white, 3, SR, 0, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120050), Color.white, 1, Player, 1, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120051), Color.white, 3, SR, 0, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120052), Color.white, 1, FS, 1, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120053), Color.white, 2, QS, 1, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120054), Color.white, 3, SR, 0, 0, 30));
        yield return StartCoroutine(DoTalk(Vector3.zero, LBTool.GetLanguage(120055), Color.white, 1, Player, 1, 0, 30));
        yield return StartCoroutine(Fade(0.3f, true));
        Close();
    }
    void Close()
    {
        Next.SetActive(true);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets the animator bool named by act.ToString() on the first child's Animator. With t
    /// nonzero, it clears the bool after t seconds, but only if the coroutine is still running
    /// then.
    /// </summary>
    IEnumerator DoAct(Transform tf, StateData.pAct act, float t = 0)
    {
        tf.GetChild(0).GetComponent<Animator>().SetBool(act.ToString(), true);
        if (t != 0)
        {
            yield return new WaitForSeconds(t);
            tf.GetChild(0).GetComponent<Animator>().SetBool(act.ToString(), false);
        }
    }
    void DoAct(Transform tf, StateData.pAct act, bool b)
    {
        tf.GetChild(0).GetComponent<Animator>().SetBool(act.ToString(), b);
    }
    void DoActive(Transform tf, bool s)
    {
        if (s)
            tf.gameObject.SetActive(true);
        else
            tf.gameObject.SetActive(false);
    }
    /// <summary>
    /// Applies the active state first, then world position and Euler rotation, which are set even
    /// when s is false.
    /// </summary>
    void DoActive(Transform tf, bool s, Vector3 pos, Vector3 rot)
    {
        if (s)
            tf.gameObject.SetActive(true);
        else
            tf.gameObject.SetActive(false);
        tf.position = pos;
        tf.eulerAngles = rot;
    }
    /// <summary>
    /// Moves linearly from s to e over time seconds: t gains deltaTime / time per frame, so time 1
    /// at 60 fps takes about 60 frames. Lerp clamps t, so the last loop frame already lands on e,
    /// and a time of 0 finishes in one frame.
    /// </summary>
    IEnumerator Goto(Transform tf, Vector3 s, Vector3 e, float time)
    {
        float rate = 1.0f / time;
        float t = 0.0f;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            tf.position = Vector3.Lerp(s, e, t);
            yield return null;
        }
        tf.position = e;
    }
    /// <summary>
    /// Uses the same timing as Goto, but on local Euler angles and with no final assignment; the
    /// clamped Lerp makes the last frame reach end.
    /// </summary>
    IEnumerator Rotate(Transform a, Vector3 start, Vector3 end, float time)
    {
        float rate = 1.0f / time;
        float t = 0.0f;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            a.localEulerAngles = Vector3.Lerp(start, end, t);
            yield return null;
        }
    }
    /// <summary>
    /// Places one bubble the same way as in Story2, but shows content unchanged, so callers pass
    /// already-localized text.
    /// </summary>
    IEnumerator DoTalk(Vector3 s, string content, Color color, byte dir = 0, Transform tf = null, float height = 0, float ac = 0, int size = 30)
    {
        isTalk = true;
        Vector3 p = Vector3.zero;
        if (dir == 1)
        {
            RD.SetActive(false);
            LD.SetActive(true);
            RU.SetActive(false);
            LU.SetActive(false);
            p = new Vector3(102, 87, 0);
        }
        else if (dir == 2)
        {
            RD.SetActive(true);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(false);
            p = new Vector3(-128, 87, 0);
        }
        else if (dir == 3)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(true);
            LU.SetActive(false);
            height *= 0.5f;
            p = new Vector3(-128, -93, 0);
        }
        else if (dir == 4)
        {
            RD.SetActive(false);
            LD.SetActive(false);
            RU.SetActive(false);
            LU.SetActive(true);
            height *= 0.5f;
            p = new Vector3(102, -93, 0);
        }
        TalkP.gameObject.SetActive(true);
        if (tf != null)
        {
            s = Camera.main.WorldToScreenPoint(tf.position + Vector3.up * height);
            s = new Vector3((s.x - Screen.width / 2) / (Screen.width / 1280f), (s.y - Screen.height / 2) / (Screen.height / 720f), 0);
        }
        TalkP.localPosition = s + p;
        TalkT.text = content;
        TalkT.transform.localScale = new Vector3(size, size, 1);
        TalkT.color = color;
        if (ac == 0)
        {
            while (isTalk)
                yield return null;
        }
        else
            yield return new WaitForSeconds(2);
        TalkP.gameObject.SetActive(false);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
            isTalk = false;
    }
    /// <summary>
    /// Drives CameraEffect.alpha from 0 to 1 when io is true and from 1 to 0 otherwise. With time
    /// 0.5, t grows about 0.033 per frame at 60 fps. The last loop frame can leave alpha slightly
    /// past 1 or below 0 until the lines after the loop set the exact end value.
    /// </summary>
    IEnumerator Fade(float time, bool io)
    {
        if (io)
            CameraEffect.alpha = 0f;
        else
            CameraEffect.alpha = 1f;
        float rate = 1.0f / time;
        float t = 0.0f;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            if (io)
                CameraEffect.alpha = t;
            else
                CameraEffect.alpha = 1f - t;
            yield return null;
        }
        if (io)
            CameraEffect.alpha = 1f;
        else
            CameraEffect.alpha = 0f;
    }
    #endregion
}
