/*
 * Keeps a singleton reference set in Awake and lets other panels show or hide this object through
 * SetShow, with GetShow reporting its own active flag.
 */
using UnityEngine;

public class GameUIDecompose_Info : MonoBehaviour
{
    static private GameUIDecompose_Info mInstance;

    static public GameUIDecompose_Info Instance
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
