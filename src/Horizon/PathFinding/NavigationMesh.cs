using Valsania.Manager;

namespace Horizon.PathFinding
{
    /// <summary>
    /// 导航网格: the walkable area moves keep to, the same battle field as World's grid. The field
    /// is convex, so every straight line between two of its points stays on it.
    /// </summary>
    public class NavigationMesh
    {
        private static NavigationMesh _instance;

        private Grid _grid = new Grid(MyGameManager.LEFT_X, MyGameManager.RIGHT_X, MyGameManager.BOTTOM_Y, MyGameManager.TOP_Y);

        public static NavigationMesh GetInstance()
        {
            if (_instance == null)
            {
                _instance = new NavigationMesh();
            }
            return _instance;
        }

        /// <summary>
        /// The nearest walkable point to p.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            return _grid.ClosestPoint(p);
        }

        /// <summary>
        /// 释放网格; the next GetInstance builds it again.
        /// </summary>
        public void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }
    }
}
