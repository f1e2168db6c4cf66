/*
 * Renders the Camera on this GameObject into an offscreen 1920x1080 texture and passes the result
 * straight to a caller's callback. Awake stores the newest instance in a static field, and
 * GetInstance returns it. TakePhoto calls CaptureCamera, which points the camera at a temporary
 * RenderTexture, renders it by hand, reads the pixels into a Texture2D, and then restores the
 * camera's target and clear flags.
 */
using System;
using UnityEngine;

public class TakePhotoCom : MonoBehaviour {

    public bool takePhoto = false;

    private static TakePhotoCom _instance;
	private System.Action<Texture2D> _callback;

	public static TakePhotoCom GetInstance()
	{
		return _instance;
	}
    public void Awake()
    {
        _instance = this;
    }

	public void TakePhoto(System.Action<Texture2D> callback)
	{
        takePhoto = true;
        _callback = callback;
		Texture2D tmpScreenshotTex = CaptureCamera(GetComponent<Camera>(), new Rect(0, 0, 1920, 1080));
        _callback(tmpScreenshotTex);
        _callback = null;
	}

	private Texture2D CaptureCamera(Camera camera, Rect rect)
	{
		//创建一个RenderTexture对象  
		RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);
		//临时设置相关相机的targetTexture为rt, 并手动渲染相关相机  
		CameraClearFlags originFlag = camera.clearFlags;
		camera.clearFlags = CameraClearFlags.Color;
		camera.targetTexture = rt;
		camera.Render();
        //激活RenderTexture为当前ActiveRenderTexture  
        RenderTexture.active = rt;
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        // ReadPixels copies from the currently active RenderTexture, so it has to run after
        // RenderTexture.active is set to rt.
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        //重置相关参数，以使用camera继续在屏幕上显示  
        camera.targetTexture = null;
        RenderTexture.active = null;
		 GameObject.Destroy(rt);
		//恢复相关相机的渲染设置  
		camera.clearFlags = originFlag;
		return screenShot;
	}
}
