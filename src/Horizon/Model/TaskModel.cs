/*
 * Task definitions. BaseTaskModel holds the ID, translation IDs, task type, reward amounts and
 * icon. Subclasses add a goal: level finishing, enemy kills, strengthening, or a watch count.
 */
namespace Horizon.Model
{
    public class BaseTaskModel {
        //id
        public int id;
        //标题ID
        public int translateId;
        //内容ID string
        public int translateContentId;
        //任务类型
        public TaskType taskType;
        //奖励需要给的值，95就填95 100就好，类型决定是金币还是钻石
        public bool isJinbi;
        /// <summary>
        /// zuanshi and jinbi hold the two possible reward amounts, and isJinbi selects between
        /// them.
        /// </summary>
        public int zuanshi;
        public int jinbi;
        public string icon;
    }

    public class FinishLevelTaskModel: BaseTaskModel {
        //评级
        public int diff;
        //最大通关LevelID 比如任务5是要求10-2 那么这里配80101
        public int level;
    }

    public class KillEnemyTaskModel: BaseTaskModel {
        //评级
        public int diff;
        //具体杀死某种Enemy or 使用剑刃风暴杀了多少怪
        public bool isXunhua;
        /// <summary>
        /// With isXunhua, this selects between counting a specific enemyId and a plain kill count.
        /// </summary>
        public bool isKillCount;
        //enemyID
        public int enemyId;
        //杀怪数量
        public int killCount;
    }

    public class StrengthenTaskModel : BaseTaskModel {
        public int strengthenType;
    }

    public class WatchMovieTaskModel : BaseTaskModel {
        public int count;
    }
}
