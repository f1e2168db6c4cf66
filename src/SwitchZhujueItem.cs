/*
 * Shows one main-character option for a SlotPlayerEntity slot and switches it when the button is
 * released. SetCareerType uses the same config lookups, sprites and per-state visibility as
 * SwitchCareerItem, with the state enum taken from that class. The release handler relies on the
 * stored _type. CantUse, NoJingshi and IsCurrent do nothing. EnoughJingshi and Turnto switch the
 * slot, spend the cost in jingshi, refresh the jingshi display, close the related views and play
 * the switch sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Valsania.Manager;

public class SwitchZhujueItem : MonoBehaviour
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
    /// Character type id for the config lookups and for slotEntity.TurnTo. It must be set before
    /// SetCareerType.
    /// </summary>
    public int ctype;

    public SlotPlayerEntity slotEntity;

    /// <summary>
    /// Read by the release handler at click time, so it decides whether a click does anything.
    /// </summary>
    private SwitchCareerItem.SwitchCareerType _type;

    public void SetCareerType(SwitchCareerItem.SwitchCareerType type)
    {
        // The level config serves only as an existence check. On a failed lookup the method
        // returns before _type or the handlers change.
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
        // The dark variant, named skillicon plus "_Dark", is what the CantUse and NoJingshi states
        // show.
        iconCantCall.sprite = Main.GetResourceManager().GetSprite(infoConfig.skillicon + "_Dark");

        switch (type)
        {
            case SwitchCareerItem.SwitchCareerType.CantUse:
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
            case SwitchCareerItem.SwitchCareerType.NoJingshi:
                cantUseImage.gameObject.SetActive(false);
                iconCantCall.gameObject.SetActive(true);
                icon.gameObject.SetActive(false);
                turntoImage.gameObject.SetActive(false);
                cantUseJingshiText.gameObject.SetActive(true);
                isCurrentImage.gameObject.SetActive(false);
                jingshiText.gameObject.SetActive(false);
                cantUseJingshiText.text = infoConfig.cost.ToString();
                break;
            case SwitchCareerItem.SwitchCareerType.EnoughJingshi:
                cantUseImage.gameObject.SetActive(false);
                iconCantCall.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                turntoImage.gameObject.SetActive(true);
                jingshiText.gameObject.SetActive(true);
                jingshiText.text = infoConfig.cost.ToString();
                cantUseJingshiText.gameObject.SetActive(false);
                isCurrentImage.gameObject.SetActive(false);
                break;
            case SwitchCareerItem.SwitchCareerType.Turnto:
                cantUseImage.gameObject.SetActive(false);
                turntoImage.gameObject.SetActive(true);
                iconCantCall.gameObject.SetActive(false);
                icon.gameObject.SetActive(true);
                cantUseJingshiText.gameObject.SetActive(false);
                jingshiText.gameObject.SetActive(true);
                isCurrentImage.gameObject.SetActive(false);
                jingshiText.text = infoConfig.cost.ToString();
                break;
            case SwitchCareerItem.SwitchCareerType.IsCurrent:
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

        // tapUI stays true only between press and release on this button.
        btn.onPointDown = (a) =>
        {
            Main.GetSelfTeamManager().tapUI = true;
        };

        btn.onPointUp = (a) =>
        {
            Main.GetSelfTeamManager().tapUI = false;

            // No balance or unlock-level check happens here, so the caller must pass a state that
            // already reflects the current jingshi and unlock conditions.
            if (_type == SwitchCareerItem.SwitchCareerType.CantUse ||
                _type == SwitchCareerItem.SwitchCareerType.NoJingshi ||
                _type == SwitchCareerItem.SwitchCareerType.IsCurrent)
            {
                return;
            }

            // The slot switch's return value is ignored, and the cost is always deducted
            // afterwards. This includes the Turnto state, where SwitchCareerItem charges nothing.
            slotEntity.TurnTo(ctype);
            CoinManager.GetInstance().UseCoin(CoinType.jingshi, infoConfig.cost);
            // The balance is read after UseCoin, so the SetJingshiValue listener receives the
            // reduced amount.
            Main.GetNotificationManager().SendNotification("SetJingshiValue", new object[] { CoinManager.GetInstance().GetCoin(CoinType.jingshi) });
            Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
            Main.GetAudioManager().PlayAudio("audio/character/guard/zhuanzhi",false,UnityEngine.Camera.main.transform,false);
        };
    }
}
