/*
 * Fades this object's UI image between a captured idle alpha and full opacity; all fades ignore
 * time scale.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class JoystickIdleAlpha : MonoBehaviour
{
    float initAlpha;

    public Image image;

    [Range(0,1)]
    public float idleAlpha = 0.4f;
    public float showDuration = 0.1f;
    public float hideDuration = 0.5f;

    private void Awake()
    {
        // Captured once, so later changes to idleAlpha do not affect SetToInitAlpha.
        initAlpha = idleAlpha;
        // Replaces any Inspector-assigned image with this object's own Image.
        image = GetComponent<Image>();
        image.CrossFadeAlpha(0.1f, 0, true);
    }

    public void OnEnable()
    {
        SetToInitAlpha();
    }

    public void OnDisable()
    {
        image.CrossFadeAlpha(0, 0, true);
    }

    public void Show()
    {
        image.CrossFadeAlpha(1, showDuration, true);
    }

    public void SetToInitAlpha()
    {
        image.CrossFadeAlpha(initAlpha, hideDuration, true);
    }
}
