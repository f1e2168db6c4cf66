using Valsania.Manager;

namespace Horizon.PathFinding
{
    /// <summary>
    /// 寻路世界: the battle field is one flat grid, bounded by MyGameManager's LEFT_X, RIGHT_X,
    /// BOTTOM_Y and TOP_Y.
    /// </summary>
    public class World
    {
        private static World _instance;

        private Grid _grid = new Grid(MyGameManager.LEFT_X, MyGameManager.RIGHT_X, MyGameManager.BOTTOM_Y, MyGameManager.TOP_Y);

        public static World GetInstance()
        {
            if (_instance == null)
            {
                _instance = new World();
            }
            return _instance;
        }

        /// <summary>
        /// The grid under p, or null off the field.
        /// </summary>
        public Grid GetGrid(Vector3 p)
        {
            return _grid.Contains(p) ? _grid : null;
        }

        public float GetHeight(Vector3 p)
        {
            return _grid.GetHeight(p);
        }
    }
}
