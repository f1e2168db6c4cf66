/*
 * Bends a UI mesh along curve by shifting each vertex's y by the curve value at its horizontal
 * position, scaled by the mesh width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
public class TextCurveController : BaseMeshEffect
{
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 0);
 
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }
 
        List<UIVertex> list = new List<UIVertex>();
        vh.GetUIVertexStream(list);

        if (list.Count == 0)
        {
            return;
        }
 
        float minX = list[0].position.x;
        float maxX = list[0].position.x;
        for (int i = 0; i < list.Count; i++)
        {
            Vector3 pos = list[i].position;
            if (pos.x < minX)
            {
                minX = pos.x;
            }
            else if (pos.x > maxX)
            {
                maxX = pos.x;
            }
        }
 
        // For a mesh spanning x 0 to 200, a vertex at x 50 samples curve at 0.25, and a value of
        // 0.1 there raises it by 200 * 0.1 = 20 units.
        float mx = maxX - minX;
        for (int i = 0; i < list.Count; i++)
        {
            UIVertex uiVertex = list[i];
            // Scaling by width keeps the bend proportional, so longer text bends by more units for
            // the same curve.
            uiVertex.position.y += mx * curve.Evaluate((uiVertex.position.x - minX) / mx);
            list[i] = uiVertex;
        }
 
        vh.Clear();
        // The triangle order is unchanged, so only positions differ from the source mesh.
        vh.AddUIVertexTriangleStream(list);
    }
}
