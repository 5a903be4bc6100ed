/*
 * Adds hidden fields so a button can carry two ints, a float, a string and an object.
 */
using UnityEngine;

public class ButtonMessage : UIButtonMessage
{
    [HideInInspector]
    public int arg1;
    [HideInInspector]
    public int arg2;
    [HideInInspector]
    public float float1;
    [HideInInspector]
    public string str;
    [HideInInspector]
    public object data;
}
