/*
 * Moves a target GameObject along a path on a timer while the component is enabled. OnEnable
 * starts a repeating call to AutoRotate and OnDisable cancels it. In Circle mode the target is
 * held at a fixed offset above its starting local position while this object's own transform spins
 * about z. In Cube mode the target travels around the edge of a rectangle centred on that starting
 * position. Each Cube tick first calls CheckPosition to snap the target onto the rectangle's edge,
 * then moves it along that edge by speed. The starting position is recorded in Awake or SetTarget.
 */
using UnityEngine;

public class UIRotateTarget : MonoBehaviour
{
    public enum Type
    {
        Cube,
        Circle
    }
    /// <summary>
    /// Read on every tick, so changing it at runtime switches the mode on the next call.
    /// </summary>
    public Type rotateType;
    /// <summary>
    /// Half-width and half-height of the Cube rectangle, measured from oldPosition; for example, wh
    /// = (100, 50) gives x in [-100, 100] and y in [-50, 50] around the centre.
    /// </summary>
    public Vector2 wh;
    /// <summary>
    /// Used only in Circle mode, as the y offset of the target above oldPosition.
    /// </summary>
    public int r;
    public GameObject target;
    /// <summary>
    /// Centre for both modes; it stays at zero if no target was set before Awake and SetTarget is
    /// never called.
    /// </summary>
    private Vector3 oldPosition;
    /// <summary>
    /// Repeat interval in seconds; it is read only in StartRotate, so a change takes effect on the
    /// next enable.
    /// </summary>
    private float time = 0.01f;
    /// <summary>
    /// In Cube mode, local units moved per tick; in Circle mode, scaled by 20 and by the frame
    /// delta to give degrees.
    /// </summary>
    public float speed = 10f;

