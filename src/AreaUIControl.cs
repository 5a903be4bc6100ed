using System.Xml.XPath;
using System.Security.Cryptography;


using UnityEngine;

/// <summary>
/// Holds the area-map focus (type, ID, scene) that the find-way button and a repeated icon
/// selection use to start automatic walking.
/// </summary>
public class AreaUIControl : MonoBehaviour {
	public static AreaUIControl Instance;
	
	public UILabel FindWay;
	public UILabel Title;
	public UILabel LeftBarTitle2;
	public UITexture MiniMap;
	public StateData.gameType FocusType;
	public int FocusID;
	public int FocusSceneID;

	public UILabel AutowalkText;
	public GameObject NpcNameListGroup;

	public GameObject SetButtonGroup;
	public UISprite SetButtonIcon;

	// Use this for initialization
	void Start () {
		Instance = this;
		FindWay.SetText( -91603 );
		LeftBarTitle2.SetText( -91604 );
		AutowalkText.SetText( -91146 );
	}
	void Awake() {
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetNpcNameListGroupHide(){
		bool bHide;

		// The list counts as shown whenever its x is at or above -1000, so this call toggles it:
		// shown lists are pushed off to -5000 and hidden ones are brought back.
		bHide = NpcNameListGroup.transform.localPosition.x < -1000 ? false : true;

		if( bHide ) {
			NpcNameListGroup.transform.localPosition = new Vector3(-5000f, 0f, 0f);
			// The negative x scale mirrors the toggle icon so it points the other way while the
			// list is hidden; y and z keep their current localScale values.
			SetButtonIcon.transform.localScale = new Vector3(-Mathf.Abs(SetButtonIcon.transform.localScale.x), SetButtonIcon.transform.localScale.y, SetButtonIcon.transform.localScale.z);
			SetButtonGroup.transform.localPosition = new Vector3(-220f, 0f, 0f);
		} else {
			NpcNameListGroup.transform.localPosition = new Vector3(0f, 0f, -10f);
			SetButtonIcon.transform.localScale = new Vector3(Mathf.Abs(SetButtonIcon.transform.localScale.x), SetButtonIcon.transform.localScale.y, SetButtonIcon.transform.localScale.z);
			SetButtonGroup.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}

}
