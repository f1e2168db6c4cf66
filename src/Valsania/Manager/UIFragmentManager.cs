/*
 * Lazily created singleton that shatters a snapshot of the UI. Construction looks up MainCanvas,
 * UICamera, Root/UIFragment and its sibling Quad, and records each piece's local pose, so those
 * objects must exist when Get is first called. StartBreak captures the UI camera into a texture,
 * puts it on each piece and explodes the FracturedObject. Five seconds later ResetPieces returns
 * the pieces to their recorded poses. Coroutines run on Main.GetInstance().
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Valsania.Manager
{
	public class UIFragmentManager
	{
		private Transform UIFragmentTrans;
		private GameObject quadObj;
		private bool isInited;
		private FracturedObject _fracturedObject;
		/// <summary>
		/// The three piece lists are index-aligned: entry i of each list belongs to the same child.
		/// </summary>
		private List<Transform> piecesTransList = new List<Transform>();
		private List<Vector3> piecesPosList = new List<Vector3> ();
		private List<Vector3> piecesRotationList = new List<Vector3> ();
		private static UIFragmentManager _instance;
		private Camera _UICamera;

		private Coroutine _cor;
		private Texture2D _captureTex;
		private bool isReseted = true;
		public UIFragmentManager ()
		{
			UIFragmentManagerInit ();
		}

		public static UIFragmentManager Get ()
		{
			if (_instance == null) {
				_instance = new UIFragmentManager ();
			}
			return _instance;
		}

		public void UIFragmentManagerInit()
		{
			if (isInited) {
				return;
			}
			GameObject go = GameObject.Find ("MainCanvas");
			_UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
			GameObject obj = go.transform.Find("Root/UIFragment").gameObject;
			_fracturedObject = obj.GetComponent<FracturedObject>();
			UIFragmentTrans = obj.transform;
			quadObj = UIFragmentTrans.parent.Find("Quad").gameObject;
			for (int i = 0; i < UIFragmentTrans.childCount; i++) {
				var t = UIFragmentTrans.GetChild (i);
				piecesTransList.Add (t);
				piecesRotationList.Add (t.localEulerAngles);
				piecesPosList.Add (t.localPosition);
				Rigidbody ri = t.GetComponent<Rigidbody>();
				if(ri != null)
				{
					ri.velocity = Vector3.zero;
				}
			}
		}
		public void StartBreak()
		{

			// A break that has not yet reset is reset first. Its coroutine is then stopped so that
			// its pending reset cannot fire in the middle of the new break.
			if (!isReseted) {
				ResetPieces ();
			}
			if(_cor != null)
			{
				Main.GetInstance().StopCoroutine(_cor);
			}
			_cor = Main.GetInstance ().StartCoroutine (StartBreakCor ());
		}



		IEnumerator StartBreakCor()
		{
			// Destroys the previous capture before replacing it, so only one screenshot texture is
			// held at a time.
			if (_captureTex != null) {
				GameObject.Destroy (_captureTex);
			}
			Texture2D rt = CaptureCamera (_UICamera, new Rect (0, 0, 1920, 1080));
			_captureTex = rt;
			UIFragmentTrans.gameObject.SetActive (true);
			for (int i = 0; i < piecesTransList.Count; i++) {
				Renderer ren = piecesTransList [i].GetComponent<Renderer> ();
				if (ren != null) {
					// Going through Renderer.material gives each piece its own material instance
					// instead of changing the shared one.
					ren.material.mainTexture = rt;
				}
			}
			_fracturedObject.Explode (_fracturedObject.transform.position, 60, 3000, true, true, true, false);
			isReseted = false;
			yield return new WaitForSeconds (5);
			ResetPieces ();
		}

		public void ResetPieces()
		{
			_fracturedObject.ResetChunks ();
			UIFragmentTrans.GetComponentInChildren<ExplosionSource>().enabled = false;
			UIFragmentTrans.gameObject.SetActive (false);
			for (int i = 0; i < piecesTransList.Count; i++) {
				// Each piece is put back under UIFragment and made kinematic, so physics no longer
				// moves it once its pose is restored.
				piecesTransList [i].SetParent (UIFragmentTrans);
				piecesTransList [i].localPosition = piecesPosList [i];
				piecesTransList [i].localEulerAngles = piecesRotationList [i];
				Rigidbody ri = piecesTransList [i].GetComponent<Rigidbody> ();
				if (ri != null) {
					ri.isKinematic = true;
				}
			}
			isReseted = true;
		}
		/// <summary>
		/// Renders the camera once into a temporary RenderTexture cleared to a solid colour, then
		/// reads rect from it. ReadPixels reads the active render target, so RenderTexture.active
		/// must be set first. Afterwards the camera's target texture, its clear flags and the
		/// active target are restored so the camera draws normally again.
		/// </summary>
		private Texture2D CaptureCamera(Camera camera, Rect rect)  
		{  
			RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 0);  
			CameraClearFlags tempClear = camera.clearFlags;
			camera.clearFlags = CameraClearFlags.SolidColor;
			camera.targetTexture = rt;  
			camera.Render();  
			RenderTexture.active = rt;  

			Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);  
			screenShot.ReadPixels(rect, 0, 0);
			screenShot.Apply();  

			camera.targetTexture = null;  
			RenderTexture.active = null;  
			GameObject.Destroy(rt);  
			camera.clearFlags = tempClear;
			return screenShot;
		}  
	}
}
