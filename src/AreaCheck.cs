using UnityEngine;

/// <summary>
/// 技能范围判断: 目标(点/圆/矩形)是否碰到技能区域(圆/扇形/矩形/半矩形/四分之一矩形).
/// Everything is measured on the battle field's XY plane (z is ignored). An angle is in degrees about
/// the Z axis: 0 faces +X and 180 faces -X, the flipX facing the callers pass.
/// For an area at center facing angle:
///   round: within radius of center;
///   sector: within radius of center and at most halfAngle degrees off the facing;
///   rectangle (矩形): length along the facing and width across, centred on center;
///   half rectangle (半矩形): the front half of that rectangle;
///   half-half rectangle (四分之一矩形): the front half, and of it only the middle half of the width.
/// A target rectangle (CheckRectangleIn*) is centred on its position, its length along its own angle.
/// Every check returns the distance from the target's position to the area's center when the target
/// touches the area, never less than MIN_DISTANCE, so a hit is always above zero and nearest-first
/// sorting still works; it returns -1 when the target is outside.
/// </summary>
public class AreaCheck
{
    private const float MISS = -1f;
    private const float MIN_DISTANCE = 0.0001f;

    #region 点
    public static float CheckPositionInRound(Vector3 pos, Vector3 center, float radius)
    {
        return Result(Vector2.Distance(pos, center) <= radius, pos, center);
    }

    public static float CheckPositionInSector(Vector3 pos, Vector3 center, float angle, float halfAngle, float radius)
    {
        return Result(DistanceToSector(ToLocal(pos, center, angle), halfAngle, radius) <= 0, pos, center);
    }

    public static float CheckPositionInRectangle(Vector3 pos, Vector3 center, float angle, float width, float length)
    {
        return Result(DistanceToBox(ToLocal(pos, center, angle), -length / 2, length / 2, -width / 2, width / 2) <= 0, pos, center);
    }

    public static float CheckPositionInHalfRectangle(Vector3 pos, Vector3 center, float angle, float width, float length)
    {
        return Result(DistanceToBox(ToLocal(pos, center, angle), 0, length / 2, -width / 2, width / 2) <= 0, pos, center);
    }

    public static float CheckPositionInHalfHalfRectangle(Vector3 pos, Vector3 center, float angle, float width, float length)
    {
        return Result(DistanceToBox(ToLocal(pos, center, angle), 0, length / 2, -width / 4, width / 4) <= 0, pos, center);
    }
    #endregion

    #region 圆
    public static float CheckRoundInRound(Vector3 pos, float radius, Vector3 center, float r)
    {
        return Result(Vector2.Distance(pos, center) <= radius + r, pos, center);
    }

    public static float CheckRoundInSector(Vector3 pos, float radius, Vector3 center, float angle, float halfAngle, float r)
    {
        return Result(DistanceToSector(ToLocal(pos, center, angle), halfAngle, r) <= radius, pos, center);
    }

    public static float CheckRoundInRectangle(Vector3 pos, float radius, Vector3 center, float angle, float width, float length)
    {
        return Result(DistanceToBox(ToLocal(pos, center, angle), -length / 2, length / 2, -width / 2, width / 2) <= radius, pos, center);
    }
    #endregion

    #region 矩形
    public static float CheckRectangleInRound(Vector3 pos, float angle, float width, float length, Vector3 center, float r)
    {
        // 圆心到矩形的最近距离不超过半径
        return Result(DistanceToBox(ToLocal(center, pos, angle), -length / 2, length / 2, -width / 2, width / 2) <= r, pos, center);
    }

    public static float CheckRectangleInRectangle(Vector3 pos, float angle1, float width1, float length1, Vector3 center, float angle, float width, float length)
    {
        Vector2[] target = Corners(pos, angle1, -length1 / 2, length1 / 2, -width1 / 2, width1 / 2);
        Vector2[] area = Corners(center, angle, -length / 2, length / 2, -width / 2, width / 2);
        return Result(!Separated(target, area) && !Separated(area, target), pos, center);
    }

    public static float CheckRectangleInSector(Vector3 pos, float angle1, float width, float length, Vector3 center, float angle, float halfAngle, float radius)
    {
        // 在扇形自己的坐标里判断: 顶点在原点, 朝向+X
        Vector2[] corners = Corners(pos, angle1, -length / 2, length / 2, -width / 2, width / 2);
        for (int i = 0; i < corners.Length; i++)
        {
            corners[i] = ToLocal(corners[i], center, angle);
        }
        return Result(RectangleTouchesSector(corners, ToLocal(center, pos, angle1), width, length, halfAngle, radius), pos, center);
    }
    #endregion

    private static float Result(bool hit, Vector2 pos, Vector2 center)
    {
        if (!hit)
        {
            return MISS;
        }
        return Mathf.Max(Vector2.Distance(pos, center), MIN_DISTANCE);
    }

    /// <summary>
    /// p in the frame of something at origin facing angle: x along the facing, y to its left.
    /// </summary>
    private static Vector2 ToLocal(Vector2 p, Vector2 origin, float angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        float c = Mathf.Cos(rad);
        float s = Mathf.Sin(rad);
        Vector2 d = p - origin;
        return new Vector2(d.x * c + d.y * s, -d.x * s + d.y * c);
    }

    private static Vector2 ToWorld(Vector2 local, Vector2 origin, float angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        float c = Mathf.Cos(rad);
        float s = Mathf.Sin(rad);
        return origin + new Vector2(local.x * c - local.y * s, local.x * s + local.y * c);
    }

