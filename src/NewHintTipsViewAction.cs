/*
 * Routes two notifications to the hint view. ShowHintTip carries a single message, and
 * ShowHintTipWithIcon carries an icon name, a value text, and an optional title and raw-image
 * flag. The view is looked up from ViewComponent on the first notification.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewHintTipsViewAction : BaseViewAction
{
    private NewHintTipsView _view;

    public NewHintTipsViewAction()
    {
    }

    public override void HandleNotification(NotificationData notification)
    {
        if (_view == null)
        {
            // The cast result is cached; if it is null, each later call looks it up again.
            _view = (NewHintTipsView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "ShowHintTip":
                {
                    if (_view != null)
                    {
                        _view.AddHintInfo((string)notification.Data[0]);
                    }
                    else
                    {
                        Debug.LogError("HintTip is null : ShowHintTip");
                    }
                }
                break;
			case "ShowHintTipWithIcon":
				{
					// Data[1] is passed as the value text and Data[2] as the title, the reverse of
					// their local names.
					string iconName = (string)notification.Data [0];
					string title = (string)notification.Data [1];
					string othreTitle = null;
					if (notification.Data.Length > 2) 
					{
						othreTitle = (string)notification.Data [2];
					}
					// isRaw defaults to true when fewer than four items are sent; for example,
					// three items give a raw icon with the given title.
					bool isRaw = true;
					if (notification.Data.Length > 3) 
					{
						isRaw = (bool)notification.Data [3];
					}

					if (_view != null)
					{
						_view.AddHintInfo(othreTitle, title, iconName, isRaw);
					}
					else
					{
						Debug.LogError("HintTip is null : ShowHintTip");
					}
				}
				break;
        }
    }

    public override List<String> ListNotificationString()
    {
        List<String> list = new List<String>();

        // These names must match the switch cases, or the notifications are never handled.
        list.Add("ShowHintTip");
		list.Add("ShowHintTipWithIcon");

        return list;
    }
}
