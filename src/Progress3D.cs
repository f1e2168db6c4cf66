/*
 * Keeps a bar's UI object over a world anchor: SetContent stores the cameras, anchor and optional
 * offset and activates the object, and each LateUpdate projects anchor plus offset through the
 * game camera into the UI camera's space, saving the local result in _uiPosition. Start works as
 * in Label3D, running once and hiding the object only if nothing has shown it first.
 */
using UnityEngine;

public class Progress3D : MonoBehaviour
{
	public Vector3 _offset = Vector3.zero;
	private Transform _transform;
	public Transform _targetAnchor;
	public Camera _gameCamera;
	public Camera _uiCamera;
	private Vector3 _targetPosition;
	public Vector3 _uiPosition;
	public bool isInit;
	private bool isStart;

	private void Awake()
	{
		this._transform = base.transform;
	}

	private void Start()
	{
		if (this.isStart)
		{
			return;
		}
		this.isStart = true;
		this.ShowLabel(false);
	}

	public void ShowLabel(bool isShow)
	{
		this.Start();
		this.isInit = isShow;
		if (!this.isInit)
		{
			base.gameObject.SetActive(false);
		}
		else
		{
			base.gameObject.SetActive(true);
		}
	}

	private void LateUpdate()
	{
		if (!this.isInit || this._gameCamera == null || this._targetAnchor == null)
		{
			return;
		}
		if (this._gameCamera == null)
		{
			global::UnityEngine.Debug.LogError("the gameCamera is null");
			return;
		}
		if (this._uiCamera == null)
		{
			global::UnityEngine.Debug.LogError("the uiCamera is null");
			return;
		}
		this._targetPosition = this._targetAnchor.position;
		Vector3 viewportPoint = this._gameCamera.WorldToViewportPoint(this._targetPosition + this._offset);
		this._transform.position = this._uiCamera.ViewportToWorldPoint(viewportPoint);
		// A negative world z after projection parks the bar at local (3000, 0, 0) instead;
		// otherwise only local z is flattened to 0, with no rounding, unlike Label3D.
		if (this._transform.position.z >= 0f)
		{
			viewportPoint = this._transform.localPosition;
			viewportPoint.x = viewportPoint.x;
			viewportPoint.y = viewportPoint.y;
			viewportPoint.z = 0f;
			this._transform.localPosition = viewportPoint;
		}
		else
		{
			this._transform.localPosition = new Vector3(3000f, 0f, 0f);
		}
		this._uiPosition = this._transform.localPosition;
	}

	public void SetContent(ELabel3DType labelType, Camera gameCamera, Camera uiCamera, Transform targetAnchor)
	{
		this._gameCamera = gameCamera;
		this._uiCamera = uiCamera;
		this._targetAnchor = targetAnchor.transform;
		this.ShowLabel(true);
	}

	public void SetContent(ELabel3DType labelType, Camera gameCamera, Camera uiCamera, Transform targetAnchor, Vector3 offset)
	{
		this._offset = offset;
		this.SetContent(labelType, gameCamera, uiCamera, targetAnchor);
	}

	public void OnDestroy()
	{
	}
}
