/*
 * Turns the task models returned by TaskFileReader.Read into task objects and routes progress
 * events to them. OnInit must run before CheckTaskFinish, because until then taskList is empty,
 * and each further call to OnInit appends a second set of tasks.
 */
using UnityEngine;
using System.Collections.Generic;
using Horizon.Model;

public class TaskManager
{
	public List<BaseTaskItem> taskList= new List<BaseTaskItem>();
	public	TaskManager ()
	{
	}

	public void OnInit()
	{
		List<BaseTaskModel> list= Horizon.TaskEditor.TaskFileReader.Read ();
		for (int i = 0; i < list.Count; i++) {
			BaseTaskModel model = list [i];
			switch (model.taskType) {
			case TaskType.FINISH_LEVEL:
				FinishLevelTask task = new FinishLevelTask ();
				task.OnInit (model);
				taskList.Add (task);
				break;
			case TaskType.KILL_ENEMY:
				KillEnemyTask task1 = new KillEnemyTask ();
				task1.OnInit (model);
				taskList.Add (task1);
				break;
			case TaskType.STRENGTHEN:
				StrengthenTask task2 = new StrengthenTask ();
				task2.OnInit (model);
				taskList.Add (task2);
				break;
			case TaskType.WATCH_MOVIE:
				WatchMovieTask task3 = new WatchMovieTask ();
				task3.OnInit (model);
				taskList.Add (task3);
				break;
			// Models whose type has no case here are dropped and never receive checks.
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Passes the same data array to Check on each task whose model type matches; tasks of other
	/// types are untouched.
	/// </summary>
	public void CheckTaskFinish(TaskType taskType,params object[] data)
	{
		for (int i = 0; i < taskList.Count; i++) {
			if (taskList [i].model.taskType == taskType) {
				taskList [i].Check (data);
			}
		}
	}
}
