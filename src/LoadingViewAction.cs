/*
 * Connects LoadingView to notifications. "OpenLoadingView" shows the view and starts the load
 * sequence, and each "LoadingProgress" turns the loaded-object counters into a fraction.
 */
using System.Collections.Generic;
using Valsania.Manager;

public class LoadingViewAction : BaseViewAction
{
	private LoadingView _view;

	public override void HandleNotification(NotificationData notification)
	{
		if (_view == null)
		{
			_view = (LoadingView)ViewComponent;
		}
		switch (notification.Name)
		{
		case "OpenLoadingView":
			Main.GetUIManager().ShowPersistentView("LoadingView");
			if (_view == null)
			{
				_view = (LoadingView)ViewComponent;
			}
			_view.InitValue();
			break;
		case "LoadingProgress":
		{
			// Float division, so a zero total gives Infinity or NaN rather than an exception. NaN
			// never passes the view's 0.98 threshold.
			float percent = (float)MyGameManager.currentLoadedNumberStartFightScene / (float)MyGameManager.loadingObjectNumberStartFightScene;
			_view.SetProgress(percent);
			break;
		}
		}
	}

	public override List<string> ListNotificationString()
	{
		List<string> list = new List<string>();
		list.Add("OpenLoadingView");
		list.Add("LoadingProgress");
		return list;
	}
}
