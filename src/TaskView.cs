/*
 * Builds the task list screen. InitValue clones a template row for each task except WATCH_MOVIE
 * ones and shows the two coin balances. Close destroys the clones again. The OK button closes this
 * view and reopens the game view.
 */
using Valsania.Manager;
using Horizon.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaskView : BaseView
{
    public HButton okBtn;
    public TaskItem taskItem;
    public Text monengText;
    public Text xinghunText;
    private List<TaskItem> taskItemList = new List<TaskItem>();
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(TaskViewAction).Name);
    }

    public void InitValue()
    {
        // The close notification is sent before the open one, so the task view is hidden before
        // the game view opens.
        okBtn.onClickAction = delegate (HButton a) {
            Main.GetAudioManager().PlayAudio("audio/ui/closeview", false, Camera.main.transform, false);
            Main.GetNotificationManager().SendNotification(NotificationNameConst.CloseTaskView);
            Main.GetNotificationManager().SendNotification(NotificationNameConst.OpenGameView, false);
        };
        // Clear only drops references. Clones from an earlier InitValue are destroyed only by
        // Close, so Close has to run before the next InitValue.
        taskItemList.Clear();
        for (int i = 0; i < Main.GetTaskManager().taskList.Count; i++)
        {
            BaseTaskItem taskItemData = Main.GetTaskManager().taskList[i];
            if (taskItemData.model.taskType == TaskType.WATCH_MOVIE)
            {
                continue;
            }
            GameObject itemObject = GameObject.Instantiate(taskItem.gameObject);
            // Assigning transform.parent keeps the world transform, which is why local position
            // and scale are reset after it.
            itemObject.transform.parent = taskItem.transform.parent;
            itemObject.transform.localPosition = Vector3.zero;
            itemObject.transform.localScale = Vector3.one;
            itemObject.gameObject.SetActive(true);
            TaskItem item = itemObject.GetComponent<TaskItem>();
            // Each row gets its own copy of the material, so changing one row's finishBG material
            // leaves the template and the other rows unchanged.
            item.finishBG.material = GameObject.Instantiate(taskItem.finishBG.material);
            item.OnInit(taskItemData);
            taskItemList.Add(item);
        }
        SetXinghunAndMonengValue();
    }

    public void SetXinghunAndMonengValue()
    {
        // monengText shows the jinbi balance and xinghunText shows the zuanshi balance.
        monengText.text = Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.jinbi).ToString();
        xinghunText.text = Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.zuanshi).ToString();
    }

    public void Close()
    {
        for (int i = 0; i < taskItemList.Count; i++)
        {
            // Only the clones are destroyed; the template row stays for the next InitValue.
            GameObject.Destroy(taskItemList[i].gameObject);
        }
        taskItemList.Clear();
    }
}
