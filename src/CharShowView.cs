/*
 * Fills a popup for one character. Given a character type and a completion callback, InitValue
 * shows that type's icon, its translated name, description and teaching texts, and the stats for
 * the player's current level of it. The OK button runs the callback, hides the icon and sends
 * "CloseCharShowView". CharShowViewAction handles that notification by hiding the persistent view,
 * and ViewBind registers that action so its notifications reach this view.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharShowView : BaseView
{
    public Text teachTitle;
    public Text teachContent;
    public Text nameText;
    public Text contentText;

    public Text hpText;
    public Text magicText;
    public Text physicText;
    public Text magicDefText;
    public Text physicDefText;
    public Text attackSpeedText;
    public Text critText;

    public HButton okBtn;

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

    /// <summary>
    /// Icon shown by the last InitValue. The next call hides it first, so only one icon is visible
    /// at a time.
    /// </summary>
    private GameObject _currentGo;
    /// <summary>
    /// Maps a type id to its icon object and is filled on the first InitValue; for example 101 maps
    /// to pc_dilong_Icon and 500 to yuanguwuling_Icon.
    /// </summary>
    private Dictionary<int, GameObject> _typeToGoMap = new Dictionary<int, GameObject>();

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(CharShowViewAction).Name);
    }

    public void InitValue(int type, FinishHandler finishCallback)
    {
        Debug.LogError("type : " + type);
        // Because the map is filled only while empty, opening the popup again does not make Add
        // throw on keys that are already there.
        if (_typeToGoMap.Count == 0)
        {
            _typeToGoMap.Add(100, pc_Icon);
            _typeToGoMap.Add(101, pc_dilong_Icon);
            _typeToGoMap.Add(102, pc_tianlong_Icon);
            _typeToGoMap.Add(200, shooter_Icon);
            _typeToGoMap.Add(201, sniper_Icon);
            _typeToGoMap.Add(300, master_Icon);
            _typeToGoMap.Add(301, zhaohuanshi_Icon);
            _typeToGoMap.Add(400, lieren_Icon);
            _typeToGoMap.Add(401, longqishi_Icon);
            _typeToGoMap.Add(500, yuanguwuling_Icon);
            _typeToGoMap.Add(501, qilongfashi_Icon);
        }
        if(_currentGo != null)
        {
            _currentGo.SetActive(false);
        }
        // A type that is not in the map shows no icon, and _currentGo keeps pointing at the icon
        // that was just hidden.
        if (_typeToGoMap.ContainsKey(type))
        {
            _currentGo = _typeToGoMap[type];
            _typeToGoMap[type].gameObject.SetActive(true);
        }
        teachTitle.text = TranslateConfig.GetLValue(2002);
        teachContent.text = TranslateConfig.GetLValue(2022);
        // Stats come from the level-property row for this type at the player's current level, so
        // type 200 at level 3 reads row (200, 3).
        int level = Main.GetGameManager().GetLevel(type);

        CharacterInfoConfig infoConfig = CharacterInfoConfig.GetCharacterInfoConfig(type);
        CharacterLevelPropertyConfig config = CharacterLevelPropertyConfig.GetConfig(type, level);

        nameText.text = TranslateConfig.GetLValue(infoConfig.nameTranslateID);
        contentText.text = TranslateConfig.GetLValue(infoConfig.contentTranslateID);
        hpText.text = config.hp.ToString();
        // Magic characters show the magic attack row and hide the physical one. Each row's parent
        // object is toggled, so its label appears and disappears together with the value.
        if (config.isMagic == 1)
        {
            magicText.transform.parent.gameObject.SetActive(true);
            physicText.transform.parent.gameObject.SetActive(false);
            magicText.text = config.mag.ToString();
        }
        else
        {
            magicText.transform.parent.gameObject.SetActive(false);
            physicText.transform.parent.gameObject.SetActive(true);
            physicText.text = config.atk.ToString();
        }
        magicDefText.text = config.mag_def.ToString();
        physicDefText.text = config.def.ToString();
        attackSpeedText.text = TranslateConfig.GetLValue(infoConfig.attackSpeedTranslateID);
        critText.text = config.crt + "%";
        // Assigning the handler, rather than adding one, replaces the handler from any earlier
        // open, so only the latest callback runs.
        okBtn.onClickAction = (HButton btn) =>
        {
            if (finishCallback != null)
            {
                finishCallback();
            }
            _currentGo.gameObject.SetActive(false);
            Main.GetNotificationManager().SendNotification("CloseCharShowView");
        };
    }
}
