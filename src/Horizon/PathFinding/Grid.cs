namespace Horizon.PathFinding
{
    /// <summary>
    /// 一块可行走的平地: x in [left, right], y in [bottom, top], at height 0. Outside it there is no
    /// ground, which GetHeight reports as NO_GROUND (callers treat -100 or below as unwalkable).
    /// </summary>
    public class Grid
    {
        public const float NO_GROUND = -1000f;

        private float _left;
        private float _right;
        private float _bottom;
        private float _top;

        public Grid(float left, float right, float bottom, float top)
        {
            _left = left;
            _right = right;
            _bottom = bottom;
            _top = top;
        }

        public bool Contains(Vector3 p)
        {
            return p.x >= _left && p.x <= _right && p.y >= _bottom && p.y <= _top;
        }

        public float GetHeight(Vector3 p)
        {
            return Contains(p) ? 0f : NO_GROUND;
        }

        /// <summary>
        /// The nearest point of the grid to p (z kept).
        /// </summary>
        public Vector3 ClosestPoint(Vector3 p)
        {
            return new Vector3(System.Math.Clamp(p.x, _left, _right), System.Math.Clamp(p.y, _bottom, _top), p.z);
        }
    }
}
