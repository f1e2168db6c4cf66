/// <summary>
/// Notification manager that, on init, also creates a UIActionRegister and has it register its view
/// actions, exposed through UIRegister.
/// </summary>
public class NotificationCenter : NotificationManager
{
    UIActionRegister _uiRegister;
    public UIActionRegister UIRegister { get { return _uiRegister; } }


    public override void OnInit()
    {
        base.OnInit();
        _uiRegister = new UIActionRegister();
        _uiRegister.RegisterViewActions();
    }
		
}
