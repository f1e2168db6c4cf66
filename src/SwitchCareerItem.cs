/*
 * Shows one career option for a slot and switches the slot's career when the button is released.
 * SetCareerType loads the character configs for ctype, picks which icon, cost text and marker
 * images are visible for the given SwitchCareerType, and binds pointer handlers on btn. On
 * release, the Turnto state switches for free. Other states check the live jingshi balance and
 * LevelManager.currentFightLevel before calling TurnTo with the cost. TurnTo performs the switch,
 * refreshes the jingshi display and closes the related views through notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using Valsania.Entity;
using Valsania.Manager;

public class SwitchCareerItem : MonoBehaviour
{
    public HButton btn;
    public Image icon;
    public Text jingshiText;
    public Image iconCantCall;
    public Image cantUseImage;
    public Text cantUseJingshiText;
    public Image turntoImage;
    public Image isCurrentImage;

    /// <summary>
    /// Stored by SetCareerType, but the release handler in this class reads the captured type
    /// parameter instead.
    /// </summary>
    private SwitchCareerType _type;

    public SlotEntity slotEntity;

    /// <summary>
    /// Character type id used for both config lookups and passed to slotEntity.TurnTo. Set it
    /// before calling SetCareerType.
    /// </summary>
    public int ctype;

    public void SetCareerType(SwitchCareerType type)
    {
        // The level config is fetched only to confirm that a row exists for ctype at its current
        // level. If either lookup fails, the method returns early and leaves the previous visuals,
        // _type and button handlers in place.
        int level = Main.GetGameManager().GetLevel(ctype);
        CharacterLevelPropertyConfig config = CharacterLevelPropertyConfig.GetConfig(ctype, level);
        if (config == null)
        {
            Debug.LogError("CharacterLevelPropertyConfig is null : " + ctype);
            return;
        }

        CharacterInfoConfig infoConfig = CharacterInfoConfig.GetCharacterInfoConfig(ctype);
        if (infoConfig == null)
        {
            Debug.LogError("CharacterInfoConfig is null : " + ctype);
            return;
        }

        _type = type;

        icon.sprite = Main.GetResourceManager().GetSprite(infoConfig.skillicon);
        // The dimmed sprite name is the skill icon name plus "_Dark". It is shown in the CantUse
        // and NoJingshi states.
        iconCantCall.sprite = Main.GetResourceManager().GetSprite(infoConfig.skillicon + "_Dark");

        switch (type)
        {
            case SwitchCareerType.CantUse:
                cantUseImage.gameObject.SetActive(true);
                iconCantCall.gameObject.SetActive(true);
                icon.gameObject.SetActive(false);
                isCurrentImage.gameObject.SetActive(false);
                turntoImage.gameObject.SetActive(false);
                cantUseJingshiText.gameObject.SetActive(true);
                jingshiText.gameObject.SetActive(false);
                jingshiText.text = string.Empty;
                cantUseJingshiText.text = infoConfig.cost.ToString();
                break;
            case SwitchCareerType.NoJingshi:
                cantUseImage.gameObject.SetActive(false);
                iconCantCall.gameObject.SetActive(true);
                icon.gameObject.SetActive(false);
                turntoImage.gameObject.SetActive(false);
                cantUseJingshiText.gameObject.SetActive(true);
                isCurrentImage.gameObject.SetActive(false);
                jingshiText.gameObject.SetActive(false);
                cantUseJingshiText.text = infoConfig.cost.ToString();
                break;
            case SwitchCareerType.EnoughJingshi:
                cantUseImage.gameObject.SetActive(false);
                iconCantCall.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                turntoImage.gameObject.SetActive(true);
                jingshiText.gameObject.SetActive(true);
                jingshiText.text = infoConfig.cost.ToString();
                cantUseJingshiText.gameObject.SetActive(false);
                isCurrentImage.gameObject.SetActive(false);
                break;
            case SwitchCareerType.Turnto:
                cantUseImage.gameObject.SetActive(false);
                turntoImage.gameObject.SetActive(true);
                iconCantCall.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                cantUseJingshiText.gameObject.SetActive(false);
                jingshiText.gameObject.SetActive(true);
                isCurrentImage.gameObject.SetActive(false);
                jingshiText.text = infoConfig.cost.ToString();
                break;
            case SwitchCareerType.IsCurrent:
                cantUseImage.gameObject.SetActive(false);
                iconCantCall.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                turntoImage.gameObject.SetActive(false);
                cantUseJingshiText.gameObject.SetActive(false);
                jingshiText.gameObject.SetActive(true);
                jingshiText.text = infoConfig.cost.ToString();
                isCurrentImage.gameObject.SetActive(true);
                break;
        }

        // tapUI is set while the pointer is held on this button and cleared on release, before any
        // switch logic runs.
        btn.onPointDown = (a) =>
        {
            Main.GetSelfTeamManager().tapUI = true;
        };

        btn.onPointUp = (a) =>
        {
            Main.GetSelfTeamManager().tapUI = false;

            // Every state other than Turnto, IsCurrent included, is decided by the live checks
            // below rather than by the state shown.
            if (type == SwitchCareerType.Turnto)
            {
                TurnTo(0);
            }
            else
            {
                int jingshi = CoinManager.GetInstance().GetCoin(CoinType.jingshi);
                // Fails only when the balance is below cost, so a cost of 30 with exactly 30
                // jingshi goes through.
                if (jingshi < infoConfig.cost)
                {
                    Debug.LogError("晶石不足");
                    Main.GetNotificationManager().SendNotification("ShowHintTip", new object[] { TranslateConfig.GetLValue(1021) });
                }
                else if (LevelManager.currentFightLevel < infoConfig.unlockLevel)
                {
                    // Below the unlock level nothing happens apart from this log; the player sees
                    // no hint.
                    Debug.LogError("此关卡不可解锁该职业");
                }
                else
                {
                    TurnTo(infoConfig.cost);
                }
            }
        };
    }

    /// <summary>
    /// cost is charged only when slotEntity.TurnTo returns false. On the free Turnto path cost is
    /// 0, so nothing is deducted either way. The refresh and close notifications and the sound
    /// follow whatever that result is.
    /// </summary>
    private void TurnTo(int cost)
    {
        if (!slotEntity.TurnTo(ctype))
        {
            CoinManager.GetInstance().UseCoin(CoinType.jingshi, cost);
        }

        // The balance is read after any deduction, so the display matches CoinManager.
        Main.GetNotificationManager().SendNotification("SetJingshiValue", new object[] { CoinManager.GetInstance().GetCoin(CoinType.jingshi) });
        Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
        Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
        Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
        Main.GetAudioManager().PlayAudio("audio/character/guard/zhuanzhi",false,UnityEngine.Camera.main.transform,false);
    }

    /// <summary>
    /// SwitchZhujueItem uses this enum as SwitchCareerItem.SwitchCareerType, so renaming a member
    /// affects both items.
    /// </summary>
    public enum SwitchCareerType
    {
        CantUse,//解锁条件不足
        NoJingshi,//晶石不足
        EnoughJingshi,//晶石足够
        Turnto,//转职至
        IsCurrent,//当前职业
    }
}
