namespace Horizon.PathFinding
{
    /// <summary>
    /// 寻路用的坐标. A class, so a move's position is null until the move has one.
    /// </summary>
    public class Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3()
        {
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Create()
        {
            return new Vector3();
        }

        /// <summary>
        /// 归零
        /// </summary>
        public void Clear()
        {
            x = 0;
            y = 0;
            z = 0;
        }

        /// <summary>
        /// 设置为给定的坐标
        /// </summary>
        public void Clone(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
