/*
 * Shows a three-choice popup that follows the player entity on screen and closes itself four
 * seconds after its last refresh. SetContent stores the slot and three type ids and calls
 * ResetContent. ResetContent restarts the timer, repositions the container and gives each item a
 * SwitchCareerType from unlock state, the loaded list, the coin balance and the current index.
 * Update advances the timer and repositions every frame, so the popup tracks a moving player.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SwitchZhujueView : BaseView
{
    public RectTransform container;

    public SwitchZhujueItem item1;
    public SwitchZhujueItem item2;
    public SwitchZhujueItem item3;

    private int _type1, _type2, _type3;
    private int _index;
    private SlotPlayerEntity _slotEntity;
    /// <summary>
    /// Seconds since the last ResetContent; compared against 4 in Update.
    /// </summary>
    private float _tick;

    public override void ViewBind()
    {
        base.ViewBind();

        this.RegisterAction(typeof(SwitchZhujueViewAction).Name);
    }

    /// <summary>
    /// Unity calls this each frame while the component is active; after 4 seconds without a
    /// ResetContent, _tick exceeds 4 and the close notification is sent.
    /// </summary>
    public void Update()
    {
        _tick += Time.deltaTime;
        if (_tick > 4.0f)
        {
            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
        }
        SetPosition();
    }

    private void SetPosition()
    {
        // Returns without moving the container when there is no player entity, leaving it at its
        // last position.
        if (Main.GetEntityManager().playerEntity == null)
        {
            return;
        }

        // 调整UI位置
        var screenPos = Camera.main.WorldToScreenPoint(Main.GetEntityManager().playerEntity.GetPosition());
        // Converts screen pixels to canvas units by the ratio of canvas size to screen size; with
        // a 1080-pixel-high screen and a 720-unit canvas, y 540 becomes 360.
        var x = screenPos.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        var y = screenPos.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;
        container.anchoredPosition = new Vector2(x, y);
    }

    public void SetContent(SlotPlayerEntity slotEntity, int type1, int type2, int type3, int currentIndex)
    {
        _type1 = type1;
        _type2 = type2;
        _type3 = type3;
        _index = currentIndex;
        _slotEntity = slotEntity;
        this.ResetContent();
    }

    public void ResetContent()
    {
        // Zeroing the timer here means every refresh, including one from SwitchZhujueResetContent,
        // grants another four seconds.
        _tick = 0f;
        SetPosition();

        var level1 = Main.GetGameManager().GetLevel(_type1);

        var level2 = Main.GetGameManager().GetLevel(_type2);

        var level3 = Main.GetGameManager().GetLevel(_type3);

        var type1 = SwitchCareerItem.SwitchCareerType.CantUse;
        var type2 = SwitchCareerItem.SwitchCareerType.CantUse;
        var type3 = SwitchCareerItem.SwitchCareerType.CantUse;


        var info1 = CharacterInfoConfig.GetCharacterInfoConfig(_type1);
        var info2 = CharacterInfoConfig.GetCharacterInfoConfig(_type2);
        var info3 = CharacterInfoConfig.GetCharacterInfoConfig(_type3);

        // State rules match the two-choice popup: type 0 stays CantUse. Otherwise no path or
        // locked gives CantUse, presence in SlotPlayerEntity.loadedGuardList gives Turnto, cost
        // above the coin balance gives NoJingshi, and anything else gives EnoughJingshi.
        if (_type1 != 0)
        {
            var isUnlock1 = Valsania.Manager.UnlockManager.IsUnlock(_type1);
            if (string.IsNullOrEmpty(info1.path) || !isUnlock1)
            {
                type1 = SwitchCareerItem.SwitchCareerType.CantUse;
            }
            else if (SlotPlayerEntity.loadedGuardList.Contains(_type1))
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
            else if (SlotPlayerEntity.loadedGuardList.Contains(_type2))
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

        if (_type3 != 0)
        {
            var isUnlock3 = Valsania.Manager.UnlockManager.IsUnlock(_type3);
            if (string.IsNullOrEmpty(info3.path) || !isUnlock3)
            {
                type3 = SwitchCareerItem.SwitchCareerType.CantUse;
            }
            else if (SlotPlayerEntity.loadedGuardList.Contains(_type3))
            {
                type3 = SwitchCareerItem.SwitchCareerType.Turnto;
            }
            else if (info3.cost > Valsania.Manager.CoinManager.GetInstance().GetCoin(Valsania.Manager.CoinType.jingshi))
            {
                type3 = SwitchCareerItem.SwitchCareerType.NoJingshi;
            }
            else
            {
                type3 = SwitchCareerItem.SwitchCareerType.EnoughJingshi;
            }
        }

        // The current index overrides one item's state with IsCurrent; 0, 1 and 2 map to the
        // first, second and third item, and any other index marks none.
        if (_index == 0)
        {
            type1 = SwitchCareerItem.SwitchCareerType.IsCurrent;
        }
        else if (_index == 1)
        {
            type2 = SwitchCareerItem.SwitchCareerType.IsCurrent;
        }
        else if (_index == 2)
        {
            type3 = SwitchCareerItem.SwitchCareerType.IsCurrent;
        }

        // Each item gets the player slot and its type id along with its state.
        item1.slotEntity = _slotEntity;
        item1.ctype = _type1;
        item1.SetCareerType(type1);

        item2.slotEntity = _slotEntity;
        item2.ctype = _type2;
        item2.SetCareerType(type2);

        item3.slotEntity = _slotEntity;
        item3.ctype = _type3;
        item3.SetCareerType(type3);
    }
}
