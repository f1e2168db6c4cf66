/*
 * Plays a scripted dialogue: for each StoryItem it shows the speaker's portrait and name, types
 * the text one character every 0.1 s, then waits up to 5 s before the next item. nextBtn and the
 * coroutine share two flags. A tap while typing sets _finishCurrent so the full line appears at
 * once, and a tap while waiting sets _toNext to advance early. After the last item it sends
 * CloseStoryView and invokes the finish callback once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// isEnemy decides where characterType is looked up: in the enemy config and monster portrait map,
/// or in the character config and player portrait map.
/// </summary>
public class StoryItem{
	public bool isEnemy;
	public int characterType;
	public string content;
}

public class StoryView : BaseView {

	public HButton nextBtn;

	public GameObject pc_Icon;
	public GameObject pc_dilong_Icon;
	public GameObject pc_tianlong_Icon;

	public GameObject shooter_Icon;
	public GameObject sniper_Icon;
	public GameObject master_Icon;
	public GameObject zhaohuanshi_Icon;

	public GameObject yuanguwuling_Icon;
	public GameObject longqishi_Icon;
	public GameObject qilongfashi_Icon;

	public GameObject lieren_Icon;

	public GameObject fengmoBoss;
	public GameObject bingmoBoss;
	public GameObject huomoBoss;
	public GameObject tumoBoss;

	public Text contentCharacter;

	public Text contentEnemy;


	/// <summary>
	/// Running while text is being typed and Waiting once the full line shows; this decides what a
	/// nextBtn tap does.
	/// </summary>
	public enum InfoType{
		None = 0,
		Running = 1,
		Waiting = 2
	}
	private bool _toNext;
	private bool _finishCurrent;
	private InfoType _infoType;
	private StoryFinishHandler _finishCallback;

	private Dictionary<int, GameObject> typeToGoMap = new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> monsterTypeToGoMap = new Dictionary<int, GameObject>();

	private GameObject _currentGo;

	public void InitValue(List<StoryItem> contentsR, StoryFinishHandler finishCallback){

		// The maps are filled only once because Dictionary.Add throws on a duplicate key when
		// InitValue runs again.
		if(typeToGoMap.Count == 0){
			typeToGoMap.Add(100, pc_Icon);
			typeToGoMap.Add(101, pc_dilong_Icon);
			typeToGoMap.Add(102, pc_tianlong_Icon);

			typeToGoMap.Add(200, shooter_Icon);
			typeToGoMap.Add(201, sniper_Icon);

			typeToGoMap.Add(300, master_Icon);
			typeToGoMap.Add(301, zhaohuanshi_Icon);

			typeToGoMap.Add(400, lieren_Icon);
			typeToGoMap.Add(401, longqishi_Icon);

			typeToGoMap.Add(500, yuanguwuling_Icon);
			typeToGoMap.Add(501, qilongfashi_Icon);
		}

		// An enemy item's characterType must be 15, 26, 36 or 50, otherwise the map lookup in
		// ShowContent throws.
		if(monsterTypeToGoMap.Count == 0){
			monsterTypeToGoMap.Add(15, fengmoBoss);
			monsterTypeToGoMap.Add(26, huomoBoss);
			monsterTypeToGoMap.Add(36, bingmoBoss);
			monsterTypeToGoMap.Add(50, tumoBoss);
		}

		_finishCallback = finishCallback;

		nextBtn.onClickAction = delegate(HButton a){
			if(_infoType == InfoType.Running)
				_finishCurrent = true;
			else if(_infoType == InfoType.Waiting)
				_toNext = true;
		};
		StartCoroutine(ShowContent(contentsR));
	}

	public void Close(){

	}

	/// <summary>
	/// Traced example: with no taps, a four-character line takes 0.4 s to type, then stays for 5 s
	/// or until a tap.
	/// </summary>
	IEnumerator ShowContent(List<StoryItem> infos){

		int count = 0;
		for(int i = 0; i < infos.Count; i++){
			StoryItem info = infos[i];
			string cName = string.Empty;
			if(info.isEnemy){
				EnemyLevelPropertyConfig config = EnemyLevelPropertyConfig.GetConfig(info.characterType);
				cName = TranslateConfig.GetLValue(config.nameTranslateID) + "：";
				contentCharacter.gameObject.SetActive(false);
				contentEnemy.gameObject.SetActive(true);
				contentEnemy.text = cName;
				// Hiding the previous portrait keeps only the current speaker visible.
				if(_currentGo != null)
					_currentGo.gameObject.SetActive(false);
				
				monsterTypeToGoMap[info.characterType].gameObject.SetActive(true);
				_currentGo = monsterTypeToGoMap[info.characterType];
			}
			else{
				CharacterInfoConfig config = CharacterInfoConfig.GetCharacterInfoConfig(info.characterType);
				cName = TranslateConfig.GetLValue(config.realnNameTranslateID) + "：";
				contentCharacter.text = cName;
				contentCharacter.gameObject.SetActive(true);
				contentEnemy.gameObject.SetActive(false);
				if(_currentGo != null)
					_currentGo.gameObject.SetActive(false);

				typeToGoMap[info.characterType].gameObject.SetActive(true);
				_currentGo = typeToGoMap[info.characterType];
			}
			contentEnemy.text = cName;
			string content = info.content;
			_infoType = InfoType.Running;
			count = 0;
			while(count < content.Length){
				// The flag is checked before each character, so a tap ends typing at the next step
				// and the full text is written just after the loop.
				if(_finishCurrent){
					_infoType = InfoType.Waiting;
					_finishCurrent = false;
					break;
				}
				if(info.isEnemy)
					contentEnemy.text += content[count];
				else
					contentCharacter.text += content[count];
				count++;
				yield return new WaitForSeconds(0.1f);
			}
			// Writing the name plus the full content covers both a skipped line and a completed
			// one.
			if(info.isEnemy)
				contentEnemy.text = cName + content;
			else
				contentCharacter.text = cName + content;
			float tick = 0f;
			_infoType = InfoType.Waiting;
			while(tick < 5f){
				tick += Time.deltaTime;
				if(_toNext){
					_toNext = false;
					break;
				}

				yield return null;
			}
		}

		// An empty list closes the view at once and still runs the callback; clearing the callback
		// stops it from running a second time.
		Main.GetNotificationManager().SendNotification("CloseStoryView");
		if(_finishCallback != null){
			_finishCallback();
			_finishCallback = null;
		}
	}

	public override void ViewBind ()
	{
		base.ViewBind ();
		RegisterAction(typeof(StoryViewAction).Name);
	}
}
