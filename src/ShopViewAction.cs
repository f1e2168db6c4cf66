/*
 * Routes the seven shop notifications to ShopView and unpacks each payload from notification.Data
 * by position. OpenShopView takes an int source index, OpenTianfuBaoxiang two List<int>,
 * OpenXunzhangBaoxiang a List<string>, and the jinbi and zuanshi popups an int amount.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsania.Manager;

public class ShopViewAction : BaseViewAction {

	private ShopView _view;

	public override void HandleNotification (NotificationData notification)
	{
		if(_view == null)
			_view = (ShopView)ViewComponent;
		switch(notification.Name){
			case "OpenShopView":
				Main.GetUIManager().ShowPersistentView("ShopView");
				// The view is read again after ShowPersistentView in case it was still null before
				// the view was shown.
				if(_view == null)
					_view = (ShopView)ViewComponent;
				int sourceView = (int)notification.Data[0];
				_view.InitValue(sourceView);
				break;
			case "CloseShopView":
				Main.GetUIManager().HidePersistentView("ShopView");
				_view.Close();
				break;
			case "ResetShopValue":
				_view.ResetShopValue();
				break;
			case "OpenTianfuBaoxiang":
				List<int> talenttypeList = (List<int>)notification.Data[0];
				List<int> tList = (List<int>)notification.Data[1];
				_view.OpenTianfuBaoxiang(talenttypeList, tList);
				break;
			case "OpenXunzhangBaoxiang":
				List<string> xunzhangList = (List<string>)notification.Data[0];
				_view.OpenXunzhangBaoxiang(xunzhangList);
				break;
			case "OpenJinbiBaoxiang":
				int j = (int)notification.Data[0];
				_view.OpenJinbiBaoxiang(j);
				break;
			case "OpenZuanshiBaoxiang":
				int z = (int)notification.Data[0];
				_view.OpenZuanshiBaoxiang(z);
				break;
		}
	}

	/// <summary>
	/// The names here match the switch cases in HandleNotification one for one.
	/// </summary>
	public override List<string> ListNotificationString ()
	{
		List<string> list = new List<string>();
		list.Add("OpenShopView");
		list.Add("CloseShopView");
		list.Add("ResetShopValue");
		list.Add("OpenTianfuBaoxiang");
		list.Add("OpenXunzhangBaoxiang");
		list.Add("OpenJinbiBaoxiang");
		list.Add("OpenZuanshiBaoxiang");
		return list;
	}
}
