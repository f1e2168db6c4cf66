/*
 * In Start, which also runs in the editor, applies order to a Canvas with override sorting when
 * isUI is set, adding the Canvas if missing, or else to every Renderer here and below.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIDepth : MonoBehaviour
{
    /// <summary>
    /// Read only in Start, so later changes take effect only when Start runs again.
    /// </summary>
    public int order;

    public bool isUI = true;
    // Use this for initialization
    void Start()
    {
        if (isUI)
        {
            Canvas c = GetComponent<Canvas>();
            if (c == null)
            {
                c = gameObject.AddComponent<Canvas>();
            }
            c.overrideSorting = true;
            c.sortingOrder = order;

        }
        else
        {
            Renderer[] ren = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in ren)
            {
                r.sortingOrder = order;
            }
        }
    }

}
