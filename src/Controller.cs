/// <summary>
/// Base for command objects that MVC.SendEvent creates fresh for each mapped event and runs through
/// Execute, so fields do not persist between events; the helpers forward to MVC.
/// </summary>
public abstract class Controller
{
    public abstract void Execute(object data);

    protected T GetModel<T>() where T : Model
    {
        return MVC.GetModel<T>();
    }

    protected T GetView<T>() where T : View
    {
        return MVC.GetView<T>();
    }

    protected void RegisterModel(Model model)
    {
        MVC.RegisterModel(model);
    }

    protected void RegisterView(View view)
    {
        MVC.RegisterView(view);
    }

    protected void RegisterController(string eventName, System.Type controllerType)
    {
        MVC.RegisterController(eventName, controllerType);
    }
}
