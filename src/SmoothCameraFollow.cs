/*
 * Keeps a camera at a fixed horizontal angle behind target, distance away and height above it,
 * eases the camera's height toward the wanted value and points the view at a spot above the
 * target. Because it runs in edit mode too, it also moves the camera in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]

public class SmoothCameraFollow : MonoBehaviour
{
    //** 角色
    public Transform target;

    //** 与角色的距离
    public float distance = 9.0f;

    //** 摄像高度
    public float height = 8.5f;

    public float angle = 40.0f;

    //** 水平方向
    public float hdirection = 180;

    //** 垂直方向
    [Range(0f, 90f)]
    public float vdirection = 0.0f;

    //** Lenght
    [Range(0f, 1f)]
    public float Lenght = 1.0f;

    //** 焦距
    [Range(0f, 179f)]
    public float fieldOfView = 60.0f;

    //** 高度阻尼
    public float heightDamping = 0.1f;

    //** 水平旋转阻尼
    public float rotationDamping = 0.0f;

    //** 高度
    private float lookAtHeight = 0.0f;

    public float accel = 1.0f;
    private float _RefRotation = 0.0f;
    private float _RefHigh = 0.0f;

    //** 注视向量
    private Vector3 lookAtVector;
    private Camera _camera;
    void Start()
    {
        // The look point sits height minus tan(angle) times distance above the target; with 8.5,
        // 40 degrees and 9 that is 8.5 - 0.839 * 9, about 0.95.
        lookAtHeight = height - Mathf.Tan(angle * Mathf.Deg2Rad) * distance;
        lookAtVector = new Vector3(0.0f, lookAtHeight, 0.0f);
        _camera = gameObject.GetComponent<Camera>();
        _camera.fieldOfView = fieldOfView;
    }

    void LateUpdate()
    {
        if (!target)
            return;

        // Recomputed each frame so inspector changes apply; Lenght scales this value, the height
        // and the distance together.
        lookAtHeight = (height - Mathf.Tan(angle * Mathf.Deg2Rad) * distance) * Lenght;
        lookAtVector.y = lookAtHeight;

        // 水平方向
        float wantedRotationAngle = hdirection;
        float wantedHeight = target.position.y + height * Lenght;

        // 上一帧旋转角度
        float currentRotationAngle = transform.eulerAngles.y;
        // Height eases from the camera's current y: each frame closes heightDamping * deltaTime of
        // the gap, about 0.17 percent at 0.1 and 60 fps, while the angle eases by SmoothDampAngle
        // over rotationDamping seconds.
        float currentHeight = transform.position.y;

         // 水平旋转
         currentRotationAngle = Mathf.SmoothDampAngle(currentRotationAngle, wantedRotationAngle, ref _RefRotation, rotationDamping);
         
         // 高度
         currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        // 旋转
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // 摄像机位置
        Vector3 pos2 = target.position;
        // Places the camera behind the rotated forward; hdirection 180 turns forward to -z, so
        // with Lenght 1 the camera sits distance along +z from the target.
        pos2 -= currentRotation * Vector3.forward * distance * Lenght;
        transform.position = new Vector3(pos2.x, currentHeight, pos2.z);
        // 注视点
        transform.LookAt(target.position + lookAtVector);
    }

    void OnDrawGizmos()
    {
    }
}
