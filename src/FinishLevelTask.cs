/*
 * Completes a task when the fight in progress matches the model's difficulty and level, read from
 * LevelManager's static fields.
 */
using Valsania.Manager;
using Horizon.Model;

public class FinishLevelTask : BaseTaskItem
{
    public FinishLevelTask()
    {

    }

    public override bool IsFinish(object[] data)
    {
        // A finished or collected task reports false, so Check leaves it as it is.
        if (base.IsFinish(data))
        {
            return false;
        }
        FinishLevelTaskModel m = (FinishLevelTaskModel)model;

        if (m.diff == LevelManager.difficulty)
        {
            if (m.level == LevelManager.currentFightLevel)
            {
                return true;
            }
        }

        return false;
    }
}
