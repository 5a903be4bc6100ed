/*
 * Shows the target hint for a pending battle action: for Atk or Catch it hides both detail groups,
 * for Skill it shows the skill group with the skill's localized name, and for Item it shows the
 * item group with the localized name and icon of the item in the player's bag. Callers set
 * TargetType and id before showing, because Init reads them when the panel is activated.
 */
using UnityEngine;

public class NewBattlePanel_RoleTargetGroup : MonoBehaviour {


	public static NewBattlePanel_RoleTargetGroup Instance;

	
	public static BattleData battleData;

	public float CloseTime;

	public eTargetType TargetType;
	public int id;
	

	public GameObject SkillGroup;

	public GameObject ItemGroup;


	public UILabel SkillName;


	public UILabel ItemName;
	public UISprite ItemIcon;
	
	public enum eTargetType {
		Atk,
		Catch,
		Skill,
		Item,
	}


	/// <summary>
	/// Acts only on a real change of state: Init runs after activation and Clear runs before
	/// deactivation, so repeated calls with the same value do nothing.
	/// </summary>
	public void SetShow (bool bValue) {
		if (bValue && !GetShow ()) {
			gameObject.SetActive (bValue);
			Init();
		} else if (!bValue && GetShow ()) {
			Clear();
			gameObject.SetActive (bValue);
		}
	}
	
	public bool GetShow () {
		return gameObject.activeSelf;
	}

	public void Open(float OpenTime=0){
		new WaitForSeconds(OpenTime);
		SetShow (true);
	}

	/// <summary>
	/// Returns CloseTime so the caller can wait that long after hiding.
	/// </summary>
	public float Close() {

		SetShow (false);

		return CloseTime;
	}

	void Awake() {
		Instance = this;
	}


	void Start() {

		battleData = Battle.battleData;
	}

	void Update() {
		


	}

	void LateUpdate() {
		
	}

	public void Init() {

		battleData = Battle.battleData;

		if (TargetType == eTargetType.Atk || TargetType == eTargetType.Catch) {
			SkillGroup.SetActive(false);
			ItemGroup.SetActive(false);
		
		} else if (TargetType == eTargetType.Skill) {
			SkillGroup.SetActive(true);
			ItemGroup.SetActive(false);
			
			// If id has no skill template, SkillName keeps whatever text it had before.
			if (XmlData.skillTemplate.ContainsKey(id)){
				SkillName.text = LBTool.GetLanguage(XmlData.skillTemplate[id].name[0]);
			}
			
			
		} else if (TargetType == eTargetType.Item) {
			SkillGroup.SetActive(false);
			ItemGroup.SetActive(true);
			
			
			// Here id is used as a bag slot key, cast to short; the slot gives the itemid that is
			// then looked up in the item templates.
			if (NetData.player.bag.ContainsKey((short)id)) {
				int itemid = NetData.player.bag[(short)id].itemid;
				if (XmlData.itemTemplate.ContainsKey(itemid)){
					ItemName.text = LBTool.GetLanguage(XmlData.itemTemplate[itemid].name);
					LBTool.SetIcon(ItemIcon, XmlData.itemTemplate[itemid].icon);
				}
				
			}
			
			
		}
		
	}

	public void Clear() {
	}

}
