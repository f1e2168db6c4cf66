/*
 * Decides kill tasks in one of three modes, picked by the model's flags: a shared xunhua counter,
 * a kill counter tied to difficulty, or killing one enemy id at the model's difficulty.
 */
using Valsania.Manager;
using Horizon.Model;

public class KillEnemyTask : BaseTaskItem
{
    public KillEnemyTask()
    {

    }

    public override bool IsFinish(object[] data)
    {
        if (base.IsFinish(data))
        {
            return false;
        }
        KillEnemyTaskModel m = (KillEnemyTaskModel)model;
        // This is unboxed before the mode is known, so data[0] must hold a boxed int in every mode
        // or the cast throws.
        int enemyId = (int)data[0];

        if (m.isXunhua)
        {
            // The counter passes once it reaches the target; for example, killCount 50 fails with
            // a counter of 49 and passes at 50.
            if (m.killCount <= KillEnemyCountManager.xunhuaEnemyCount)
            {
                return true;
            }
        }
        else if (m.isKillCount)
        {
            if (m.diff == LevelManager.difficulty)
            {
                if (m.killCount <= KillEnemyCountManager.killEnemyCount)
                {
                    return true;
                }
            }
        }
        else
        {
            if (m.diff == LevelManager.difficulty)
            {
                if (m.enemyId == enemyId)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
