/*
 * Drives a sprite outline through a MaterialPropertyBlock, setting _Outline to 1 with the chosen
 * color while enabled and 0 when disabled.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    public Color color = Color.white;

    void OnEnable()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        UpdateOutline(true);
    }

    void OnDisable()
    {
        UpdateOutline(false);
    }

    void Update()
    {
        // Rewritten every frame so a changed color shows at once.
        UpdateOutline(true);
    }

    private void UpdateOutline(bool outline)
    {
        // Reading the existing block first keeps other per-renderer values.
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        spriteRenderer.GetPropertyBlock(mpb);
        mpb.SetFloat("_Outline", outline ? 1f : 0f);
        mpb.SetColor("_OutlineColor", color);
        spriteRenderer.SetPropertyBlock(mpb);
    }
}
