using System.Collections.Generic;

/// <summary>
/// 通知中心的基类: 按通知名保存监听者, 发送时交给每一个列出该名字的监听者
/// </summary>
public class NotificationManager
{
    private Dictionary<string, List<IBaseEventAction>> _actionMap = new Dictionary<string, List<IBaseEventAction>>();

    public virtual void OnInit()
    {
        _actionMap.Clear();
    }

    /// <summary>
    /// Subscribes the action to every name of its ListNotificationString(); a null list subscribes
    /// it to nothing.
    /// </summary>
    public void RegisterEventAction(IBaseEventAction action)
    {
        List<string> names = action.ListNotificationString();
        if (names == null)
            return;
        for (int i = 0; i < names.Count; i++)
        {
            List<IBaseEventAction> actions;
            if (!_actionMap.TryGetValue(names[i], out actions))
            {
                actions = new List<IBaseEventAction>();
                _actionMap.Add(names[i], actions);
            }
            if (!actions.Contains(action))
                actions.Add(action);
        }
    }

    public void RemoveEventAction(IBaseEventAction action)
    {
        foreach (List<IBaseEventAction> actions in _actionMap.Values)
            actions.Remove(action);
    }

    /// <summary>
    /// Delivers at once, in registration order, to the actions that listed the name. A name that
    /// nobody listed is dropped.
    /// </summary>
    public void SendNotification(string name, params object[] data)
    {
        List<IBaseEventAction> actions;
        if (name == null || !_actionMap.TryGetValue(name, out actions))
            return;
        NotificationData notification = new NotificationData(name, data);
        IBaseEventAction[] receivers = actions.ToArray();
        for (int i = 0; i < receivers.Length; i++)
            receivers[i].HandleNotification(notification);
    }
}
