/*
 * Shows a two-choice popup anchored at a slot's screen position and marks each choice with a
 * SwitchCareerType from unlock state, the loaded list, the coin balance and the current index.
 * SetContent stores the slot and the two type ids and sets the open flag, then ResetContent fills
 * both items. Close only clears that flag, so later ResetContent calls do nothing until SetContent
 * runs again. SwitchItemInfo pairs a state with a type id.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SwitchCareerView : BaseView
{
    public RectTransform container;

    public SwitchCareerItem item1;
    public SwitchCareerItem item2;

    private string _name1, _name2;
    private Valsania.Entity.SlotEntity _slotEntity;
    private int _type1, _type2;
    private int _currentIndex;
    private bool _isOpen = false;

    public override void ViewBind()
    {
        base.ViewBind();
        this.RegisterAction(typeof(SwitchCareerViewAction).Name);
    }
    public void SetContent(Valsania.Entity.SlotEntity slotEntity, int type1, int type2, int currentIndex)
    {
        // Sends the close notification for another popup before filling this one.
        Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");

        _isOpen = true;
        _type1 = type1;
        _type2 = type2;
        _currentIndex = currentIndex;
        _slotEntity = slotEntity;
        ResetContent();
    }

    public void Close()
    {
        _isOpen = false;
    }

    public void ResetContent()
    {
        // Keeps refreshes requested after Close from using the stored slot.
        if (!_isOpen)
        {
            return;
        }
        // 调整UI位置
        var screenPos = Camera.main.WorldToScreenPoint(_slotEntity.transform.position);

        // Scales screen pixels to canvas units: with a 1920-pixel screen and a 1280-unit canvas, a
        // slot at x 960 is placed at 640.
        var x = screenPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        var y = screenPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;
        container.anchoredPosition = new Vector2(x, y);

        var level1 = Main.GetGameManager().GetLevel(_type1);
        var levelConfig1 = CharacterLevelPropertyConfig.GetConfig(_type1, level1);

        var level2 = Main.GetGameManager().GetLevel(_type2);
        var levelConfig2 = CharacterLevelPropertyConfig.GetConfig(_type2, level2);

        var type1 = SwitchCareerItem.SwitchCareerType.CantUse;
        var type2 = SwitchCareerItem.SwitchCareerType.CantUse;


        var info1 = CharacterInfoConfig.GetCharacterInfoConfig(_type1);
        var info2 = CharacterInfoConfig.GetCharacterInfoConfig(_type2);

        // A type id of 0 stays CantUse. Otherwise the checks run in order: no path or locked gives
        // CantUse, already in loadedGuardList gives Turnto, cost above the coin balance gives
        // NoJingshi (cost 50 with 30 coins), and anything else gives EnoughJingshi.
        if (_type1 != 0)
        {
            var isUnlock1 = Valsania.Manager.UnlockManager.IsUnlock(_type1);

            if (string.IsNullOrEmpty(info1.path) || !isUnlock1)
            {
                type1 = SwitchCareerItem.SwitchCareerType.CantUse;
            }
            else if (Valsania.Entity.SlotEntity.loadedGuardList.Contains(_type1))
            {
                type1 = SwitchCareerItem.SwitchCareerType.Turnto;
            }
            else if (info1.cost > Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.jingshi))
            {
                type1 = SwitchCareerItem.SwitchCareerType.NoJingshi;
            }
            else
            {
                type1 = SwitchCareerItem.SwitchCareerType.EnoughJingshi;
            }
        }

        if (_type2 != 0)
        {
            var isUnlock2 = Valsania.Manager.UnlockManager.IsUnlock(_type2);
            if (string.IsNullOrEmpty(info2.path) || !isUnlock2)
            {
                type2 = SwitchCareerItem.SwitchCareerType.CantUse;
            }
            else if (Valsania.Entity.SlotEntity.loadedGuardList.Contains(_type2))
            {
                type2 = SwitchCareerItem.SwitchCareerType.Turnto;
            }
            else if (info2.cost > Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.jingshi))
            {
                type2 = SwitchCareerItem.SwitchCareerType.NoJingshi;
            }
            else
            {
                type2 = SwitchCareerItem.SwitchCareerType.EnoughJingshi;
            }
        }

        // The current index overrides the computed state of its item; any index other than 0 or 1
        // marks neither item.
        if (_currentIndex == 0)
        {
            type1 = SwitchCareerItem.SwitchCareerType.IsCurrent;
        }
        else if (_currentIndex == 1)
        {
            type2 = SwitchCareerItem.SwitchCareerType.IsCurrent;
        }

        // Each item receives the slot, its type id and its state.
        item1.slotEntity = _slotEntity;
        item1.ctype = _type1;
        item1.SetCareerType(type1);

        item2.slotEntity = _slotEntity;
        item2.ctype = _type2;
        item2.SetCareerType(type2);
    }
}

public class SwitchItemInfo
{
    public SwitchCareerItem.SwitchCareerType switchType;
    public int type;
}
