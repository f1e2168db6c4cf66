/*
 * Connects SettingView to notifications. "OpenSettingView" shows the panel and rebinds it, and
 * "ResetSettingZuanshi" refreshes the zuanshi count.
 */
using System.Collections.Generic;

public class SettingViewAction : BaseViewAction
{
	private SettingView _view;

	public override void HandleNotification(NotificationData notification)
	{
		if (_view == null)
		{
			_view = (SettingView)ViewComponent;
		}
		switch (notification.Name)
		{
		case "OpenSettingView":
			Main.GetUIManager().ShowPersistentView("SettingView");
			if (_view == null)
			{
				_view = (SettingView)ViewComponent;
			}
			_view.InitValue();
			break;
		case "ResetSettingZuanshi":
			_view.ResetZuanshiValue();
			break;
		}
	}

	public override List<string> ListNotificationString()
	{
		List<string> list = new List<string>();
		list.Add("OpenSettingView");
		list.Add("ResetSettingZuanshi");
		return list;
	}
}
