/*
 * Runs the camera image through a twist shader, feeding twistAngle as _Twist each frame with a
 * material built in Start.
 */
using UnityEngine;

public class Twist : MonoBehaviour {

    // 着色器
    public Shader shader;

    // 扭曲程度
    public float twistAngle;

    // 材料
    private Material mat;

    void Start()
    {
        mat = new Material(shader);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        mat.SetFloat("_Twist", twistAngle);
        Graphics.Blit(source, destination, mat);
    }
}
