/*
 * Three modes numbered by position: Unconstrained 0, Constrained 1 and Polygon 2.
 */
namespace Poly2Tri
{
    /// <summary>
    /// 三角剖分模式
    /// </summary>
    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }
}
