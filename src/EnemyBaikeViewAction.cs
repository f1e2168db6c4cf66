/// <summary>
/// Routes the four notifications named in ListNotificationString to EnemyBaikeView. Opening shows
/// the persistent view and runs InitValue, closing hides it and clears the spawned entity, and the
/// other two pass the clicked item or page from notification.Data[0] to the view.
/// </summary>
public class EnemyBaikeViewAction : BaseViewAction
{
    private EnemyBaikeView _view;

    public override void HandleNotification(NotificationData notification)
    {
        // ViewComponent is cast on first use; if it is still null here, the open case casts again
        // after the view is shown.
        if (_view == null)
        {
            _view = (EnemyBaikeView)ViewComponent;
        }

        switch (notification.Name)
        {
            case "OpenEnemyBaikeView":
                Main.GetUIManager().ShowPersistentView("EnemyBaikeView");
                if (_view == null)
                {
                    _view = (EnemyBaikeView)ViewComponent;
                }
                _view.InitValue();
                break;
            case "CloseEnemyBaikeView":
                Main.GetUIManager().HidePersistentView("EnemyBaikeView");
                _view.Close();
                break;
            case "ShowEnemyBaikeInfo":      //显示界面信息
            {
                // Data[0] must be an EnemyBaikeItem; any other type throws InvalidCastException.
                var item = (EnemyBaikeItem)notification.Data[0];
                _view.ShowInfo(item);
            }
                break;
            case "EnemyPage":
            {
                var pageItem = (EnemyBaikePageItem)notification.Data[0];
                _view.InitPage(pageItem);
            }
                break;
        }
    }

    /// <summary>
    /// Only names in this list are handled by HandleNotification, so a new case needs its name
    /// added here too.
    /// </summary>
    public override System.Collections.Generic.List<string> ListNotificationString()
    {
        var list = new System.Collections.Generic.List<string>();
        list.Add("OpenEnemyBaikeView");
        list.Add("CloseEnemyBaikeView");
        list.Add("ShowEnemyBaikeInfo");
        list.Add("EnemyPage");
        return list;
    }
}
