/*
 * Keeps a singleton reference set in Awake and lets other panels show or hide this object through
 * SetShow, with GetShow reporting its own active flag.
 */
using UnityEngine;

public class GameUIIntensify_Info : MonoBehaviour
{
    static private GameUIIntensify_Info mInstance;

    static public GameUIIntensify_Info Instance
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
}
