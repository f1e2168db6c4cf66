/*
 * Shows the strategy tips view on OpenStrategyTipsView and resets it to the first tip through
 * InitValue; the view's own OK button closes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrategyTipsViewAction : BaseViewAction {

	private StrategyTipsView _view;

	public override void HandleNotification (NotificationData notification)
	{
		if(_view == null)
			_view = (StrategyTipsView)ViewComponent;
		switch(notification.Name){
			case "OpenStrategyTipsView":
				Main.GetUIManager().ShowPersistentView("StrategyTipsView");
				if(_view == null)
					_view = (StrategyTipsView)ViewComponent;
				_view.InitValue();
				break;
		}
	}

	public override List<string> ListNotificationString ()
	{
		List<string> list = new List<string>();
		list.Add("OpenStrategyTipsView");
		return list;
	}
}
