/*
 * One row of the battle pet picker. Reset fills the name and icon from the monster id held in the
 * object's name. Update bends the row along a curve and makes it the focused row while it sits in
 * a fixed band.
 */
using UnityEngine;

public class NewBattlePanel_PetListCell : MonoBehaviour 
{
	public UILabel PetName;
	public UISprite Icon;
	
	public int id;
	public static float r = 200;
	public UIPanel Panel;
	public UIGrid Grid;
	float ch;
	public UIImageButton BG;
	public UIPanel ScrollPanel;
	
	void Start()
	{
		ch = Grid.cellHeight;
	}
	
	public void Reset()
	{
		// The name must parse as an int; PetListGroup names each cell after its pet id.
		id = int.Parse(this.gameObject.name);
		
		if(NetData.MD.ContainsKey(id))
		{
			MonsterData data = NetData.MD[id];
			
			int rid = data.rid;
			string str = LBTool.GetLanguage (XmlData.monsterTemplate[rid].name);
			string icon = XmlData.monsterTemplate[rid].icon;
			
			Icon.spriteName = icon;
			
			PetName.text = str;
		}
		
	}
	

	void Update()
	{
		// The focus band sits about two cell heights down. For example, with ch 60, yMin is -120
		// and the row takes focus while py is between -150 and -119.
		float yMin = -ch * 2;
		
		float py = ScrollPanel.transform.localPosition.y + transform.localPosition.y;
		
		if(py < yMin + 1 && py > yMin - ch * 0.5)
		{
			NewBattlePanel_PetListGroup.Instance.SetDetailGroup(id);
			BG.isEnabled = true;
		}
		else
		{
			BG.isEnabled = false;
		}
		
		py += r;
		
		py = Mathf.Abs(py);
		
		// With r 200, a py of -200 becomes 0, giving dis 200, alpha 1 and scale 1. A py of 0
		// becomes 200, giving dis 200 - 200*sin(1) ≈ 31.7, alpha 0.33 and a scale clamped to 0.7.
		float dis = r - py * Mathf.Sin((py) / r);
		Panel.transform.localPosition = new Vector3(dis, Panel.transform.localPosition.y,0);
		
		
		float al = 1 - py / (r * 1.5f);
		
		float sc = al ;
		if(sc < 0.7f)
			sc = 0.7f;
		
		if(py >= r * 1.5f)
			al = 0;
		
		Panel.alpha = al;
		Panel.transform.localScale = new Vector3(sc,sc,sc);
		
	}
	
}
