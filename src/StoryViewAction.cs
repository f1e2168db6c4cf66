/*
 * Opens the story view with Data[0] as the List<StoryItem> and Data[1] as the StoryFinishHandler.
 * It hides the view on CloseStoryView, which StoryView sends itself after its last item.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryViewAction : BaseViewAction {

	private StoryView _view;

	public override void HandleNotification (NotificationData notification)
	{
		if(_view == null)
			_view = (StoryView)ViewComponent;
		switch(notification.Name){
			case "OpenStoryView":
				Main.GetUIManager().ShowPersistentView("StoryView");
				// Read again after showing, in case the component was still null before.
				if(_view == null)
					_view = (StoryView)ViewComponent;
				List<StoryItem> contentsR =  (List<StoryItem>) notification.Data[0];
				StoryFinishHandler finishCallback =  (StoryFinishHandler) notification.Data[1];
				_view.InitValue(contentsR, finishCallback);
				break;
			case "CloseStoryView":
				Main.GetUIManager().HidePersistentView("StoryView");
				_view.Close();
				break;
		}
	}

	public override List<string> ListNotificationString ()
	{
		List<string> list = new List<string>();
		list.Add("OpenStoryView");
		list.Add("CloseStoryView");
		return list;
	}
}
