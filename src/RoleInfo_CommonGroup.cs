/*
 * Sets the four title labels once at start, from consecutive language ids -92101 to -92104.
 */
using UnityEngine;

public class RoleInfo_CommonGroup : MonoBehaviour 
{
    public UILabel TitleLabel1;
    public UILabel TitleLabel2;
    public UILabel TitleLabel3;
    public UILabel TitleLabel4;

    
	void Start () 
    {
        TitleLabel1.text = LBTool.GetLanguage(-92101);
        TitleLabel2.text = LBTool.GetLanguage(-92102);
        TitleLabel3.text = LBTool.GetLanguage(-92103);
        TitleLabel4.text = LBTool.GetLanguage(-92104);
    }
	

}
