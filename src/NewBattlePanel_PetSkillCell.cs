/*
 * Renders one pet skill row in a scrolling list: Reset fills its name and icon from the skill
 * template, and Update, each frame, reports the row to NewBattlePanel_PetSkillGroup when it enters
 * the focus band and bends, fades and scales it by its distance from there.
 */
using UnityEngine;
using Wnd_Interface;

public class NewBattlePanel_PetSkillCell : MonoBehaviour 
{
	public UILabel			SkillName;
	public UISprite 		Icon;
	public int				id;
	public UIPanel			Panel;
	public UIGrid			Grid;
	public UIImageButton	BG;
	public UIPanel	ScrollPanel;
	//滚动参数
	public  static float 	r = 200.0f;
	//一个Cell的具体位置
	public Vector3		v3;
	//一个Cell的table位置
	private float		ch;
	void Start ()
	{
        ch = Grid.cellHeight;
        v3 = Vector3.zero;
	}

    public void Reset()
    {
        // The object name must be a numeric skill id, as set by the group when it spawns cells;
        // other text makes int.Parse throw.
        id = int.Parse(gameObject.name);
        if (XmlData.skillTemplate.ContainsKey(id))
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
        if (y < mi + 1f && y > mi - ch * 0.5)
        {
            NewBattlePanel_PetSkillGroup.Instance.SetDetailGroup(id);
			BG.isEnabled = true;
        }
        else
        {
			BG.isEnabled = false;
        }
		// Shifting by r measures distance from y = -r: distance 0 gives x 200, alpha 1, scale 1;
		// distance 100 gives x ≈ 152, alpha ≈ 0.67, and scale clamped to 0.7.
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
