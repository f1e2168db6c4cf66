/*
 * Handles a NotificationData and lists the notification strings it responds to.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 响应通知接口
/// </summary>
public interface IBaseEventAction 
{
    void HandleNotification(NotificationData notification);
    List<string> ListNotificationString();
}
