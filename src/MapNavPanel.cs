/*
 * Shows and hides the map navigation view, forwarding button clicks and per-frame updates to the
 * shared MapNavMgr. The panel registers itself as the static instance on Awake and hides itself on
 * Start. On its first show it hands mWordMapGameObj, mAreaMapGameObj and the Mask_Sprite sprite to
 * MapNavMgr.Init, then shows the player's current scene.
 */
using UnityEngine;

public class MapNavPanel : MonoBehaviour {

    public ImageButton mChangeBtn;
    public ImageButton mPanelCloseBtn;
    public GameObject mWordMapGameObj;
    public GameObject mAreaMapGameObj;
    public ImageButton mNavBtn;
    static MapNavPanel mInstance;
    /// <summary>
    /// Stays true until the first SetShow(true), so MapNavMgr.Init runs only once.
    /// </summary>
    bool m_bInit = true;

    public static MapNavPanel Instance {
        get {
            return mInstance;
        }
    }

    void Awake() {
        mInstance = this;
    }

    void Start() {
        this.gameObject.SetActive(false);
    }
	
	void Update () {
        // Unity skips Update on an inactive GameObject, so the manager is driven each frame only
        // while the panel is shown.
        MapNavMgr.mMapNavMgr.Update();
	}

    public void SetShow(bool bValue) {
        if (bValue) {
            if (m_bInit)
            {
                m_bInit = false;
                MapNavMgr.mMapNavMgr.Init(mWordMapGameObj, mAreaMapGameObj, transform.FindChild("Mask_Sprite").GetComponent<UISprite>());
            }
            MapNavMgr.mMapNavMgr.ShowMapNav(NetData.player.sceneID);
        }
        else {
            MapNavMgr.mMapNavMgr.HideMapNav();
        }
        this.gameObject.SetActive(bValue);
    }

    public bool GetShow() {
        return this.gameObject.activeSelf;
    }

    void OnClickChangeMap(GameObject obj) {
        MapNavMgr.mMapNavMgr.ChangeMapChoseState();
    }

    void OnClickCloseMapNavPanel(GameObject obj) {
        SetShow(false);
    }

    void OnClickCloseAreaMap(GameObject obj) {
        MapNavMgr.mMapNavMgr.HideAreaMap();
    }

    void OnClickNavBtn(GameObject obj) {
        MapNavMgr.mMapNavMgr.SearchWay(MapNavMgr.mMapNavMgr.mObjAreaMap);
    }
}
