/*
 * MonoBehaviour base for views that MVC reaches by name.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class View : MonoBehaviour
{
    /// <summary>
    /// Attention记录的消息，用于接收
    /// </summary>
    [HideInInspector]
    public List<string> AttentionEvents = new List<string>();

    public abstract string Name
    {
        get;
    }

    /// <summary>
    /// MVC.SendEvent calls this only for names in AttentionEvents, so an override of RegisterEvents
    /// is the place to add them.
    /// </summary>
    public abstract void HandleEvent(string eventName, object data);

    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }

    protected void SendEvent(string eventName, object data = null)
    {
        MVC.SendEvent(eventName, data);
    }

    /// <summary> 用来注册监听 </summary>
    public virtual void RegisterEvents()
    {
    }

    public virtual void UnRegisterEvents()
    {
    }
}
