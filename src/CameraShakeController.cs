using UnityEngine;

/// <summary>
/// 相机震动: kept on the main camera beside a CameraShake. Start records both; OnShakeCamera starts a
/// shake with the values the caller has just set on shakeCamera.
/// </summary>
public class CameraShakeController : MonoBehaviour
{
    public static CameraShakeController instance;

    public CameraShake shakeCamera;

    public void Start()
    {
        instance = this;
        shakeCamera = GetComponent<CameraShake>();
    }

    public void OnShakeCamera()
    {
        if (shakeCamera != null)
        {
            shakeCamera.Shake();
        }
    }
}
