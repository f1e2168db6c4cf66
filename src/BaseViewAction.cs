using System.Collections.Generic;

/// <summary>
/// 界面的通知处理者. 启动时由UIActionRegister创建并注册, 界面创建后通过BaseView.RegisterAction绑定到ViewComponent
/// </summary>
public abstract class BaseViewAction : IBaseEventAction
{
    /// <summary>
    /// The view bound last; null until a view of this action has run ViewBind.
    /// </summary>
    public BaseView ViewComponent { get; set; }

    public abstract void HandleNotification(NotificationData notification);

    public abstract List<string> ListNotificationString();
}
