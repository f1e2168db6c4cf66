/*
 * Completes a task when the upgrade kind in data[0] matches the model and every item of that kind
 * is at max level. Kind 0 checks character levels and kind 1 checks talents.
 */
using Valsania.Manager;
using Horizon.Model;

public class StrengthenTask : BaseTaskItem
{
    public StrengthenTask()
    {

    }

    public override bool IsFinish(object[] data)
    {
        if (base.IsFinish(data))
        {
            return false;
        }
        StrengthenTaskModel m = (StrengthenTaskModel)model;
        int strengthenType = (int)data[0];

        // Kinds other than 0 and 1 fall through to false even when they match.
        if(m.strengthenType == strengthenType)
        {
            if(m.strengthenType == 0)
            {
                if (Main.GetGameManager().characterLevelManager.IsAllMaxLevel())
                {
                    return true;
                }
            }
            else if (m.strengthenType == 1)
            {
                if (Main.GetTalentManager().IsAllMaxLevel())
                {
                    return true;
                }
            }
        }
        
        

        return false;
    }
}