    private void Awake()
    {
        if (target != null)
        {
            oldPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y, target.transform.localPosition.z);
        }
    }

    /// <summary>
    /// A null argument is ignored and the previous target is kept; the new target's current local
    /// position becomes the centre, so call this while the target is where the centre should be.
    /// </summary>
    public void SetTarget(GameObject o)
    {
        if (o != null)
        {
            target = o;
            oldPosition = new Vector3(target.transform.localPosition.x, target.transform.localPosition.y, target.transform.localPosition.z);
        }
    }

    void OnEnable()
    {
        StartRotate();
    }

    void OnDisable()
    {
        StopRotate();
    }
    /// <summary>  
    /// 开始旋转  
    /// </summary>  
    void StartRotate()
    {
        // Cancelling first means a repeated enable never stacks a second repeating invoke.
        StopRotate();
        // The method is named by a string, so renaming AutoRotate silently stops the motion.
        InvokeRepeating("AutoRotate", 0.00f, time);
    }

    /// <summary>  
    /// 停止旋转  
    /// </summary>  
    void StopRotate()
    {
        CancelInvoke("AutoRotate");
    }

    /// <summary>  
    /// 执行旋转  
    /// </summary>  
    void AutoRotate()
    {
        if (target == null)
        {
            return;
        }
        if (rotateType == Type.Circle)
        {
            // The target is re-pinned on every tick, so any other movement of it is overwritten
            // while in Circle mode.
            target.transform.localPosition = new Vector3(oldPosition.x, oldPosition.y + r, oldPosition.z);
            transform.Rotate(-Time.deltaTime * Vector3.forward * speed * 20f);
        }
        else if (rotateType == Type.Cube)
        {
            // Clears any spin left on this object from Circle mode before moving the target.
            transform.localEulerAngles = Vector3.zero;
            // The snap makes the target's coordinates exactly equal to an edge value, which the
            // exact float comparisons below rely on.
            CheckPosition();

            float left = oldPosition.x - wh.x;  //左边  
            float right = oldPosition.x + wh.x;
            float top = oldPosition.y + wh.y;  //上  
            float bottom = oldPosition.y - wh.y;

            // Edges are tested top, right, bottom, left. At a corner the earlier edge wins, so the
            // top-right corner moves down the right edge.
            if (target.transform.localPosition.y == top)
            {
                if (target.transform.localPosition.x + speed < right)
                {
                    target.transform.localPosition = new Vector3(target.transform.localPosition.x + speed, top, target.transform.localPosition.z);
                }
                else
                {
                    // Overshoot wraps past the corner. With right = 100, x = 95 and speed 10, the
                    // 5 left over moves the target to (100, top - 5).
                    target.transform.localPosition = new Vector3(right, top - (speed - (right - target.transform.localPosition.x)), target.transform.localPosition.z);
                }
            }
            else if (target.transform.localPosition.x == right)
            {
                if (target.transform.localPosition.y - speed > bottom)
                {
                    target.transform.localPosition = new Vector3(right, target.transform.localPosition.y - speed, target.transform.localPosition.z);
                }
                else
                {
                    target.transform.localPosition = new Vector3(right - (speed - (target.transform.localPosition.y - bottom)), bottom, target.transform.localPosition.z);
                }
            }
            else if (target.transform.localPosition.y == bottom)
            {
                if (target.transform.localPosition.x - speed > left)
                {
                    target.transform.localPosition = new Vector3(target.transform.localPosition.x - speed, bottom, target.transform.localPosition.z);
                }
                else
                {
                    // The leftover distance carries up the left edge in the same way as at the
                    // other corners.
                    target.transform.localPosition = new Vector3(left, bottom + speed - (target.transform.localPosition.x - left), target.transform.localPosition.z);
                }
            }
            else if (target.transform.localPosition.x == left)
            {
                if (target.transform.localPosition.y + speed < top)
                {
                    target.transform.localPosition = new Vector3(left, target.transform.localPosition.y + speed, target.transform.localPosition.z);
                }
                else
                {
                    target.transform.localPosition = new Vector3(left + speed - (top - target.transform.localPosition.y), top, target.transform.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// Dereferences target without a null check, so callers must set a target first.
    /// </summary>
    public void CheckPosition()
    {
        float left = oldPosition.x - wh.x;  //左边  
        float right = oldPosition.x + wh.x;
        float top = oldPosition.y + wh.y;  //上  
        float bottom = oldPosition.y - wh.y;
        // Left of the rectangle, x becomes left and y is clamped into [bottom, top]; the
        // right-side branch below works the same way.
        if (target.transform.localPosition.x <= left)//边界体左
        {
            if (target.transform.localPosition.y >= top)//左上
            {
                target.transform.localPosition = new Vector3(left, top, target.transform.localPosition.z);
            }
            else if (target.transform.localPosition.y <= top && target.transform.localPosition.y >= bottom)
            {
                target.transform.localPosition = new Vector3(left, target.transform.localPosition.y, target.transform.localPosition.z);
            }
            else if (target.transform.localPosition.y <= bottom)
            {
                target.transform.localPosition = new Vector3(left, bottom, target.transform.localPosition.z);
            }
        }
        else if (target.transform.localPosition.x >= right)//边界体右
        {

            if (target.transform.localPosition.y >= top)//右上
            {
                target.transform.localPosition = new Vector3(right, top, target.transform.localPosition.z);
            }
            else if (target.transform.localPosition.y <= top && target.transform.localPosition.y >= bottom)
            {
                target.transform.localPosition = new Vector3(right, target.transform.localPosition.y, target.transform.localPosition.z);
            }
            else if (target.transform.localPosition.y <= bottom)
            {
                target.transform.localPosition = new Vector3(right, bottom, target.transform.localPosition.z);
            }
        }
        else
        {
            // Here x lies strictly between left and right, so above or below the rectangle only y
            // is clamped.
            if (target.transform.localPosition.y >= top && (target.transform.localPosition.x >= left && target.transform.localPosition.x <= right))//体上
            {
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, top, target.transform.localPosition.z);
            }
            else if (target.transform.localPosition.y <= bottom && (target.transform.localPosition.x >= left && target.transform.localPosition.x <= right))//体下
            {
                target.transform.localPosition = new Vector3(target.transform.localPosition.x, bottom, target.transform.localPosition.z);
            }
            else if (target.transform.localPosition.x > left && target.transform.localPosition.x < right && target.transform.localPosition.y < top && target.transform.localPosition.y > bottom)//边界体内
            {
                // For a point strictly inside, the target is pushed out to the nearest edge.
                float left_d = Mathf.Abs(target.transform.localPosition.x - left);
                float right_d = Mathf.Abs(target.transform.localPosition.x - right);

                float top_d = Mathf.Abs(target.transform.localPosition.y - top);
                float bottom_d = Mathf.Abs(target.transform.localPosition.y - bottom);

                float min = top_d;
                int type = 0;

                // Strict comparisons break ties in the order top, bottom, left, right. With bounds
                // ±100 by ±50, the point (80, 10) has distances 40, 60, 180 and 20, so it snaps to
                // x = 100.
                if (bottom_d < min)
                {
                    type = 1;
                    min = bottom_d;
                }
                if (left_d < min)
                {
                    type = 2;
                    min = left_d;
                }
                if (right_d < min)
                {
                    type = 3;
                    min = right_d;
                }

                if (type == 0)
                {
                    target.transform.localPosition = new Vector3(target.transform.localPosition.x, top, target.transform.localPosition.z);
                }
                else if (type == 1)
                {
                    target.transform.localPosition = new Vector3(target.transform.localPosition.x, bottom, target.transform.localPosition.z);
                }
                else if (type == 2)
                {
                    target.transform.localPosition = new Vector3(left, target.transform.localPosition.y, target.transform.localPosition.z);
                }
                else if (type == 3)
                {
                    target.transform.localPosition = new Vector3(right, target.transform.localPosition.y, target.transform.localPosition.z);
                }
            }
        }
    }

}
