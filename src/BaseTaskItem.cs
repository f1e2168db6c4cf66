/*
 * Tracks one task's progress and saves it in PlayerPrefs under a key built from the model id.
 * Subclasses supply the completion test, and Check runs that test and marks the task finished when
 * it passes.
 */
using Horizon.Model;
using UnityEngine;
using UnityEngine.UI;


public class BaseTaskItem
{
    public TaskType taskType;
    public Horizon.Model.BaseTaskModel model;
    public TaskFinishType taskFinishType;

    public string key;

    public virtual void OnInit(Horizon.Model.BaseTaskModel model)
    {
        this.model = model;
        this.key = "task" + model.id;
        if (PlayerPrefs.HasKey(this.key))
        {
            // The stored int is cast straight back to the enum, so Finish and Collect must keep
            // the values 1 and 2 that OnFinish and OnCollect write.
            taskFinishType = (TaskFinishType)PlayerPrefs.GetInt(this.key);
        }
        else
        {
            PlayerPrefs.SetInt(this.key, 0);
        }
    }

    public void Check(object[] data)
    {
        if (IsFinish(data))
        {
            OnFinish();
        }
    }

    public void OnFinish()
    {
        taskFinishType = TaskFinishType.Finish;
        PlayerPrefs.SetInt(this.key, 1);
    }

    public virtual void OnCollect()
    {
        taskFinishType = TaskFinishType.Collect;
        PlayerPrefs.SetInt(this.key, 2);
    }

    public virtual bool IsFinish(object[] data)
    {
        // Subclasses call this first and invert it: any state other than UnFinish makes their
        // IsFinish return false, so Check does not finish the task again.
        if (taskFinishType != TaskFinishType.UnFinish)
        {
            return true;
        }
        return false;
    }
}
