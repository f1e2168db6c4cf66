/*
 * Points an on-screen arrow toward a world-space target that may be off screen or behind the game
 * camera. SetContent stores both cameras and the target anchor and makes the object visible. After
 * that, each LateUpdate projects the target through the game camera's viewport into the UI
 * camera's space, recenters the arrow on the UI camera, turns it about z to face the target and
 * pushes it a fixed distance outward. ShowLabel gates this work through isInit and the
 * GameObject's active state, and Start runs its body once so that ShowLabel can safely call it
 * first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DirectionUI3D : MonoBehaviour
{
    // ui 舞台【目标点】
    private Transform _transform;

    // 目标锚点
    public Transform _targetAnchor = null;

    // 图标上箭头Go
    public Transform _Go = null;

    // 游戏相机
    public Camera _gameCamera = null;

    // UI相机
    public Camera _uiCamera = null;

    public bool isInit = false;

    private Vector3 _InitRotation;

    private bool isStart = false;

    private float _lastTime = 0;

    public Vector3 _offset = Vector3.zero;

    private void Awake()
    {
        // 1.1 可视方向标控制主体
        _transform = transform;
        // When the object's name contains DirectionUIGo3D, the part that is moved and rotated is
        // the child named Progress rather than the object itself.
        if (gameObject.name.Contains("DirectionUIGo3D"))
        {
            _transform = transform.Find("Progress");
        }

        // 1.2 可视方向条下方菱形图标
        _Go = transform.Find("Go");
    }

    // Use this for initialization
    private void Start()
    {
        // isStart lets Start's body run once, whether Unity calls it or ShowLabel does, so the
        // object starts hidden only the first time.
        if (isStart) return;
        isStart = true;

        ShowLabel(false);
    }

    public void ShowLabel(bool isShow)
    {
        // Calling Start first means a ShowLabel(true) issued before Unity's own Start is not
        // undone later by Start's ShowLabel(false).
        Start();
        isInit = isShow;
        if (!isInit)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    // 如果不能正确的设置方向，请检查Shader&Mesh 坐标系，3DMax模型坐标系，3DSMax有时需要旋转90°
    private void LateUpdate()
    {
        if (!isInit || _gameCamera == null || _targetAnchor == null) return;

        if (_gameCamera == null)
        {
            Debug.LogError("the gameCamera is null");
            return;
        }
        if (_uiCamera == null)
        {
            Debug.LogError("the uiCamera is null");
            return;
        }

        // refer to http://wiki.unity3d.com/index.php/OffScreenWaypoint
        Vector3 screenPoint = _gameCamera.WorldToViewportPoint(_targetAnchor.position);
        // The viewport point keeps the target's 0..1 screen coordinates, and its z, the distance
        // from the game camera, becomes the depth in front of the UI camera; a target at viewport
        // (0.5, 0.5) lands on the UI camera's center line.
        Vector3 uiPoint = _uiCamera.ViewportToWorldPoint(screenPoint);

        // get a point in center of the UI Camera
        Vector3 uiCameraDir = new Vector3(_uiCamera.transform.position.x, _uiCamera.transform.position.y, uiPoint.z);

        // direction = uiPoint - uiCameraDir
        Vector3 direction = (uiPoint - uiCameraDir).normalized;

        // reverse when target is behind us
        Vector3 dis = _targetAnchor.position - _gameCamera.transform.position;
        // A point behind the camera projects mirrored, so when the angle between the camera's
        // forward and the direction to the target is over 90 degrees, the arrow direction is
        // flipped.
        float angle = Vector3.Angle(_gameCamera.transform.forward, dis);
        if (angle > 90)
        {
            direction = -direction;
        }

        // The arrow is reset to the UI camera's x and y with local z zeroed before the rotation
        // and Translate are applied, so the outward offset never builds up across frames.
        _transform.position = new Vector3(_uiCamera.transform.position.x, _uiCamera.transform.position.y, 0);
        _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, 0);

        // calc angle, and set rotation
        float rot = Vector3.Angle(Vector3.up, direction);
        // x<0 
        if (Vector3.Cross(Vector3.up, direction).z > 0)
        {
            // Vector3.Angle is unsigned, so the sign of the cross product's z picks the turn: a
            // direction of (-1, 0, 0) gives rot 90 and cross z +1, so the arrow turns +90 degrees
            // about z toward the left.
            _transform.localRotation = Quaternion.Euler(0, 0, rot);
        }
        else
        {
            _transform.localRotation = Quaternion.Euler(0, 0, -rot);
        }

        if (_Go != null)
        {
            // With a Go icon the arrow moves 0.6 world units outward and the icon is snapped to
            // that spot; without one it moves 0.8 units.
            _transform.Translate(direction * 0.6f, Space.World);

            _Go.transform.position = _transform.transform.position;
        }
        else
        {
            _transform.Translate(direction * 0.8f, Space.World);
        }
    }

    /// <summary>
    /// 设置指向箭头参数
    /// </summary>
    /// <param name="gameCamera">游戏相机</param>
    /// <param name="uiCamera">UI相机</param>
    /// <param name="targetAnchor">指向目标点</param>
    /// <returns></returns>
    public DirectionUI3D SetContent(Camera gameCamera, Camera uiCamera, Transform targetAnchor)
    {
        _gameCamera = gameCamera;
        _uiCamera = uiCamera;
        // targetAnchor is dereferenced here, so passing null throws.
        _targetAnchor = targetAnchor.transform;

        // ShowLabel(true) sets isInit, which LateUpdate needs before it does any work.
        ShowLabel(true);

        return this;
    }

    public void OnDestroy()
    {
    }
}
