/*
 * Shows one level slot on the level selection screen. Init picks a normal or boss sprite for the
 * current scene, shows passImage when the level is out of reach, shows 0 to 3 stars and wires the
 * click to StartGame. StartGame checks diffLevelDic again before storing the level and opening the
 * loading view.
 */
using Valsania.Manager;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡界面排列等级视图
/// </summary>
public class LevelItem : MonoBehaviour
{
    /// <summary>
    /// Sprite paths per scene, keyed 1 to 4 and shared by all items. They are filled once, by the
    /// first constructor that finds the dictionaries empty. A scene outside 1 to 4 makes the lookup
    /// in Init throw.
    /// </summary>
    private static Dictionary<int, string> _itemDic = new Dictionary<int, string>();

    private static Dictionary<int, string> _bossItemDic = new Dictionary<int, string>();

    public Transform star1;

    public Transform star2;

    public Transform star3;

    public Transform passImage;

    public int level;

    public HButton btn;

    public LevelContainer levelContainer;

    private UnityEngine.UI.Image _image;

    public LevelItem()
    {
        if (_itemDic.Count == 0)
        {
            _itemDic.Add(1, "Tex/UI/LevelView/fengItem");
            _itemDic.Add(2, "Tex/UI/LevelView/huoItem");
            _itemDic.Add(3, "Tex/UI/LevelView/bingItem");
            _itemDic.Add(4, "Tex/UI/LevelView/tuItem");
        }

        if (_bossItemDic.Count == 0)
        {
            _bossItemDic.Add(1, "Tex/UI/LevelView/fengBossItem");
            _bossItemDic.Add(2, "Tex/UI/LevelView/huoBossItem");
            _bossItemDic.Add(3, "Tex/UI/LevelView/bingBossItem");
            _bossItemDic.Add(4, "Tex/UI/LevelView/tuBossItem");
        }
    }

    public void Init(int level, LevelContainer container = null)
    {
        _image = transform.GetChild(0).GetComponent<UnityEngine.UI.Image>();
        var rt = _image.GetComponent<RectTransform>();
        var size = rt.sizeDelta;
        size.x = 110f;
        size.y = 130f;
        // Every twelfth level, such as 12 or 24, uses the boss sprite. Both kinds get the same 110
        // by 130 size.
        if (level % 12 == 0)
        {
            rt.sizeDelta = size;
            _image.sprite = Main.GetResourceManager().GetSprite(_bossItemDic[LevelManager.scene]);
        }
        else
        {
            rt.sizeDelta = size;
            _image.sprite = Main.GetResourceManager().GetSprite(_itemDic[LevelManager.scene]);
        }
        levelContainer = container;

        this.level = level;

        // On normal, passImage shows for levels more than one past the recorded value: with
        // diffLevelDic[0] = 3, level 4 is clear and level 5 shows it. Higher difficulties also
        // need level <= the lower difficulty's value: with difficulty 1, diffLevelDic[0] = 12 and
        // diffLevelDic[1] = 2, level 3 is clear and level 4 shows it.
        if (LevelManager.difficulty == 0)
        {
            if (level > LevelManager.diffLevelDic[LevelManager.difficulty] + 1)
            {
                passImage.gameObject.SetActive(true);
            }
            else
            {
                passImage.gameObject.SetActive(false);
            }
        }
        else
        {
            if (level <= LevelManager.diffLevelDic[LevelManager.difficulty - 1] && level <= LevelManager.diffLevelDic[LevelManager.difficulty] + 1)
            {
                passImage.gameObject.SetActive(false);
            }
            else
            {
                passImage.gameObject.SetActive(true);
            }
        }

        int star = Main.GetGameManager().levelManager.GetLevelStar(level);
        // Star counts outside 0 to 3 leave the star objects as they were.
        switch (star)
        {
            case 0:
                star1.gameObject.SetActive(false);
                star2.gameObject.SetActive(false);
                star3.gameObject.SetActive(false);
                break;

            case 1:
                star1.gameObject.SetActive(true);
                star2.gameObject.SetActive(false);
                star3.gameObject.SetActive(false);
                break;

            case 2:
                star1.gameObject.SetActive(true);
                star2.gameObject.SetActive(true);
                star3.gameObject.SetActive(false);
                break;

            case 3:
                star1.gameObject.SetActive(true);
                star2.gameObject.SetActive(true);
                star3.gameObject.SetActive(true);
                break;
        }

        btn.onClickAction = (a) =>
        {
            StartGame();
            Main.GetAudioManager().PlayAudio("audio/ui/chose_level", false, Camera.main.transform);
        };
    }

    public void StartGame()
    {
        // Starts when the recorded value for the current difficulty is at least level - 1. With 4
        // recorded, levels up to 5 start and level 6 only logs. This check ignores the lower
        // difficulty's value.
        if (LevelManager.diffLevelDic[LevelManager.difficulty] >= level - 1)
        {
            LevelManager.currentFightLevel = level;

            Main.GetEnemyTeamManager().InitView();
            Main.GetNotificationManager().SendNotification("OpenLoadingView");

            if(levelContainer != null)
            {
                levelContainer.tipCom.SetClick();
            }
        }
        else
        {
            Debug.LogError("LevelManager.diffLevelDic [LevelManager.difficulty] : " + LevelManager.diffLevelDic[LevelManager.difficulty] + "   level : " + level);
        }
    }
}
