/*
 * Each frame, shows the progress and current name from an XmlManager once a name exists, and opens
 * a titled notice panel through the static Instance.
 */
using UnityEngine;

public class Logo : MonoBehaviour {

	public static Logo Instance;

	public UILabel Ratio;
	public UILabel XmlName;
	public XmlManager x;


	void Awake () {
		Instance = this;
		Notice.SetActive (false);
	}

	public GameObject Notice;
	public UILabel Content;
	public UILabel Title;

	void Update () {
		if(x.NowXml != null)
		{
			Ratio.text = x.Ratio + "%";
			XmlName.text = x.NowXml;
		}
	}

	public void OpenNotice(string t, string c){
		Content.text = c;
		Title.text = t;
		Notice.SetActive (true);
	}

	void CloseNotice(){
		Notice.SetActive (false);
	}

}
