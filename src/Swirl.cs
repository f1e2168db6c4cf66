/*
 * Runs the camera image through a swirl shader and animates it in steps: every 0.2 seconds Update
 * raises angle by 1 and radius by 0.1 until radius reaches 1, then lowers both until radius falls
 * below 0, where the component disables itself.
 */
using UnityEngine;

public class Swirl : MonoBehaviour
{
    // 漩涡着色器
    public Shader shader;

    // 漩涡大小
    private float angle;

    // 漩涡半径
    private float radius = 0.1f;

    // 输出纹理的材质
    private Material mat;

    private float _tick;

    private bool _isAdd = true;

    public void OnEnable()
    {
        //实例化材料
        mat = new Material(shader);
    }

    // 把屏幕图像转到目标图像
    void OnRenderImage(RenderTexture source,RenderTexture destination)
    {
        if(mat != null)
        {
            mat.SetFloat("_Angle", angle);
            mat.SetFloat("_Radius",radius);
            Graphics.Blit( source , destination , mat);
        }
    }

    public void Update()
    {
        _tick += Time.deltaTime;
        // Time is accumulated and reset, so the step rate stays fixed whatever the frame rate.
        if (_tick < 0.2f)
        {
            return;
        }
        _tick = 0;
        if (_isAdd)
        {
            angle += 1;
            radius += 0.1f;
        }
        else
        {
            angle -= 1;
            radius -= 0.1f;
        }

        if (radius >= 1f)
        {
            _isAdd = false;
        }
        else if (radius < 0)
        {
            _isAdd = true;
            // _isAdd is set back first, so the swirl grows again once the component is re-enabled.
            enabled = false;
        }
    }
}
