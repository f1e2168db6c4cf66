namespace Poly2Tri
{
    /// <summary>
    /// 三角剖分算法
    /// </summary>
    public enum TriangulationAlgorithm
    {
        DTSweep
    }
}
