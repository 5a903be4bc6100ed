/*
 * Rotates Model about Y while the object is pressed: each drag turns it by -rate * delta.x
 * degrees, so with the rate of 0.3 set in Start, a 100-unit rightward drag turns it -30 degrees.
 */
using UnityEngine;

public class RoleInfo_ModelRoleControl : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        bStart = false;
        rate = 0.3f;
	}
	
    bool bStart;
    public Transform Model;

    public float rate;

    void OnPress(bool b)
    {
        if (b)
        {
            bStart = true;
        }
        else
        {
            bStart = false;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (bStart)
        {
            Model.transform.Rotate(new Vector3(0, -rate * delta.x, 0));
        }
    }


    void LateUpdate()
    {

    }
}
