/*
 * Recolors a UI Text, Image or RawImage mesh with a Gradient laid along a direction tilted by
 * angle degrees. ModifyMesh reads the vertex stream, converts angle to radians for
 * GetPosAfterRotate and picks a path by the first component it finds. Text keeps its own triangles
 * and only gets new vertex colors. Images are rebuilt as a line-by-line grid so the gradient has
 * interior points to blend between. In both paths a vertex's color comes from where its rotated y
 * falls between the rotated minimum and maximum y, mapped to 0..1 for Gradient.Evaluate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/GradientController")]
public class GradientController : BaseMeshEffect
{
    /// <summary>
    /// Radian copy of angle, refreshed on each ModifyMesh and read by the rotation helpers.
    /// </summary>
    private float _angle;

    // 光泽歪曲
    public float angle = 0;

    /// <summary>
    /// Grid vertices per side for images; the grid holds line*line vertices and its spacing divides
    /// by line - 1, so it needs at least 2.
    /// </summary>
    public int line = 5;
    public Gradient gradient = new Gradient();

    private Text _text;
    private Image _image;
    private RawImage _rawImage;

    public override void ModifyMesh(VertexHelper vh)
    {
        // 判断不活跃或者enable false时return
        if(!IsActive())
        {
            return;
        }

        // 获取顶点
        _angle = angle * (Mathf.PI / 180.0f);
        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);
        int nCount = vertexList.Count;

        // 清空老顶点
        vh.Clear();

        // The mesh was already cleared above, so an empty stream leaves it empty.
        if (nCount == 0)
        {
            return;
        }

        // Components are looked up once and cached; Text is chosen over Image, and Image over
        // RawImage, when more than one is present.
        if(_text == null)
        {
            _text = GetComponent<Text>();
        }

        if(_text != null)
        {
            // Text is passed whole, start 0 to end Count; the range only bounds the min/max scan.
            ApplyGradientText(vertexList, 0 , vertexList.Count , vh);
            return;
        }

        if(_image == null)
        {
            _image = GetComponent<Image>();
        }

        if (_image != null)
        {
            ApplyGradientByAddPoint(vertexList, vh);
            return;
        }

        if (_rawImage == null)
        {
            _rawImage = GetComponent<RawImage>();
        }

        if (_rawImage != null)
        {
            ApplyGradientByAddPoint(vertexList, vh);
        }
    }

    // 在原来顶点的基础上添加更多的顶点
    private void ApplyGradientByAddPoint(List<UIVertex> vertexList, VertexHelper vh)
    {
        // The extremes are tracked in rotated space; on equal y the x is widened, though only the
        // y values are read afterwards to get height.
        Vector3 posMin = GetPosAfterRotate( vertexList[0].position );
        Vector3 posMax = posMin;
        for (int nIndex = 0; nIndex < vertexList.Count;nIndex++)
        {
            Vector3 pos = GetPosAfterRotate( vertexList[nIndex].position );

            if(pos.y > posMax.y)
            {
                posMax = pos;
            }
            else if (pos.y == posMax.y && pos.x > posMax.x)
            {
                posMax.x = pos.x;
            }

            if (pos.y < posMin.y)
            {
                posMin = pos;
            }
            else if (pos.y == posMin.y && pos.x < posMin.x)
            {
                posMin.x = pos.x;
            }
        }
        float height = posMax.y - posMin.y;

        // 排序
        vertexList.Sort(delegate(UIVertex v1,UIVertex v2)
            {
                // Sorting by x then y puts equal positions next to each other, and for one quad
                // leaves bottom-left first and top-right fourth once duplicates are gone.
                int nRet = v1.position.x.CompareTo( v2.position.x );
                if(nRet == 0)
                {
                    nRet = v1.position.y.CompareTo(v2.position.y);
                }
                return nRet;
            }
            );

        // 去重
        for(int nIndex = vertexList.Count - 2; nIndex >= 0; nIndex --)
        {
            int nNext = nIndex + 1;
            // Walking backward lets RemoveAt drop the later copy without shifting the indexes
            // still to be visited.
            if(vertexList[nNext].position == vertexList[nIndex].position)
            {
                vertexList.RemoveAt(nNext);
            }

        }

        // 将所有顶点在xy平面分布均匀一些
        float fMinX = vertexList[0].position.x;
        // Indexes 0 and 3 are read as the opposite corners of a single rectangle, per the sort
        // order above.
        float fMaxX = vertexList[3].position.x;
        float fMinY = vertexList[0].position.y;
        float fMaxY = vertexList[3].position.y;
        float fDistanceX = (fMaxX - fMinX ) / (line - 1);
        float fDistanceY = (fMaxY - fMinY) / (line - 1);
        for (int y = 0; y < line; y++)
        {
            for (int x = 0; x < line; x++)
            {
                UIVertex ver = new UIVertex();
                ver.position = new Vector3(fMinX + x * fDistanceX,fMinY + y * fDistanceY);
                // UVs are spread evenly from 0 to 1 across the grid, replacing the source
                // vertices' uv; their colors are replaced as well.
                ver.uv0 = new Vector2( (float)x / (line - 1), (float)y / (line - 1) );
                Vector3 pos = GetPosAfterRotate( ver.position );
                // Each new vertex is sampled at its rotated position, so with angle 0 the bottom
                // row gets Evaluate(0) and the top row Evaluate(1).
                float t = (pos.y - posMin.y) / height;
                ver.color = gradient.Evaluate(t);
                vh.AddVert(ver);
            }
        }
        for (int y = 0; y < line - 1; y++)
        {
            for(int x = 0; x < line - 1; x++)
            {

                // Vertex index is x + y*line, so each cell splits into (bottom-left, bottom-right,
                // top-left) and (bottom-right, top-left, top-right).
                vh.AddTriangle(x + y * line, x + y * line + 1, (y + 1) *line + x);
                vh.AddTriangle(x + y * line + 1, (y+1) * line + x, (y+1) * line + 1 + x);
            }
        }
    }

    // 文本的渐变
    private void ApplyGradientText(List<UIVertex> vertexList , int start, int end,VertexHelper vh)
    {
        // 获取顶点xy的最大最小值
        Vector3 posMin = GetPosAfterRotate( vertexList[0].position );
        Vector3 posMax = posMin;
        for (int nIndex = start; nIndex < end; nIndex++)
        {
            Vector3 pos = GetPosAfterRotate( vertexList[nIndex].position );

            if (pos.y > posMax.y)
            {
                posMax = pos;
            }
            else if (pos.y == posMax.y && pos.x > posMax.x)
            {
                posMax.x = pos.x;
            }

            if (pos.y < posMin.y)
            {
                posMin = pos;
            }
            else if (pos.y == posMin.y && pos.x < posMin.x)
            {
                posMin.x = pos.x;
            }
        }

        //计算差值
        float height = posMax.y - posMin.y;

        // 逐个顶点设置颜色
        for (int nIndex = 0; nIndex < vertexList.Count; nIndex++)
        {
            UIVertex vertex = vertexList[nIndex];
            // 获取单个顶点
            Vector3 pos = GetPosAfterRotate( vertex.position );
            // 计算该点color相对总体大小的比
            float t = (pos.y - posMin.y) / height;
            // 通过比值在颜色随机曲线上获取颜色
            Color col = gradient.Evaluate(t);
            // 设置顶点颜色
            vertex.color = col;
            // UIVertex is a struct, so the changed copy has to be written back into the list.
            vertexList[nIndex] = vertex;
        }
        // The stream keeps its triangle order, so re-adding it rebuilds the same glyph quads with
        // only the colors changed.
        vh.Clear();
        // 将修改的顶点颜色重新赋值
        vh.AddUIVertexTriangleStream(vertexList);

    }

    /// <summary>
    /// Rotates about the origin by _angle radians: at 90 degrees, (1, 0) becomes (0, 1), so the
    /// gradient then runs along the mesh's original x axis.
    /// </summary>
    private Vector3 GetPosAfterRotate(Vector3 position)
    {
        float x = position.x * Mathf.Cos(_angle) - position.y * Mathf.Sin(_angle);
        float y = position.x * Mathf.Sin(_angle) + position.y * Mathf.Cos(_angle);
        return new Vector3(x, y, 0);
    }

    /// <summary>
    /// Applies the opposite rotation, undoing GetPosAfterRotate.
    /// </summary>
    private Vector3 GetPosBeforeRotate(Vector3 position)
    {
        float x = position.x * Mathf.Cos(-_angle) - position.y * Mathf.Sin(-_angle);
        float y = position.x * Mathf.Sin(-_angle) + position.y * Mathf.Cos(-_angle);
        return new Vector3(x, y, 0);
    }
}
