/*
 * Serialises a list of task models into a StringBuffer and writes it to
 * Assets/Resources/task/task.txt, the resource TaskFileReader.Read loads by default. Each record
 * holds the eight shared fields, then the fields of its TaskType. Any change to the order here
 * must be mirrored in the reader, which reads values back positionally.
 */
using Horizon.Model;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Horizon.TaskEditor
{
    public class TaskFileWriter
    {
        public TaskFileWriter()
        {
        }

        public static void Save(List<BaseTaskModel> buffModelList)
        {
            // The directory is created on first save; the trailing slash in the combined path lets
            // the file name be appended directly.
            string path = System.IO.Path.Combine(Application.dataPath, "Resources/task/");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string filePath = path + "task.txt";
            StringBuffer sb = new StringBuffer(string.Empty);
            int listCount = buffModelList.Count;
            // The count goes first so the reader knows how many records follow; an empty list
            // writes just 0.
            sb.SetInt(buffModelList.Count);
            for (int index = 0; index < buffModelList.Count; index++)
            {
                BaseTaskModel taskModel = buffModelList[index];
                TaskType type = taskModel.taskType;
                sb.SetInt(taskModel.id);
                sb.SetInt((int)type);
                sb.SetInt(taskModel.translateId);
                sb.SetInt(taskModel.translateContentId);
                sb.SetBool(taskModel.isJinbi);
                sb.SetInt(taskModel.zuanshi);
                sb.SetInt(taskModel.jinbi);
                sb.SetString(taskModel.icon);
                // Each cast relies on taskType agreeing with the object's runtime class; a
                // mismatch throws InvalidCastException here, outside the try below, before
                // anything reaches disk.
                switch (type)
                {
                    case TaskType.FINISH_LEVEL:
                        FinishLevelTaskModel finishTask = (FinishLevelTaskModel)taskModel;
                        sb.SetInt(finishTask.diff);
                        sb.SetInt(finishTask.level);
                        break;
                    case TaskType.KILL_ENEMY:
                        KillEnemyTaskModel killEnemyTask = (KillEnemyTaskModel)taskModel;
                        sb.SetInt(killEnemyTask.diff);
                        sb.SetBool(killEnemyTask.isXunhua);
                        sb.SetBool(killEnemyTask.isKillCount);
                        sb.SetInt(killEnemyTask.enemyId);
                        sb.SetInt(killEnemyTask.killCount);
                        break;
                    case TaskType.STRENGTHEN:
                        StrengthenTaskModel watchMovieTask = (StrengthenTaskModel)taskModel;
                        sb.SetInt(watchMovieTask.strengthenType);
                        break;
                    case TaskType.WATCH_MOVIE:
                        WatchMovieTaskModel strengthenTask = (WatchMovieTaskModel)taskModel;
                        sb.SetInt(strengthenTask.count);
                        break;
                }

            }
            // Any exception while writing is logged, so a failed save leaves a trace.
            try
            {
                // Passing false overwrites any existing file instead of appending, so each save
                // replaces the whole task list.
                StreamWriter writer = new StreamWriter(filePath, false);
                writer.Write(sb.GetData());
                writer.Close();
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

    }
}
