/*
 * Draws a line from this object to a chosen character and fades it out. Show stores the target,
 * puts both line ends on this object, restores full alpha and enables the renderer. Update then
 * keeps the ends on this object and on the target while the target has hp above zero. Hide only
 * switches to Hiding. In that state Update keeps tracking the target, lowers the "_TintColor"
 * alpha each frame and, once alpha drops below zero, switches to Hide and disables the renderer.
 */
using UnityEngine;
using Valsania.Entity;

public class LineController : MonoBehaviour
{
    public float alphaSpeed = 1f;
    public LineState lineState;
    public LineRenderer lineRenderer;

    private Material _material;
    /// <summary>
    /// Alpha written into the tint on each Hiding frame; with alphaSpeed 1 it falls from 1 to below
    /// 0 in about one second.
    /// </summary>
    private float _alpha = 1f;
    private Color _color;

    private CharacterEntity choseEntity;

    private void Start()
    {
        lineRenderer = this.GetComponent<LineRenderer>();
        _material = lineRenderer.material;
    }

    void Update()
    {
        if (lineState == LineState.Hide)
            return;

        if (lineState == LineState.Show)
        {
            if (choseEntity == null || choseEntity.fightData.hp <= 0)
            {
                return;
            }
            if (lineRenderer != null && lineRenderer.gameObject.activeSelf)
            {
                lineRenderer.SetPosition(1, choseEntity.GetPosition());
                lineRenderer.SetPosition(0, this.transform.position);
            }
        }
        else if (lineState == LineState.Hiding)
        {
            if (choseEntity != null && choseEntity.fightData.hp > 0)
            {
                lineRenderer.SetPosition(1, choseEntity.GetPosition());
                lineRenderer.SetPosition(0, this.transform.position);
            }

            _color = _material.GetColor("_TintColor");
            _material.SetColor("_TintColor", new Color(1, 1, 1, _alpha));
            _alpha -= Time.deltaTime * alphaSpeed;
            if (_alpha < 0)
            {
                lineState = LineState.Hide;
                lineRenderer.enabled = false;
            }
        }
    }

    public void Show(CharacterEntity entity)
    {
        choseEntity = entity;
        // Calling Show again while already shown only swaps the target, so the alpha and line ends
        // are not reset.
        if (lineState != LineState.Show)
        {
            lineState = LineState.Show;
            if (lineRenderer != null)
            {
                lineRenderer.enabled = true;
                lineRenderer.SetPosition(1, this.transform.position);
                lineRenderer.SetPosition(0, this.transform.position);
                _alpha = 1;
                _material.SetColor("_TintColor", new Color(1, 1, 1, _alpha));
            }
        }

    }

    public void Hide()
    {
        lineState = LineState.Hiding;
    }

}
