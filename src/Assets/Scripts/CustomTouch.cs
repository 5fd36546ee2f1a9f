using UnityEngine;

//A touch as the menus read it: the device's touches, or the mouse as finger 999
public class CustomTouch
{
    public int fingerId;
    public Vector2 position;
    public Vector2 delta;
    public TouchPhase phase;
    public float time;
    public bool TouchesAllMember;
}
