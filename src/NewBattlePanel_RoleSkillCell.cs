/*
 * Renders one player skill row in a scrolling list: Reset fills the name and icon from the skill
 * template by the numeric object name, and Update reports the skill to
 * NewBattlePanel_RoleSkillGroup in the focus band and curves, fades and scales the row.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_RoleSkillCell : MonoBehaviour 
{
	public UILabel SkillName;
	public UISprite Icon;
	public int id;
	public UIPanel Panel;
	public UIGrid Grid;
	public UIImageButton BG;
	public UIPanel ScrollPanel;
	//滚动参数
	public  static float 	r = 200.0f;
	//一个Cell的table位置
	private float		ch;
	void Start ()
	{
		ch = Grid.cellHeight;


	
	}
	

	public void Reset()
	{
		id = int.Parse(gameObject.name);
		if(XmlData.skillTemplate.ContainsKey( id ))
		{
            string name = LBTool.GetLanguage(XmlData.skillTemplate[id].name[0]);
            string icon = XmlData.skillTemplate[id].icon;
            Icon.spriteName = icon;
			SkillName.text = name;
		}

    }

	void Update ()
	{	
		float mi = - ch * 2.0f;
		float y = ScrollPanel.transform.localPosition.y + transform.localPosition.y;
		// The focus band lies between mi - 0.5·ch and mi + 1, with mi = -2·ch: for a cell height
		// of 100 that is y from -250 to -199.
		if( y < mi + 1f &&  y > mi - ch * 0.5 )
		
		{
            NewBattlePanel_RoleSkillGroup.Instance.SetDetailGroup(id);
			BG.isEnabled = true;
		}
		else
		{
			BG.isEnabled = false;
		}
		y += r;
		y = Mathf.Abs ( y );
		float x =  r - y * Mathf.Sin ( y / r );
		Panel.transform.localPosition = new Vector3 ( x , Panel.transform.localPosition.y , 0 );
		float d = 1.0f - y / (r*1.5f );
		float s = d;
		if(s < 0.7f)
		{
			s = 0.7f;
		}
		if(y >= r * 1.5f)
		{
			d = 0.0f;
		}
		Panel.alpha = d;
		Panel.transform.localScale = new Vector3( s , s , s );
				
	}
}
