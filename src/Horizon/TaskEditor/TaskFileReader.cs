/*
 * Loads task definitions from a text resource and rebuilds typed task models from them. The public
 * Read overloads resolve the resource, defaulting to task/task, wrap its text in a StringBuffer
 * and pass it to the private parser. The parser pulls values in exactly the order
 * TaskFileWriter.Save writes them: a record count, then for each record eight shared fields
 * followed by the fields specific to its TaskType.
 */
using Horizon.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Horizon.TaskEditor
{
    public class TaskFileReader
    {
        public TaskFileReader()
        {
        }

        /// <summary>
        /// The default path matches where TaskFileWriter.Save writes, Resources/task/task.txt,
        /// because Resources.Load takes paths relative to a Resources folder and without the file
        /// extension.
        /// </summary>
        public static List<BaseTaskModel> Read()
        {
            string file = "task/task";
            return Read(file);
        }
        public static List<BaseTaskModel> Read(string file)
        {
            TextAsset buff = (TextAsset)Resources.Load(file);
            // A missing resource is logged and yields null rather than an empty list, so callers
            // must check for null before using the result.
            if (buff == null)
            {
                Debug.LogError("buff is null : " + file);
                return null;
            }
            StringBuffer sb = new StringBuffer(buff.text);
            return Read(sb);
        }

        static List<BaseTaskModel> Read(StringBuffer sb)
        {
            // The leading count decides how many records are parsed; a count of zero gives an
            // empty list.
            int listCount = sb.GetInt();
            List<BaseTaskModel> buffList = new List<BaseTaskModel>();
            for (int index = 0; index < listCount; index++)
            {
                // These eight reads are shared by every task type and must come first, in this
                // order, before any type-specific field is read.
                int id = sb.GetInt();
                TaskType type = (TaskType)sb.GetInt();
                int translateId = sb.GetInt();
                int translateContentId = sb.GetInt();
                bool isJinbi = sb.GetBool();
                int zuanshi = sb.GetInt();
                int jinbi = sb.GetInt();
                string icon = sb.GetString();
                // Each case reads only its own trailing fields: a FINISH_LEVEL record spans 10
                // values (8 shared plus diff and level), KILL_ENEMY 13, STRENGTHEN and WATCH_MOVIE
                // 9 each. A type value matching none of the four cases produces no model.
                switch (type)
                {
                    case TaskType.FINISH_LEVEL:
                        FinishLevelTaskModel finishTask = new FinishLevelTaskModel();
                        finishTask.id = id;
                        finishTask.taskType = type;
                        finishTask.translateId = translateId;
                        finishTask.translateContentId = translateContentId;
                        finishTask.isJinbi = isJinbi;
                        finishTask.zuanshi = zuanshi;
                        finishTask.jinbi = jinbi;
                        finishTask.icon = icon;
                        finishTask.diff = sb.GetInt();
                        finishTask.level = sb.GetInt();
                        buffList.Add(finishTask);
                        break;
                    case TaskType.KILL_ENEMY:
                        KillEnemyTaskModel killEnemyTask = new KillEnemyTaskModel();
                        killEnemyTask.id = id;
                        killEnemyTask.taskType = type;
                        killEnemyTask.translateId = translateId;
                        killEnemyTask.translateContentId = translateContentId;
                        killEnemyTask.isJinbi = isJinbi;
                        killEnemyTask.zuanshi = zuanshi;
                        killEnemyTask.jinbi = jinbi;
                        killEnemyTask.icon = icon;
                        // The read order here (diff, isXunhua, isKillCount, enemyId, killCount)
                        // must match the writer's order exactly, or every later value is taken
                        // from the wrong position.
                        killEnemyTask.diff = sb.GetInt();
                        killEnemyTask.isXunhua = sb.GetBool();
                        killEnemyTask.isKillCount = sb.GetBool();
                        killEnemyTask.enemyId = sb.GetInt();
                        killEnemyTask.killCount = sb.GetInt();
                        buffList.Add(killEnemyTask);
                        break;
                    case TaskType.STRENGTHEN:
                        StrengthenTaskModel strengthenTask = new StrengthenTaskModel();
                        strengthenTask.id = id;
                        strengthenTask.taskType = type;
                        strengthenTask.translateId = translateId;
                        strengthenTask.translateContentId = translateContentId;
                        strengthenTask.isJinbi = isJinbi;
                        strengthenTask.zuanshi = zuanshi;
                        strengthenTask.jinbi = jinbi;
                        strengthenTask.icon = icon;
                        // STRENGTHEN carries a single extra int and WATCH_MOVIE likewise one, so
                        // both records are the same length but differ in meaning.
                        strengthenTask.strengthenType = sb.GetInt();
                        buffList.Add(strengthenTask);
                        break;
                    case TaskType.WATCH_MOVIE:
                        WatchMovieTaskModel watchMovieTask = new WatchMovieTaskModel();
                        watchMovieTask.id = id;
                        watchMovieTask.taskType = type;
                        watchMovieTask.translateId = translateId;
                        watchMovieTask.translateContentId = translateContentId;
                        watchMovieTask.isJinbi = isJinbi;
                        watchMovieTask.zuanshi = zuanshi;
                        watchMovieTask.jinbi = jinbi;
                        watchMovieTask.icon = icon;
                        watchMovieTask.count = sb.GetInt();
                        buffList.Add(watchMovieTask);
                        break;
                }
            }
            return buffList;
        }

    }
}
