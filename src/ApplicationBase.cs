/*
 * Base for an application-level singleton that forwards controller registration and event sending
 * to the static MVC hub.
 */
using UnityEngine;

public abstract class ApplicationBase<T> : Singleton<T>
    where T : MonoBehaviour
{
    protected void RegisterController( string eventName, System.Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }

    protected void SendEvent(string eventName, object args = null)
    {
        MVC.SendEvent(eventName, args);
    }
}
