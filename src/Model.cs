/// <summary>
/// Named data holder that MVC stores by Name and that can raise events through MVC.SendEvent.
/// </summary>
public abstract class Model
{
    public abstract string Name
    {
        get;
    }

    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }
}
