/*
 * An invisible Image whose raycast hit area is the PolygonCollider2D on the same object instead of
 * its rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PolygonCollider2D))]
public class UIPolygon : Image {
    //polygon collider as shape     
    protected UIPolygon()
    {
        //must use legacy
        useLegacyMeshGeneration = true;

    }
    private PolygonCollider2D _polygon;
    private PolygonCollider2D polygon {
        get {
            if (_polygon == null) {
                _polygon = GetComponent<PolygonCollider2D>();

            }
            return _polygon;
        }
    }

    /// <summary>
    /// Clearing the vertex helper means nothing is drawn, so the component only shapes raycasts.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }

    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        //screenPoint is screen space not world space
        var worldPoint = eventCamera.ScreenToWorldPoint(screenPoint);
        // The screen point is mapped to world space through the event camera before the collider
        // test.
        return polygon.OverlapPoint(worldPoint);
    }

}
