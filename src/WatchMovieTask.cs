/*
 * Completes a task once WatchMovieManager's static watch counter reaches the model's count; for
 * example, a count of 3 passes at 3 or more.
 */
using Valsania.Manager;
using Horizon.Model;


public class WatchMovieTask : BaseTaskItem
{
    public WatchMovieTask()
    {

    }

    public override bool IsFinish(object[] data)
    {
        if (base.IsFinish(data))
        {
            return false;
        }

        WatchMovieTaskModel m = (WatchMovieTaskModel)model;
        if (WatchMovieManager.watchMovieCount >= m.count)
        {
            return true;
        }

        return false;
    }
}
