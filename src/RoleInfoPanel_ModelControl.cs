using UnityEngine;

/// <summary>
/// Records the pointer position when pressed and clears it when released; nothing in this class
/// reads the stored position.
/// </summary>
public class RoleInfoPanel_ModelControl : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        bPressed = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    bool bPressed;
    Vector3 v3;

    void OnPress()
    {
        if (bPressed == false)
        {
            bPressed = true;
            v3 = Input.mousePosition;
        }
    }

    void OnRelease()
    {
        if (bPressed)
        {
            bPressed = false;
            v3 = Vector3.zero;
        }
    }

}
