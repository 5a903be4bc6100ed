/*
 * Rotates the first grandchild of this object around world up by horizontal drag, scaled by frame
 * time.
 */
using UnityEngine;

public class AvatarDrag : MonoBehaviour {

    private void OnDrag(Vector2 delta)
    {
        foreach (Transform child in transform)
        {
            foreach (Transform c in child)
            {
                float x = delta.x; 
                c.Rotate(-Vector3.up * x * 30f * Time.deltaTime,Space.World);
                break;
            }
            break;
        }
    }
}
