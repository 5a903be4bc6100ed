/*
 * Builds the world map view as a BaseMap: one clickable marker per scene id from MapNavDataMgr,
 * each cloned from a template child and placed over the world map texture. InitData must run
 * before Show, since it finds the template and the texture and fills the scene id list that
 * CloneModel walks. Show clones the markers and hides the mask sprite, Hide shows the mask again,
 * and ResetData destroys the clones kept in m_listWorldInfo.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldMap : BaseMap {
  private GameObject m_ObjModel;
  private UITexture m_TexWorldMap;
  private List<GameObject> m_listWorldInfo;

  public WorldMap(GameObject obj, UISprite maskTex)
    : base(obj, maskTex) {
  }

  public override void RegisterEvent() {
  }

  public override void Update() {

  }

  public override void Show(int iAreaID) {
    base.Show(iAreaID);
    CloneModel();
    mMaskTex.gameObject.SetActive(false);
  }

  public override void Hide() {
    base.Hide();

    mMaskTex.gameObject.SetActive(true);
  }

  public override void InitData() {
    m_listWorldInfo = new List<GameObject>();
    MapNavDataMgr.mMapNavDataMgr.InitListSceneID();

    if (null != mObj) {
      m_ObjModel = mObj.transform.FindChild("Model_GameObject").gameObject;
      m_TexWorldMap = mObj.transform.FindChild("BG_Panel").FindChild("BGItems_GameObject").FindChild("WordMap_Texture").GetComponent<UITexture>();
    }
  }

  public override void ResetData() {
    foreach (GameObject go in m_listWorldInfo) {
      Object.Destroy(go);
    }
    m_listWorldInfo.Clear();
  }

  protected override void CloneModel() {
    XmlData.s_mapTemplate mapTemp;
    for (int i = 0; i < MapNavDataMgr.mMapNavDataMgr.mListSceneID.Count; i++) {
      mapTemp = XmlData.mapTemplate[MapNavDataMgr.mMapNavDataMgr.mListSceneID[i]];
      GameObject go = Object.Instantiate(m_ObjModel) as GameObject;
      go.name = MapNavDataMgr.mMapNavDataMgr.mListSceneID[i].ToString();
      go.transform.FindChild("BuildingIcon_Sprite").GetComponent<UISprite>().spriteName = mapTemp.sWorldAreaIcon;
      go.transform.FindChild("BuildingName_Label").GetComponent<UILabel>().text = XmlData.language[mapTemp.name];
      // Shows a range such as "(Lv5~Lv10)", or a single "(Lv5)" when both bounds match.
      if (mapTemp.minLevel != mapTemp.maxLevel) {
        go.transform.FindChild("BuildingLevel_Label").GetComponent<UILabel>().text = "(Lv" + mapTemp.minLevel + "~Lv" + mapTemp.maxLevel + ")";
      } else {
        go.transform.FindChild("BuildingLevel_Label").GetComponent<UILabel>().text = "(Lv" + mapTemp.minLevel + ")";
      }
      go.transform.parent = mObj.transform.FindChild("BG_Panel").gameObject.transform;
      go.transform.localScale = Vector3.one;
      //设置位置
      Transform trans = m_TexWorldMap.gameObject.transform;
      // Config positions are measured from the texture's top-left with y growing downward;
      // subtracting half the texture's scale centers them and negating y flips them. A 1024 by 512
      // texture puts (200, 100) at (-312, 156), with z set to -1.
      go.transform.localPosition = new Vector3(mapTemp.worldPosition.x - trans.localScale.x / 2, -(mapTemp.worldPosition.y - trans.localScale.y / 2), -1);
      go.SetActive(true);

      UIEventListener.Get(go).onClick += OnClickBuildObjEvent;
      m_listWorldInfo.Add(go);
    }
  }

  private void OnClickBuildObjEvent(GameObject go) {
    // The marker's name holds its scene id, set when it was cloned.
    MapNavMgr.mMapNavMgr.ShowAreaMap(int.Parse(go.name));
  }

  public override void SearchWay() {
   
  }

  void GoToDest(int ID) {
    
  }
}