    /// <summary>
    /// The four corners, in order round the edge, of the local box [minX, maxX] x [minY, maxY].
    /// </summary>
    private static Vector2[] Corners(Vector2 origin, float angle, float minX, float maxX, float minY, float maxY)
    {
        return new Vector2[]
        {
            ToWorld(new Vector2(minX, minY), origin, angle),
            ToWorld(new Vector2(maxX, minY), origin, angle),
            ToWorld(new Vector2(maxX, maxY), origin, angle),
            ToWorld(new Vector2(minX, maxY), origin, angle),
        };
    }

    /// <summary>
    /// 0 inside the box, else the distance to its nearest point.
    /// </summary>
    private static float DistanceToBox(Vector2 p, float minX, float maxX, float minY, float maxY)
    {
        float dx = Mathf.Max(minX - p.x, Mathf.Max(0, p.x - maxX));
        float dy = Mathf.Max(minY - p.y, Mathf.Max(0, p.y - maxY));
        return Mathf.Sqrt(dx * dx + dy * dy);
    }

    /// <summary>
    /// 0 inside the sector (apex at the origin, facing +X), else the distance to its nearest point.
    /// </summary>
    private static float DistanceToSector(Vector2 p, float halfAngle, float radius)
    {
        if (InAngle(p, halfAngle))
        {
            return Mathf.Max(p.magnitude - radius, 0);
        }
        // 在角度外时最近点在靠近的那条边上
        return DistanceToSegment(p, Vector2.zero, SectorEdge(p.y >= 0 ? halfAngle : -halfAngle, radius));
    }

    private static bool InAngle(Vector2 p, float halfAngle)
    {
        return Mathf.Abs(Mathf.Atan2(p.y, p.x) * Mathf.Rad2Deg) <= halfAngle;
    }

    private static Vector2 SectorEdge(float angle, float radius)
    {
        return new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * radius;
    }

    private static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
    {
        Vector2 ab = b - a;
        float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
        return Vector2.Distance(p, a + ab * t);
    }

    /// <summary>
    /// Separating axis test: true when one of a's edge normals parts the two convex polygons.
    /// </summary>
    private static bool Separated(Vector2[] a, Vector2[] b)
    {
        for (int i = 0; i < a.Length; i++)
        {
            Vector2 edge = a[(i + 1) % a.Length] - a[i];
            Vector2 axis = new Vector2(-edge.y, edge.x);
            float minA, maxA, minB, maxB;
            Project(a, axis, out minA, out maxA);
            Project(b, axis, out minB, out maxB);
            if (maxA < minB || maxB < minA)
            {
                return true;
            }
        }
        return false;
    }

    private static void Project(Vector2[] points, Vector2 axis, out float min, out float max)
    {
        min = max = Vector2.Dot(points[0], axis);
        for (int i = 1; i < points.Length; i++)
        {
            float v = Vector2.Dot(points[i], axis);
            min = Mathf.Min(min, v);
            max = Mathf.Max(max, v);
        }
    }

    /// <summary>
    /// corners: the rectangle in the sector's frame. apex: the sector's apex in the rectangle's own
    /// frame. They touch when a corner is inside the sector, the apex is inside the rectangle, or an
    /// edge of the rectangle crosses a straight edge or the arc of the sector.
    /// </summary>
    private static bool RectangleTouchesSector(Vector2[] corners, Vector2 apex, float width, float length, float halfAngle, float radius)
    {
        if (DistanceToBox(apex, -length / 2, length / 2, -width / 2, width / 2) <= 0)
        {
            return true;
        }
        Vector2 edge1 = SectorEdge(halfAngle, radius);
        Vector2 edge2 = SectorEdge(-halfAngle, radius);
        for (int i = 0; i < corners.Length; i++)
        {
            Vector2 a = corners[i];
            Vector2 b = corners[(i + 1) % corners.Length];
            if (DistanceToSector(a, halfAngle, radius) <= 0)
            {
                return true;
            }
            if (SegmentsCross(a, b, Vector2.zero, edge1) || SegmentsCross(a, b, Vector2.zero, edge2))
            {
                return true;
            }
            if (SegmentCrossesArc(a, b, halfAngle, radius))
            {
                return true;
            }
        }
        return false;
    }

    private static float Cross(Vector2 a, Vector2 b)
    {
        return a.x * b.y - a.y * b.x;
    }

    private static bool SegmentsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        float d1 = Cross(b - a, c - a);
        float d2 = Cross(b - a, d - a);
        float d3 = Cross(d - c, a - c);
        float d4 = Cross(d - c, b - c);
        return d1 * d2 <= 0 && d3 * d4 <= 0;
    }

    /// <summary>
    /// Where segment ab meets the circle of radius round the origin, is that point on the arc?
    /// </summary>
    private static bool SegmentCrossesArc(Vector2 a, Vector2 b, float halfAngle, float radius)
    {
        Vector2 d = b - a;
        float qa = Vector2.Dot(d, d);
        if (qa <= 0)
        {
            return false;
        }
        float qb = 2 * Vector2.Dot(a, d);
        float qc = Vector2.Dot(a, a) - radius * radius;
        float disc = qb * qb - 4 * qa * qc;
        if (disc < 0)
        {
            return false;
        }
        float sq = Mathf.Sqrt(disc);
        float t1 = (-qb - sq) / (2 * qa);
        float t2 = (-qb + sq) / (2 * qa);
        return (t1 >= 0 && t1 <= 1 && InAngle(a + d * t1, halfAngle))
            || (t2 >= 0 && t2 <= 1 && InAngle(a + d * t2, halfAngle));
    }
}
