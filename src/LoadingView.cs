/*
 * Runs the transition into a fight. Two door panels slide together along a curve, the fight scene
 * is built behind them, a four-piece indicator cycles while objects load, and the doors then slide
 * apart again. LoadingViewAction calls InitValue when the view opens and SetProgress on each
 * progress report. InitValue starts StartGameCor, which coordinates with Update and SetProgress
 * through _isLoading, _isTimer and _percent. HideCor runs once per load and then chooses a
 * teaching page, a character showcase or an immediate start. Each of these ends in CloseView.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine;
using UnityEngine.UI;

public class LoadingView : BaseView
{
	public Image image;

	public Transform leftDoor;

	public Transform rightDoor;

	public Transform leftDoorTarget;

	public Transform rightDoorTarget;

	/// <summary>
	/// Maps normalized time (0 to 1) to the lerp factor between the original and target door
	/// positions. The closing phase reads it forward and the opening phase reads it backward.
	/// </summary>
	public AnimationCurve doorCurve;

	/// <summary>
	/// Seconds for the doors to travel. StartGameCor divides by it, so it must be greater than
	/// zero.
	/// </summary>
	public float duration;

	public Transform real;

	public Transform firstNewTeachTrans;

	public Transform secondNewTeachTrans;

	public HButton firstNextBtn;

	public HButton secondNextBtn;

	public HButton firstbackBtn;

	public HButton secondBackBtn;

	public Text jiaoxueText;

	public Text title1Text;

	public Text zhujuecaozuoText;

	public Text shifangjinengText;

	public Text baoweishuijingText;

	public Text guyongshouweiText;

	public Text jiaoxue1Text;

	public Text title2Text;

	public Text qiehuanshouweiText;

	public Text qiehuanyingxiongText;

	public Text jihuoText;

	/// <summary>
	/// Becomes true one second after the scene is created. While it is true, a progress report
	/// above 0.98 runs HideCor, and HideCor clears it again.
	/// </summary>
	private bool _isTimer;

	/// <summary>
	/// Last reported load fraction. StartGameCor holds the doors closed until this reaches 0.98.
	/// </summary>
	private float _percent;

	private Vector3 _originalLeftDoorPosition;

	private Vector3 _originalRightDoorPosition;

	private float _time = 0.5f;

	/// <summary>
	/// Seconds since the last indicator step. It starts at 0.3, so the first frame with a nonzero
	/// deltaTime passes the &gt; 0.3 check and shows the first piece at once.
	/// </summary>
	private float _tick = 0.3f;

	private Transform _left1;

	private Transform _left2;

	private Transform _right1;

	private Transform _right2;

	private bool _isLoading;

	private const float _tickIntervel = 0.3f;

	/// <summary>
	/// Indicator pieces in display order: left1, right1, right2, left2.
	/// </summary>
	private List<Transform> _doorList = new List<Transform>();

	/// <summary>
	/// -1 means no piece is shown yet, so the first step has nothing to hide.
	/// </summary>
	private int _doorIndex = -1;

	private FinishHandler _finishHandler;

	public override void ViewBind()
	{
		base.ViewBind();
		RegisterAction(typeof(LoadingViewAction).Name);
	}

	public void InitValue()
	{
		_finishHandler = CharShowFinish;
		_percent = 0f;
		_isTimer = false;
		// On screens wider than 2:1, each door is widened to half the screen width. For example,
		// at 2400x1080 (ratio 2.22) each door becomes 1200 wide. Screen.width / 2 is integer
		// division.
		if ((float)Screen.width / (float)Screen.height > 2f)
		{
			RectTransform component = leftDoor.GetComponent<RectTransform>();
			Vector2 sizeDelta = component.sizeDelta;
			sizeDelta.x = Screen.width / 2;
			component.sizeDelta = sizeDelta;
			RectTransform component2 = rightDoor.GetComponent<RectTransform>();
			Vector2 sizeDelta2 = component2.sizeDelta;
			sizeDelta2.x = Screen.width / 2;
			component2.sizeDelta = sizeDelta2;
		}
		// Captured after resizing and before StartGameCor moves the doors. The opening phase lerps
		// back to these positions.
		_originalLeftDoorPosition = leftDoor.transform.position;
		_originalRightDoorPosition = rightDoor.transform.position;
		// Each door needs at least three children, because children 1 and 2 are the indicator
		// pieces.
		_left1 = leftDoor.transform.GetChild(1);
		_left2 = leftDoor.transform.GetChild(2);
		_right1 = rightDoor.transform.GetChild(1);
		_right2 = rightDoor.transform.GetChild(2);
		_doorList.Add(_left1);
		_doorList.Add(_right1);
		_doorList.Add(_right2);
		_doorList.Add(_left2);
		firstNewTeachTrans.gameObject.SetActive(false);
		secondNewTeachTrans.gameObject.SetActive(false);
		// Set back to false by CloseView.
		Main.GetSelfTeamManager().tapUI = true;
		jiaoxueText.text = TranslateConfig.GetLValue(2002);
		title1Text.text = TranslateConfig.GetLValue(2003);
		zhujuecaozuoText.text = TranslateConfig.GetLValue(2005);
		shifangjinengText.text = TranslateConfig.GetLValue(2007);
		baoweishuijingText.text = TranslateConfig.GetLValue(2004);
		guyongshouweiText.text = TranslateConfig.GetLValue(2006);
		jiaoxue1Text.text = TranslateConfig.GetLValue(2002);
		title2Text.text = TranslateConfig.GetLValue(2010);
		qiehuanshouweiText.text = TranslateConfig.GetLValue(2012);
		qiehuanyingxiongText.text = TranslateConfig.GetLValue(2011);
		jihuoText.text = TranslateConfig.GetLValue(2021);
		StartCoroutine(StartGameCor());
	}

	public void Update()
	{
		if (_isLoading)
		{
			_tick += Time.deltaTime;
			if (_tick > 0.3f)
			{
				_tick = 0f;
				// Hides the current piece, advances, and wraps around. With four pieces, index 3
				// becomes 4, which wraps to 0.
				if (_doorIndex >= 0 && _doorList.Count > _doorIndex)
				{
					_doorList[_doorIndex].gameObject.SetActive(false);
				}
				_doorIndex++;
				if (_doorList.Count <= _doorIndex)
				{
					_doorIndex = 0;
				}
				_doorList[_doorIndex].gameObject.SetActive(true);
			}
		}
	}

	public void SetProgress(float percent)
	{
		_percent = percent;
		// Reports arriving before _isTimer is set are only stored. StartGameCor picks them up
		// through its wait loop.
		if (percent > 0.98f && _isTimer)
		{
			HideCor();
		}
	}

	private IEnumerator StartGameCor()
	{
		float tick = 0f;
		// tick usually overshoots duration by part of a frame. The opening loop starts counting
		// down from that value.
		while (tick < duration)
		{
			tick += Time.deltaTime;
			float t = doorCurve.Evaluate(tick / duration);
			leftDoor.transform.position = Vector3.Lerp(_originalLeftDoorPosition, leftDoorTarget.transform.position, t);
			rightDoor.transform.position = Vector3.Lerp(_originalRightDoorPosition, rightDoorTarget.transform.position, t);
			yield return 0;
		}
		leftDoor.transform.position = leftDoorTarget.transform.position;
		rightDoor.transform.position = rightDoorTarget.transform.position;
		// The doors are fully closed here, so the scene swap below is hidden from view.
		// OnLeaveScene runs before RealStartGame builds the new scene.
		Main.GetNotificationManager().SendNotification("CloseGameView", true);
		Main.GetNotificationManager().SendNotification("OpenArmControlView");
		Main.GetNotificationManager().SendNotification("ResetShuijingValue");
		Main.GetEntityManager().OnLeaveScene();
		RealStartGame();
		_isLoading = true;
		// The one-second delay keeps early progress reports from triggering HideCor right after
		// the scene starts building.
		yield return new WaitForSeconds(1f);
		_isTimer = true;
		while (_percent < 0.98f)
		{
			yield return 0;
		}
		_isLoading = false;
		// Plays the door curve in reverse from the same tick, so the doors retrace their path back
		// out.
		while (tick > 0f)
		{
			tick -= Time.deltaTime;
			float t2 = doorCurve.Evaluate(tick / duration);
			leftDoor.transform.position = Vector3.Lerp(_originalLeftDoorPosition, leftDoorTarget.transform.position, t2);
			rightDoor.transform.position = Vector3.Lerp(_originalRightDoorPosition, rightDoorTarget.transform.position, t2);
			yield return 0;
		}
		leftDoor.transform.position = _originalLeftDoorPosition;
		rightDoor.transform.position = _originalRightDoorPosition;
		// Skipped when SetProgress already ran HideCor for this load.
		if (_isTimer)
		{
			HideCor();
		}
	}

	/// <summary>
	/// The load counters are reset first, so later progress reports start from zero. Clearing
	/// _isTimer makes it run once per load.
	/// </summary>
	private void HideCor()
	{
		_isTimer = false;
		MyGameManager.currentLoadedNumberStartFightScene = 0;
		MyGameManager.loadingObjectNumberStartFightScene = 0;
		// Until teach_3 is passed, two teaching pages are shown. Closing either page sends the
		// same notifications and closes the view, but this path never calls the enemy team's
		// StartGame.
		if (!Main.GetNewTeachManager().IsPass(NewTeachType.teach_3))
		{
			firstNewTeachTrans.gameObject.SetActive(true);
			firstNextBtn.onClickAction = ClickFirstNextBtn;
			secondNextBtn.onClickAction = delegate
			{
				Main.GetAudioManager().PlayAudio("audio/ui/new_teac_nextpage", false, Camera.main.transform);
				secondNewTeachTrans.gameObject.SetActive(false);
				StartCoroutine(CloseView());
				Main.GetNotificationManager().SendNotification("OpenJingshiViewAction");
				Main.GetNotificationManager().SendNotification("OpenTeachMoveView");
			};
			secondBackBtn.onClickAction = delegate
			{
				Main.GetAudioManager().PlayAudio("audio/ui/new_teac_nextpage", false, Camera.main.transform);
				secondNewTeachTrans.gameObject.SetActive(false);
				StartCoroutine(CloseView());
				Main.GetNotificationManager().SendNotification("OpenJingshiViewAction");
				Main.GetNotificationManager().SendNotification("OpenTeachMoveView");
			};
			firstbackBtn.onClickAction = delegate
			{
				Main.GetAudioManager().PlayAudio("audio/ui/new_teac_nextpage", false, Camera.main.transform);
				firstNewTeachTrans.gameObject.SetActive(false);
				StartCoroutine(CloseView());
				Main.GetNotificationManager().SendNotification("OpenJingshiViewAction");
				Main.GetNotificationManager().SendNotification("OpenTeachMoveView");
			};
			return;
		}
		// -1 means no character is introduced at this level, and the fight starts immediately.
		// Otherwise _finishHandler is handed over with OpenCharShowView, and CharShowFinish
		// performs the same start later.
		int num = IsShowChar();
		if (num == -1)
		{
			Main.GetNotificationManager().SendNotification("OpenJingshiViewAction");
			Main.GetEnemyTeamManager().StartGame();
			StartCoroutine(CloseView());
		}
		else
		{
			Main.GetNotificationManager().SendNotification("OpenCharShowView", num, _finishHandler);
		}
	}

	private void CharShowFinish()
	{
		Main.GetNotificationManager().SendNotification("OpenJingshiViewAction");
		Main.GetEnemyTeamManager().StartGame();
		StartCoroutine(CloseView());
	}

	private void ClickFirstNextBtn(HButton btn)
	{
		firstNewTeachTrans.gameObject.SetActive(false);
		secondNewTeachTrans.gameObject.SetActive(true);
		Main.GetAudioManager().PlayAudio("audio/ui/new_teac_nextpage", false, Camera.main.transform);
	}

	private int IsShowChar()
	{
		// Skips keys 100, 201, 300 and 400. Returns the first key, in the map's enumeration order,
		// whose unlockLevel + 1 equals the current fight level. For example, unlockLevel 4 matches
		// fight level 5.
		foreach (int key in CharacterInfoConfig.characterInfoMap.Keys)
		{
			if (key != 100 && key != 201 && key != 300 && key != 400)
			{
				CharacterInfoConfig characterInfoConfig = CharacterInfoConfig.GetCharacterInfoConfig(key);
				if (characterInfoConfig.unlockLevel + 1 == LevelManager.currentFightLevel)
				{
					return key;
				}
			}
		}
		return -1;
	}

	private void RealStartGame()
	{
		// Resets the drop values before the new scene is created, then empties loadedGuardList.
		MyGameManager.dropTianfushiType = -1;
		MyGameManager.dropXunzhang = 0;
		Main.GetSelfTeamManager().CreateZhujueAndShuijingAndScene();
		SlotEntity.loadedGuardList.Clear();
	}

	private IEnumerator CloseView()
	{
		// tapUI is cleared immediately, but the view stays visible for one more second before it
		// is hidden.
		Main.GetSelfTeamManager().tapUI = false;
		yield return new WaitForSeconds(1f);
		Main.GetUIManager().HidePersistentView("LoadingView");
	}
}
