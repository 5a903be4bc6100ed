/*
 * Plays a pet unlock animation: the suo sprite shakes through a chain of short position tweens and
 * then fades out, while the four lian sprites slide from their start to their end positions after
 * a short delay. Init sets the locked state and resets the shake countdown, and Play starts the
 * first suo tween and all four lian tweens together. Each finished suo tween calls
 * positionSuoFinish, which starts the next shake step until the countdown reaches zero. The lian
 * tweens call positionFinish, which hides suoRoot, restores the muBu colours and notifies target.
 */
using UnityEngine;

public class DH_PetUnLock : MonoBehaviour
{

    /// <summary>
    /// Per-index start and end local positions for the lian sprites. Index i of each array belongs
    /// to lian[i], so lian must hold at least four entries.
    /// </summary>
    private float[] lianStartX = new float[] { -45.5f, -48.1f, 45.8f, 47.6f };
    private float[] lianStartY = new float[] { 0.0f, -65.8f, 0.0f, -65.8f };

    private float[] lianEndX = new float[] { -159.0f, -160.0f, 156.0f, 158.0f };
    private float[] lianEndY = new float[] { 68.0f, -104.0f, 67.0f, -110.0f };

    /// <summary>
    /// suo rests at the suoStart position, and each shake step moves it off units above or below
    /// that position.
    /// </summary>
    private float suoStartX = 0.0f;
    private float suoStartY = -35.6f;

    private float suoEndX = 0.0f;
    private float suoEndY = -183.0f;

    public UISprite[] lian;
    public UISprite suo;

    public UISprite[] muBu;

    public GameObject suoRoot;

    /// <summary>
    /// Countdown of the remaining suo tween steps. Init sets it to 5, and positionSuoFinish
    /// decrements it once per finished step.
    /// </summary>
    private int num = 0;

    public GameObject target;
    public string callFunction;

    private bool isLock = true;

    /// <summary>
    /// Shake amplitude in local units. With suoStartY at -35.6, suo moves between -25.6 and -45.6.
    /// </summary>
    private int off = 10;

    /// <summary>
    /// Only Init sets num back to 5, so call it before each Play to get the full shake sequence.
    /// muBu needs at least two entries; they are greyed while locked and use the normal colour
    /// otherwise.
    /// </summary>
    public void Init(bool isLock)
    {
        num = 5;
        this.isLock = isLock;

        suoRoot.SetActive(isLock);

        if (isLock)
        {
            muBu[0].color = ImageButton.disabledColor;
            muBu[1].color = ImageButton.disabledColor;
        }
        else
        {
            muBu[0].color = ImageButton.normalColor;
            muBu[1].color = ImageButton.normalColor;
        }
    }

    public void Play()
    {
        // An unlocked instance plays nothing, so no callback reaches target.
        if (!isLock)
        {
            return;
        }

        muBu[0].color = ImageButton.disabledColor;
        muBu[1].color = ImageButton.disabledColor;

        suo.alpha = 1.0f;

        // Old tweens on suo are destroyed so the fresh TweenPosition is the only one with these
        // values. A TweenAlpha left from an earlier fade is also removed, because alpha is reset
        // to 1 here.
        TweenAlpha ta = suo.gameObject.GetComponent<TweenAlpha>();
        if(ta != null)
        {
            Destroy(ta);
        }

        TweenPosition tps = suo.gameObject.GetComponent<TweenPosition>();
        if(tps != null)
        {
            Destroy(tps);
        }

        // First shake step: a 0.05 s move up by off, finishing into positionSuoFinish.
        tps = suo.gameObject.AddComponent<TweenPosition>();
        tps.from = new Vector3(suoStartX, suoStartY, 0.0f);
        tps.to = new Vector3(suoStartX, suoStartY + off, 0.0f);
        tps.eventReceiver = gameObject;
        tps.callWhenFinished = "positionSuoFinish";
        tps.duration = 0.05f;
        tps.enabled = true;

        for(int i = 0; i < 4; i++)
        {
            // Each lian is snapped back to its start before tweening, so a repeated Play begins
            // from the same layout.
            lian[i].transform.localPosition = new Vector3(lianStartX[i], lianStartY[i], 0.0f);

            TweenPosition tp = lian[i].gameObject.GetComponent<TweenPosition>();
            if (tp != null)
            {
                Destroy(tp);
            }

            tp = lian[i].gameObject.AddComponent<TweenPosition>();
            tp.from = new Vector3(lianStartX[i], lianStartY[i], 0.0f);
            tp.to = new Vector3(lianEndX[i], lianEndY[i], 0.0f);
            // The 0.4 s delay lets the suo shake run first. The 0.2 s move then carries each lian
            // to its end position.
            tp.delay = 0.4f;
            tp.duration = 0.2f;
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "positionFinish";
            tp.enabled = true;
        }

        suoRoot.SetActive(true);
    }

    /// <summary>
    /// After the first step, num goes 4, 3, 2, 1, 0. That gives moves to start-off, start+off,
    /// start-off and back to start, then a 0.2 s fade to alpha 0. Each step starts from the
    /// tweener's current local position, which is suo's own position because the tweener sits on
    /// suo.
    /// </summary>
    void positionSuoFinish(UITweener tweener)
    {
        num--;

        if(num == 0)
        {
            TweenAlpha ta = suo.gameObject.GetComponent<TweenAlpha>();
            if (ta != null)
            {
                Destroy(ta);
            }
            ta = suo.gameObject.AddComponent<TweenAlpha>();

            ta.from = 1.0f;
            ta.to = 0.0f;
            ta.duration = 0.2f;
            ta.enabled = true;
        }
        else
        {
            // The finished TweenPosition is replaced by a new one rather than reused.
            TweenPosition tp = suo.gameObject.GetComponent<TweenPosition>();
            if (tp != null)
            {
                Destroy(tp);
            }

            tp = suo.gameObject.AddComponent<TweenPosition>();

            if (num == 1)
            {
                tp.from = tweener.transform.localPosition;
                tp.to = new Vector3(suoStartX, suoStartY, 0.0f);
            }
            else
            {
                if (num % 2 == 0)
                {
                    tp.from = tweener.transform.localPosition;
                    tp.to = new Vector3(suoStartX, suoStartY - off, 0.0f);
                }
                else
                {
                    tp.from = tweener.transform.localPosition;
                    tp.to = new Vector3(suoStartX, suoStartY + off, 0.0f);
                }
            }
            
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "positionSuoFinish";
            tp.duration = 0.05f;
            tp.enabled = true;
        }
    }

    /// <summary>
    /// Registered as the finish callback on each of the four lian tweens. SendMessage without
    /// options expects target to have a method named callFunction.
    /// </summary>
    void positionFinish(UITweener tweener)
    {
        suoRoot.SetActive(false);

        muBu[0].color = ImageButton.normalColor;
        muBu[1].color = ImageButton.normalColor;

        if (target != null && callFunction != null)
        {
            target.SendMessage(callFunction);
        }
    }
}
