/*
 * Static hub that ties models, views and controllers together by string names. SendEvent first
 * runs a new instance of the controller type mapped to the name. It then calls every registered
 * view that listens for that name.
 */
using System;
using System.Collections.Generic;

public static class MVC
{
    public static Dictionary<string, Model> Models = new Dictionary<string, Model>();

    public static Dictionary<string, View> Views = new Dictionary<string, View>();

    public static Dictionary<string, Type> CommandMap = new Dictionary<string, Type>();

    public static void RegisterModel(Model model)
    {
        Models[model.Name] = model;
    }

    public static void RegisterView(View view)
    {
        if (Views.ContainsKey(view.Name))
        {
            Views.Remove(view.Name);
        }

        // RegisterEvents runs before the view is stored, so its listening list is filled by the
        // time it can receive events.
        view.RegisterEvents();
        Views[view.Name] = view;
    }

    public static void RegisterController(string eventName, Type controllerType)
    {
        CommandMap[eventName] = controllerType;
    }

    public static T GetModel<T>() where T : Model
    {
        // Returns the first match in dictionary order, or null when none is registered.
        foreach (var item in Models.Values)
        {
            if (item is T)
            {
                return item as T;
            }
        }

        return default(T);
    }

    public static T GetView<T>() where T : View
    {
        foreach (var item in Views.Values)
        {
            if (item is T)
            {
                return item as T;
            }
        }

        return default(T);
    }

    public static void SendEvent(string eventName, object data = null)
    {
        // The controller type needs a public parameterless constructor. A type that does not
        // derive from Controller becomes null and throws on Execute.
        if (CommandMap.ContainsKey(eventName))
        {
            (Activator.CreateInstance(CommandMap[eventName]) as Controller).Execute(data);
        }

        // A handler that registers or removes a view during this loop changes Views
        // mid-enumeration, which throws InvalidOperationException.
        foreach (var item in Views.Values)
        {
            if (item.AttentionEvents.Contains(eventName))
            {
                item.HandleEvent(eventName, data);
            }
        }
    }
}
