/*
 * Static factory for overlays drawn by the UI camera over scene objects. Awake records this
 * GameObject as the parent for every overlay, finds the UI camera and loads the prefabs, so it
 * must run before any Show method. Show3DLabel takes a pooled label, builds its text per label
 * type and hands it to Label3D, which recycles it later. ShowProgress keeps one bar per id in
 * _progressDict, updating it on each call and recycling it once its value reaches about zero.
 * Direction markers and the pickup bar are instantiated anew on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Label3DManager : MonoBehaviour
{
	public static GameObject go;
	public static Camera _gameCamera;
	public static Camera _uiCamera;
	/// <summary>
	/// Maps a caller's id to its live bar; an entry exists from the first ShowProgress call with a
	/// positive value until a call at or below Mathf.Epsilon or Clear3DProgress.
	/// </summary>
	public static Dictionary<long, GameObject> _progressDict = new Dictionary<long, GameObject>();
	public static ListPrefabCache _bloodProgressMonsterPrefabCache = new ListPrefabCache();
	public static ListPrefabCache _bloodProgressHeroPrefabPrefabCache = new ListPrefabCache();
	public static GameObject bloodLabelPrefab;
	public static GameObject bloodProgressMonsterPrefab;
	public static GameObject pickupProgressPrefab;
	public static GameObject bloodProgressHeroPrefab;
	/// <summary>
	/// Reused by every Show3DLabel call, which empties it first.
	/// </summary>
	private static StringBuilder _builder = new StringBuilder();
	public static ListPrefabCache _labelPosCache = new ListPrefabCache();
	public static ListPrefabCache _unityHeadLabelPrefabCache = new ListPrefabCache();
	public static ListPrefabCache _bloodLabelPrefabPrefabCache = new ListPrefabCache();
	public static GameObject unityHeadLabelPrefab;
	public static GameObject directionUIPrefab;
	public static GameObject directionUIGoPrefab;
	public GameObject labelPrefab;

	private void Awake()
	{
		Label3DManager.go = base.gameObject;
		// Throws if no object named NGUICamera exists when this runs.
		Label3DManager._uiCamera = GameObject.Find("NGUICamera").GetComponent<Camera>();
		Label3DManager.bloodLabelPrefab = (GameObject)Resources.Load("UI/CameraLabel/3DLabelTemplate");
		Label3DManager.bloodProgressMonsterPrefab = (GameObject)Resources.Load("UI/CameraLabel/3DBloodProgressMonsterPrefab");
		Label3DManager.bloodProgressHeroPrefab = (GameObject)Resources.Load("UI/CameraLabel/3DBloodProgressHeroPrefab");
		Label3DManager.unityHeadLabelPrefab = (GameObject)Resources.Load("UI/CameraLabel/3DUnityLabelTemplate");
		Label3DManager.pickupProgressPrefab = (GameObject)Resources.Load("UI/CameraLabel/2DPickupProgressPrefab");
		Label3DManager.directionUIPrefab = (GameObject)Resources.Load("UI/CameraLabel/DirectionUI3D");
		Label3DManager.directionUIGoPrefab = (GameObject)Resources.Load("UI/CameraLabel/DirectionUIGo3D");
	}

	/// <summary>
	/// Never finishes by itself: once a second it looks up Camera11 and, when found, stores its
	/// Camera in _gameCamera.
	/// </summary>
	public IEnumerator TestWaitforShowLabel()
	{
		GameObject positionObj = GameObject.Find("DiXing_h");
		GameObject label = null;
		GameObject dixingObj = GameObject.Find("DiXing_h");
		for (;;)
		{
			yield return new WaitForSeconds(1f);
			GameObject camera = GameObject.Find("Camera11");
			if (camera != null)
			{
				Label3DManager._gameCamera = GameObject.Find("Camera11").GetComponent<Camera>();
			}
		}
	}

	/// <summary>
	/// Only PickUp produces an object; any other type returns null. The bar is a fresh instance,
	/// not pooled, parented under go.
	/// </summary>
	public static GameObject Show2dProgress(EProgress3DType proType, float durtime)
	{
		GameObject gameObject = null;
		if (proType != EProgress3DType.PickUp)
		{
			return gameObject;
		}
		gameObject = UnityEngine.Object.Instantiate<GameObject>(Label3DManager.pickupProgressPrefab);
		Progress2D component = gameObject.GetComponent<Progress2D>();
		component.SetContentAutoProgress(durtime);
		Horizon.Util.AddChild(Label3DManager.go, gameObject);
		return gameObject;
	}

	public static GameObject ShowProgress(long progressId, EProgress3DType proType, Camera game3DCamera, GameObject positionObj, Vector3 offset, float content, string playerName = "斗罗kerd", string titleName = "", EHeroType heroType = EHeroType.douluo01)
	{
		// Forwards to the other overload, which takes heroType before titleName.
		return Label3DManager.ShowProgress(progressId, proType, game3DCamera, positionObj, offset, content, playerName, heroType, titleName);
	}

	public static GameObject ShowProgress(long progressId, EProgress3DType proType, Camera game3DCamera, GameObject positionObj, Vector3 offset, float content, string playerName = "斗罗kerd", EHeroType heroType = EHeroType.douluo01, string titleName = "")
	{
		GameObject gameObject;
		// A value at or below Mathf.Epsilon removes the bar for this id: it goes back to the pool
		// whose word (Monster or Hero) its name contains, or is destroyed, and null is returned;
		// an unknown id just returns null.
		if (content <= Mathf.Epsilon)
		{
			if (Label3DManager._progressDict.ContainsKey(progressId))
			{
				GameObject gameObject2 = Label3DManager._progressDict[progressId];
				if (gameObject2.name.Contains("Monster"))
				{
					Label3DManager._bloodProgressMonsterPrefabCache.RecycleToCache(gameObject2);
				}
				else if (gameObject2.name.Contains("Hero"))
				{
					Label3DManager._bloodProgressHeroPrefabPrefabCache.RecycleToCache(gameObject2);
				}
				else
				{
					UnityEngine.Object.Destroy(gameObject2);
				}
				Label3DManager._progressDict.Remove(progressId);
			}
			return null;
		}
		if (!Label3DManager._progressDict.ContainsKey(progressId))
		{
			// Only MonsterBoss uses the monster prefab; every other type, NPC included, gets the
			// hero prefab. Later calls for the same id reuse this object whatever type they pass.
			if (proType == EProgress3DType.MonsterBoss)
			{
				gameObject = Label3DManager._bloodProgressMonsterPrefabCache.GetFromCacheWithoutIndex(Label3DManager.bloodProgressMonsterPrefab);
			}
			else
			{
				gameObject = Label3DManager._bloodProgressHeroPrefabPrefabCache.GetFromCacheWithoutIndex(Label3DManager.bloodProgressHeroPrefab);
			}
			Horizon.Util.AddChild(Label3DManager.go, gameObject);
			Label3DManager._progressDict.Add(progressId, gameObject);
		}
		else
		{
			gameObject = Label3DManager._progressDict[progressId];
		}
		Progress3D componentInChildren = gameObject.GetComponentInChildren<Progress3D>();
		UISlider componentInChildren2 = gameObject.GetComponentInChildren<UISlider>();
		// content sets the slider directly, so it belongs in UISlider's 0–1 range, e.g. 0.25 for a
		// quarter-full bar.
		componentInChildren2.value = content;
		// Player types show the bar and the name, hide the title and put the name at local y 33.
		if (proType == EProgress3DType.Player || proType == EProgress3DType.PlayerGreen || proType == EProgress3DType.PlayerPurple || proType == EProgress3DType.PlayerRed || proType == EProgress3DType.PlayerBlue)
		{
			Transform transform = gameObject.transform.Find("NameLabel");
			if (transform != null)
			{
				UILabel component = transform.GetComponent<UILabel>();
				component.text = playerName;
			}
			Transform transform2 = gameObject.transform.Find("Backdrop");
			transform2.gameObject.SetActive(true);
			Transform transform3 = gameObject.transform.Find("Progress");
			transform3.gameObject.SetActive(true);
			Transform transform4 = gameObject.transform.Find("TitleLabel");
			transform4.gameObject.SetActive(false);
			transform.transform.localPosition = new Vector3(transform.transform.localPosition.x, 33f, transform.transform.localPosition.z);
			UISprite component2 = transform3.GetComponent<UISprite>();
			// Plain Player leaves the sprite as it is, so a reused bar keeps whichever colour an
			// earlier call set.
			if (proType == EProgress3DType.PlayerGreen)
			{
				component2.spriteName = "common_blood_bg01";
			}
			else if (proType == EProgress3DType.PlayerPurple)
			{
				component2.spriteName = "common_blood_bg07";
			}
			else if (proType == EProgress3DType.PlayerRed)
			{
				component2.spriteName = "common_blood_bg06";
			}
			else if (proType == EProgress3DType.PlayerBlue)
			{
				component2.spriteName = "common_blood_bg05";
			}
		}
		else if (proType == EProgress3DType.NPC)
		{
			Transform transform5 = gameObject.transform.Find("NameLabel");
			if (transform5 != null)
			{
				UILabel component3 = transform5.GetComponent<UILabel>();
				component3.text = playerName;
			}
			// NPC shows no bar: the title takes y 33 and the name drops to y 0 beneath it.
			Transform transform6 = gameObject.transform.Find("Backdrop");
			transform6.gameObject.SetActive(false);
			Transform transform7 = gameObject.transform.Find("Progress");
			transform7.gameObject.SetActive(false);
			Transform transform8 = gameObject.transform.Find("TitleLabel");
			transform8.gameObject.SetActive(true);
			if (transform8 != null)
			{
				UILabel component4 = transform8.GetComponent<UILabel>();
				component4.text = titleName;
			}
			transform8.transform.localPosition = new Vector3(transform8.transform.localPosition.x, 33f, transform8.transform.localPosition.z);
			transform5.transform.localPosition = new Vector3(transform5.transform.localPosition.x, 0f, transform5.transform.localPosition.z);
		}
		else if (proType == EProgress3DType.MonsterBoss)
		{
			Transform transform9 = gameObject.transform.Find("NameLabel");
			if (transform9 != null)
			{
				UILabel component5 = transform9.GetComponent<UILabel>();
				component5.text = playerName;
			}
		}
		// From here Progress3D tracks positionObj each frame, using the shared UI camera rather
		// than a per-call one.
		componentInChildren.SetContent(ELabel3DType.bloodLabel, game3DCamera, Label3DManager._uiCamera, positionObj.transform, offset);
		return gameObject;
	}

	public static GameObject Show3DLabel(ELabel3DType labelType, Camera game3DCamera, GameObject positionObj, Vector3 offset, string content, Color labelColor)
	{
		Label3DManager._builder.Length = 0;
		GameObject gameObject = null;
		// The names set here are what Label3D.comp matches when choosing a pool.
		if (labelType == ELabel3DType.headLabel)
		{
			gameObject = Label3DManager._unityHeadLabelPrefabCache.GetFromCacheWithoutIndex(Label3DManager.unityHeadLabelPrefab);
			gameObject.SetActive(true);
			gameObject.name = "HeadLabel";
		}
		else
		{
			gameObject = Label3DManager._bloodLabelPrefabPrefabCache.GetFromCacheWithoutIndex(Label3DManager.bloodLabelPrefab);
			gameObject.SetActive(true);
			gameObject.name = "BloodLabel";
		}
		Horizon.Util.AddChild(Label3DManager.go, gameObject);
		UILabel componentInChildren = gameObject.GetComponentInChildren<UILabel>();
		// The + and $ prefixes are appended unshifted, before the content characters.
		if (labelType == ELabel3DType.recoveryBloodLabel)
		{
			Label3DManager._builder.Append("+");
		}
		if (labelType == ELabel3DType.critBloodLabel)
		{
			Label3DManager._builder.Append("$");
		}
		// Hero types shift each character code by that of '1' (49): '0' (48) becomes code 97 and
		// '9' (57) becomes 106.
		if (labelType == ELabel3DType.heroBloodLabel || labelType == ELabel3DType.heroReduceProperty)
		{
			for (int i = 0; i < content.Length; i++)
			{
				char c = (char)(content[i] + '1');
				// Font size and spacing are set inside the loops, so an empty content leaves them
				// as the pooled label last had them.
				componentInChildren.fontSize = 28;
				componentInChildren.spacingX = -10;
				Label3DManager._builder.Append(c);
			}
		}
		else if (labelType == ELabel3DType.monsterBloodLabel || labelType == ELabel3DType.monsterReduceProperty)
		{
			for (int j = 0; j < content.Length; j++)
			{
				char c2 = content[j];
				Label3DManager._builder.Append(c2);
				componentInChildren.fontSize = 28;
				componentInChildren.spacingX = -10;
			}
		}
		else if (labelType == ELabel3DType.critBloodLabel || labelType == ELabel3DType.monsterAddProperty)
		{
			for (int k = 0; k < content.Length; k++)
			{
				// Shifted by 17 here: '0' (48) becomes code 65.
				char c3 = (char)(content[k] + '\u0011');
				Label3DManager._builder.Append(c3);
				componentInChildren.fontSize = 28;
				componentInChildren.spacingX = -16;
			}
		}
		else if (labelType == ELabel3DType.recoveryBloodLabel || labelType == ELabel3DType.heroAddProperty)
		{
			for (int l = 0; l < content.Length; l++)
			{
				// Shifted by the code of ';' (59): '0' (48) becomes code 107.
				char c4 = (char)(content[l] + ';');
				Label3DManager._builder.Append(c4);
				componentInChildren.fontSize = 28;
				componentInChildren.spacingX = -10;
			}
		}
		else if (labelType == ELabel3DType.missLabel)
		{
			// missLabel ignores content and shows a single '-'.
			char c5 = '-';
			Label3DManager._builder.Append(c5);
			componentInChildren.fontSize = 28;
			componentInChildren.spacingX = -10;
		}
		else
		{
			// Other types, headLabel included, copy content unchanged and keep the label's current
			// font settings.
			for (int m = 0; m < content.Length; m++)
			{
				char c6 = content[m];
				Label3DManager._builder.Append(c6);
			}
		}
		componentInChildren.text = Label3DManager._builder.ToString();
		componentInChildren.color = labelColor;
		Label3D component = gameObject.GetComponent<Label3D>();
		// With no positionObj, SetContent is skipped: the label stays active but unpositioned, and
		// no animation starts to recycle it.
		if (positionObj != null)
		{
			component.SetContent(labelType, game3DCamera, Label3DManager._uiCamera, positionObj.transform, offset);
		}
		return gameObject;
	}

	public static DirectionUI3D ShowDirectionUI(Camera gameCamera, Transform targetAnchor)
	{
		// A new instance on each call; nothing here keeps a reference, so the returned component
		// belongs to the caller.
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(Label3DManager.directionUIPrefab);
		Horizon.Util.AddChild(Label3DManager.go, gameObject);
		DirectionUI3D component = gameObject.GetComponent<DirectionUI3D>();
		component.SetContent(gameCamera, Label3DManager._uiCamera, targetAnchor);
		return component;
	}

	public static DirectionUI3D ShowDirectionGoUI(Camera gameCamera, Transform targetAnchor)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(Label3DManager.directionUIGoPrefab);
		Horizon.Util.AddChild(Label3DManager.go, gameObject);
		DirectionUI3D component = gameObject.GetComponent<DirectionUI3D>();
		component.SetContent(gameCamera, Label3DManager._uiCamera, targetAnchor);
		return component;
	}

	public static void Clear3DProgress()
	{
		// Recycles or destroys every tracked bar the same way as the zero-value path of
		// ShowProgress; the dictionary is cleared only after the loop, since changing it during
		// foreach would throw.
		foreach (GameObject gameObject in Label3DManager._progressDict.Values)
		{
			if (gameObject.name.Contains("Monster"))
			{
				Label3DManager._bloodProgressMonsterPrefabCache.RecycleToCache(gameObject);
			}
			else if (gameObject.name.Contains("Hero"))
			{
				Label3DManager._bloodProgressHeroPrefabPrefabCache.RecycleToCache(gameObject);
			}
			else
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
		Label3DManager._progressDict.Clear();
	}
}
