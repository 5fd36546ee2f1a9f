//Whether a touch was over a new UI object
public class TouchObject
{
    public int TouchID;
    public bool IsOverObject;

    public TouchObject(int TheTouchID, bool TheIsOverObject)
    {
        TouchID = TheTouchID;
        IsOverObject = TheIsOverObject;
    }
}
