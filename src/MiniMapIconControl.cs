using System.Xml.XPath;
using System.Security.Cryptography;


using UnityEngine;

/// <summary>
/// Forwards a click on a minimap icon to the shared focus handling.
/// </summary>
public class MiniMapIconControl : MonoBehaviour {
	public TweenScale ts;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnClick(){
		MiniMapControl.Instance.SetFocus (this.gameObject);
	}
}
