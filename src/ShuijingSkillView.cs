/*
 * Popup beside the crystal entity with two talent buttons, each bought in up to three tiers
 * costing 120, 150 and 200 jingshi. SetContent places the container over the entity's screen
 * position, refreshes the cost labels and wires the buttons. A press checks funds, plays the next
 * special skill, spends the coin and hides one tier image. A release clears tapUI and sends the
 * close notifications, CloseShuijingSkillView among them. The tier counters persist between
 * openings until ResetShuijingValue calls ResetValue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;

public class ShuijingSkillView : BaseView
{
    public HButton talentBtn1;
    public HButton talentBtn2;
    public Text cost1;
    public Text cost2;
    public Image lock1;
    public Image lock2;

    /// <summary>
    /// 装有天赋图片的数组
    /// </summary>
    public List<Image> talent1ImageList = new List<Image>();
    /// <summary>
    /// 装有天赋图片的数组
    /// </summary>
    public List<Image> talent2ImageList = new List<Image>();

    /// <summary>
    /// Tiers bought so far on each button, from 0 to 3. The value selects both the price and the
    /// tier image to hide.
    /// </summary>
    private int talent1;
    private int talent2;
    /// <summary>
    /// Tier prices work out to 120, then 150, then 200.
    /// </summary>
    private const int TALENT_COST = 120;
    private const int TALENT_COST2 = TALENT_COST + 30;
    private const int TALENT_COST3 = TALENT_COST2 + 50;

    public RectTransform container;

    // 绑定数据
    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(ShuijingSkillViewAction).Name);
    }

    /// <summary>
    /// Shows every tier image again and sets both counters to 0, so the next SetContent offers
    /// first-tier prices.
    /// </summary>
    public void ResetValue()
    {
        for (int i = 0; i < talent1ImageList.Count; i++)
        {
            talent1ImageList[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < talent2ImageList.Count; i++)
        {
            talent2ImageList[i].gameObject.SetActive(true);
        }

        talent1 = 0;
        talent2 = 0;
    }

    public void SetContent()
    {
        Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
        Main.GetNotificationManager().SendNotification("SwitchZhujueResetContent");
        Vector2 tempPosition = Camera.main.WorldToScreenPoint(Main.GetSelfTeamManager().shuijingEntity.GetPosition());
        // Scales the entity's screen point into canvas units. For example, x = 540 on a
        // 1080-pixel-wide screen with a 1920-wide canvas gives 960.
        float tweenSizeX = tempPosition.x * Main.GetInstance().mainCanvasRectTransform.rect.width / Screen.width;
        float tweenSizeY = tempPosition.y * Main.GetInstance().mainCanvasRectTransform.rect.height / Screen.height;

        container.anchoredPosition = new Vector2(tweenSizeX, tweenSizeY);

        SetCost();

        // Handlers are assigned with =, so each SetContent replaces the previous ones rather than
        // adding more.
        talentBtn1.onPointDown = (a) =>
        {

            Main.GetSelfTeamManager().tapUI = true;

            int otherValue = CoinManager.GetInstance().GetCoin(CoinType.jingshi);
            // Funds are checked against the next tier's price; when short, a hint is shown and
            // nothing is spent or played.
            if (otherValue < GetTalentCost(talent1)) {
                Main.GetNotificationManager().SendNotification("ShowHintTip", TranslateConfig.GetLValue(1021));
                return;
            }

            // Successive tiers play skills 1, 2 then 3, spend their price and hide images 0, 1
            // then 2. At tier 3 no branch matches, so the press only refreshes the labels.
            if (talent1 == 0)
            {
                Main.GetSelfTeamManager().shuijingEntity.PlaySpecialSkill(1);
                talent1++;
                CoinManager.GetInstance().UseCoin(CoinType.jingshi, TALENT_COST);
                Main.GetNotificationManager().SendNotification("SetJingshiValue", CoinManager.GetInstance().GetCoin(CoinType.jingshi));
                talent1ImageList[0].gameObject.SetActive(false);
            }
            else if (talent1 == 1)
            {
                Main.GetSelfTeamManager().shuijingEntity.PlaySpecialSkill(2);
                talent1++;
                CoinManager.GetInstance().UseCoin(CoinType.jingshi, TALENT_COST2);
                Main.GetNotificationManager().SendNotification("SetJingshiValue", CoinManager.GetInstance().GetCoin(CoinType.jingshi));
                talent1ImageList[1].gameObject.SetActive(false);
            }
            else if (talent1 == 2)
            {
                Main.GetSelfTeamManager().shuijingEntity.PlaySpecialSkill(3);
                talent1++;
                CoinManager.GetInstance().UseCoin(CoinType.jingshi, TALENT_COST3);
                Main.GetNotificationManager().SendNotification("SetJingshiValue", CoinManager.GetInstance().GetCoin(CoinType.jingshi));
                talent1ImageList[2].gameObject.SetActive(false);
            }
            SetCost();
        };
        // Release sends CloseSwitchCareerViewAction, CloseSwitchZhujueViewAction and
        // CloseShuijingSkillView, and resends the current jingshi value.
        talentBtn1.onPointUp = (a) => {
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetNotificationManager().SendNotification("SetJingshiValue", CoinManager.GetInstance().GetCoin(CoinType.jingshi));
            Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
        };

        talentBtn2.onPointDown = (a) =>
        {
            int otherValue = CoinManager.GetInstance().GetCoin(CoinType.jingshi);
            if (otherValue < GetTalentCost(talent2)) {
                Main.GetNotificationManager().SendNotification("ShowHintTip", TranslateConfig.GetLValue(1021));
                return;
            }

            // Mirrors the first button with skills 4 to 6. It reports the new jingshi value once
            // after the branch instead of inside each case.
            if (talent2 == 0)
            {
                Main.GetSelfTeamManager().shuijingEntity.PlaySpecialSkill(4);
                talent2++;
                CoinManager.GetInstance().UseCoin(CoinType.jingshi, TALENT_COST);
                talent2ImageList[0].gameObject.SetActive(false);
            }
            else if (talent2 == 1)
            {
                Main.GetSelfTeamManager().shuijingEntity.PlaySpecialSkill(5);
                talent2++;
                CoinManager.GetInstance().UseCoin(CoinType.jingshi, TALENT_COST2);
                talent2ImageList[1].gameObject.SetActive(false);
            }
            else if (talent2 == 2)
            {
                Main.GetSelfTeamManager().shuijingEntity.PlaySpecialSkill(6);
                talent2++;
                CoinManager.GetInstance().UseCoin(CoinType.jingshi, TALENT_COST3);
                talent2ImageList[2].gameObject.SetActive(false);
            }
            Main.GetNotificationManager().SendNotification("SetJingshiValue", CoinManager.GetInstance().GetCoin(CoinType.jingshi));
            SetCost();
        };
        
         talentBtn2.onPointUp = (a) => {
            Main.GetSelfTeamManager().tapUI = false;
            Main.GetNotificationManager().SendNotification("SetJingshiValue", CoinManager.GetInstance().GetCoin(CoinType.jingshi));
            Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
        };
    }

    /// <summary>
    /// Shows the next tier's price and enables the lock image when current jingshi is below it. For
    /// example, with 130 jingshi and talent1 at 1, the label reads 150 and lock1 shows. After tier
    /// 3 the label is emptied and the lock keeps its last state.
    /// </summary>
    private void SetCost()
    {
        int otherValue = CoinManager.GetInstance().GetCoin(CoinType.jingshi);

        if (talent1 == 0)
        {
            cost1.text = TALENT_COST.ToString();
            lock1.gameObject.SetActive(otherValue < TALENT_COST);
        }
        else if (talent1 == 1)
        {
            cost1.text = TALENT_COST2.ToString();
            lock1.gameObject.SetActive(otherValue < TALENT_COST2);
        }
        else if (talent1 == 2)
        {
            cost1.text = TALENT_COST3.ToString();
            lock1.gameObject.SetActive(otherValue < TALENT_COST3);
        }
        else
        {
            cost1.text = string.Empty;
        }

        if (talent2 == 0)
        {
            cost2.text = TALENT_COST.ToString();
            lock2.gameObject.SetActive(otherValue < TALENT_COST);
        }
        else if (talent2 == 1)
        {
            cost2.text = TALENT_COST2.ToString();
            lock2.gameObject.SetActive(otherValue < TALENT_COST2);
        }
        else if (talent2 == 2)
        {
            cost2.text = TALENT_COST3.ToString();
            lock2.gameObject.SetActive(otherValue < TALENT_COST3);
        }
        else
        {
            cost2.text = string.Empty;
        }

    }

    /// <summary>
    /// Maps tiers 1 and 2 to 150 and 200; any other value, 0 and 3 included, gives 120.
    /// </summary>
    private int GetTalentCost(int level)
    {
        if (level == 1)
        {
            return TALENT_COST2;
        }
        if (level == 2)
        {
            return TALENT_COST3;
        }
        return TALENT_COST;
    }
}
