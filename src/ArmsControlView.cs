/*
 * Shows a row of skill buttons for characters. Each button is locked, unlocked with a skill icon,
 * or cooling down with a fill image and timer text. ResetSkillBtn binds a slot to a character's
 * first skill and records the pair in a skill-id map, so UpdateArmCD and ZhujueDead, which receive
 * only a skill id, can find the button. A second map holds one countdown coroutine per skill, and
 * the old one is stopped before a new one starts. The other methods turn the tutorial overlays for
 * the skill tap and the cure prompt on and off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valsania.Entity;
using Valsania.Effect;
using Valsania.Manager;

public class ArmsControlView : BaseView
{
    /// <summary>
    /// Button slots addressed by index. Each is looked up by child name for btnImage, CDImage,
    /// Lock, unlockeffect and Text, and optionally kulou.
    /// </summary>
    public HButton[] btns;
    public Image newTeachBg;
    public Image zhujueNewTeachImage;
    public Image cureTeachImage;
    public Text newTeachCure;
    public Text newTeachZhujueSkill;
    /// <summary>
    /// Maps a skill id to the button it was bound to. Only ResetSkillBtn adds entries, and the
    /// first button bound to an id keeps it.
    /// </summary>
    private Dictionary<int,HButton> _armIdBtnDictionary = new Dictionary<int, HButton>();
    /// <summary>
    /// Maps a skill id to its running countdown coroutine, so a new countdown can stop the old one.
    /// </summary>
    private Dictionary<int, Coroutine> _corMap = new Dictionary<int, Coroutine>();

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(ArmsControlViewAction).Name);
    }

    public void InitValue()
    {
        // Puts every slot in the locked state with an empty CD fill; called when the view is
        // opened.
        for (int i = 0; i < btns.Length; i++) {
            var btnImage = btns[i].transform.Find("btnImage");
            btnImage.gameObject.SetActive(false);

            var cdImage = btns[i].transform.Find("CDImage").GetComponent<Image>();

            var lockImage = btns[i].transform.Find("Lock").GetComponent<Image>();
            var effect = btns[i].transform.Find("unlockeffect").GetComponent<Image>();
            effect.gameObject.SetActive(false);
            lockImage.gameObject.SetActive(true);

            cdImage.fillAmount = 0;
        }
    }

    public void ResetSkillBtn(int index, CharacterEntity currentEntity)
    {
        HButton btn = btns[index];
        // Only the entity's first skill is bound, and the press handler below plays special skill
        // 0.
        var skillId = currentEntity.skillList[0];
        if (!_armIdBtnDictionary.ContainsKey(skillId)) {
            _armIdBtnDictionary.Add(skillId, btn);
        }

        var lockImage = btn.transform.Find("Lock");
        lockImage.gameObject.SetActive(false);

        var btnImage = btn.transform.Find("btnImage");
        btnImage.gameObject.SetActive(true);
        Image arm = btnImage.GetComponent<Image>();

        PlayUnlockEffect(btn);

        Image cdImage = btn.transform.Find("CDImage").GetComponent<Image>();
        Text timeText = btn.transform.Find("Text").GetComponent<Text>();

        float cd = currentEntity.skillController.skillObjectList[skillId].GetModel().propertyModel.cd;
        float time = currentEntity.skillController.skillObjectList[skillId].GetCurrentCDTime();

        // Stops any countdown already running for this skill so two coroutines never drive the
        // same fill image and text.
        if (_corMap.ContainsKey(skillId) && _corMap[skillId] != null) {
            Main.GetInstance().StopCoroutine(_corMap[skillId]);
            _corMap.Remove(skillId);
        }
        Coroutine cor = null;
        // The second value is the skill's current CD time rather than cd again, unlike
        // UpdateArmCD. The callback re-enables input, and setting cor to null changes only the
        // captured local, not the map entry.
        cor = UIUtil.LuaCDExecutSpan(cdImage, cd, time, timeText, (obj) => {
            btn.interactable = true;
            btn.GetComponent<Image>().raycastTarget = true;
            cor = null;
        });
        if (!_corMap.ContainsKey(skillId)) {
            _corMap.Add(skillId, cor);
        } else {
            _corMap[skillId] = cor;
        }

        CharacterInfoConfig characterConfig = CharacterInfoConfig.GetCharacterInfoConfig(currentEntity.type);
        arm.sprite = Main.GetResourceManager().GetSprite(characterConfig.skillicon);
        // Assignment replaces any handler from an earlier bind of this slot, so one press never
        // fires two entities' skills.
        btns[index].onPointDown = (a) =>
        {
            Main.GetSelfTeamManager().tapUI = true;
             // A missing or dead entity ignores the press. tapUI was still set above, and the
             // pointer-up handler clears it.
             if (currentEntity != null && currentEntity.fightData.hp>0)
             {
                currentEntity.PlaySpecialSkill(0);
                // The first press while teach_6 is unpassed marks it passed, closes the overlay
                // through the ZhujueNewTeachFinish notification, restarts other animations and
                // clears isPause.
                if (!Main.GetNewTeachManager().IsPass(NewTeachType.teach_6))
                {
                    Main.GetNewTeachManager().SetPass(NewTeachType.teach_6);
                    Main.GetNotificationManager().SendNotification("ZhujueNewTeachFinish");
                    Main.GetEntityManager().StartOthersAnimationWithoutEntity();
                    Main.GetSelfTeamManager().tapUI = false;
                    Main.GetGameManager().isPause = false;
                }
             }
        };
        btns[index].onPointUp = (a) =>
        {
            Main.GetSelfTeamManager().tapUI = false;
        };
    }

    private void PlayUnlockEffect(HButton btn)
    {
        // StartCoroutine on this view needs its GameObject active, so the flash is skipped while
        // the view is hidden.
        if (gameObject.activeSelf)
        {
            Image effect = btn.transform.Find("unlockeffect").GetComponent<Image>();
            effect.gameObject.SetActive(true);
            // HideEffect turns the flash off after one second of scaled time.
            StartCoroutine(HideEffect(effect.gameObject));

            // Unlocking clears the kulou marker that ZhujueDead shows.
            Transform kulouImageTra = btn.transform.Find("kulou");
            if (kulouImageTra != null)
            {
                kulouImageTra.gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator HideEffect(GameObject go)
    {
        yield return new WaitForSeconds(1f);
        go.SetActive(false);
    }
    
    /// <summary>
    /// currentEntity is not read; only the slot index matters.
    /// </summary>
    public void SetSkillBtnLock(int index, CharacterEntity currentEntity)
    {
        btns[index].gameObject.SetActive(true);
        var lockImage = btns[index].transform.Find("Lock");
        lockImage.gameObject.SetActive(true);

        var btnImage = btns[index].transform.Find("btnImage");
        btnImage.gameObject.SetActive(false);
    }

    public void ZhujueNewTeach()
    {
        zhujueNewTeachImage.gameObject.SetActive(true);
        newTeachBg.gameObject.SetActive(true);
        newTeachZhujueSkill.transform.parent.gameObject.SetActive(true);
        newTeachZhujueSkill.text = TranslateConfig.GetLValue(2016);
    }

    public void ZhujueNewTeachFinish()
    {
        zhujueNewTeachImage.gameObject.SetActive(false);
        newTeachBg.gameObject.SetActive(false);
        newTeachZhujueSkill.transform.parent.gameObject.SetActive(false);
    }

    public void Cure()
    {
        Main.GetNewTeachManager().isCure = true;
        newTeachBg.gameObject.SetActive(true);
        newTeachCure.transform.parent.gameObject.SetActive(true);
        newTeachCure.text = "你受伤了，召唤友军为你治疗吧";
        cureTeachImage.gameObject.SetActive(true);

        // Points the cure hint at the first team slot. Its world position becomes screen pixels,
        // then canvas units measured from the lower-left corner, without the half-size offset the
        // drop methods subtract. For example, pixel x 960 on a 1920-wide screen with a 1280-wide
        // canvas gives 640.
        var slot = Main.GetSelfTeamManager().slotList[0];
        var pos = (Vector2)Camera.main.WorldToScreenPoint(slot.transform.position);
        float _x = (pos.x * Main.GetInstance().mainCanvasRectTransform.rect.width) / Screen.width;
        float _y = (pos.y * Main.GetInstance().mainCanvasRectTransform.rect.height) / Screen.height;
        cureTeachImage.GetComponent<RectTransform>().anchoredPosition = new Vector2(_x, _y);
    }

    public void CureFinish()
    {
        // Clears isPause and restarts other animations, as the teach_6 path in ResetSkillBtn does.
        Main.GetEntityManager().StartOthersAnimationWithoutEntity();
        newTeachBg.gameObject.SetActive(false);
        cureTeachImage.gameObject.SetActive(false);
        newTeachCure.transform.parent.gameObject.SetActive(false);
        Main.GetGameManager().isPause = false;
    }

    /// <summary>
    /// Expects skillId to have been bound by ResetSkillBtn. UpdateArmCD returns early for an
    /// unbound id, but the indexer below would then throw.
    /// </summary>
    public void ZhujueDead(int skillId, float cd)
    {
        UpdateArmCD(skillId, cd);
        HButton btn = _armIdBtnDictionary[skillId];
        Transform kulouImageTra = btn.transform.Find("kulou");
        if (kulouImageTra != null)
        {
            kulouImageTra.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Locks the bound button and starts a countdown; ids never bound are ignored.
    /// </summary>
    public void UpdateArmCD(int skillId, float cd)
    {
        if (!_armIdBtnDictionary.ContainsKey(skillId)) {
            return;
        }
        HButton btn = _armIdBtnDictionary[skillId];
        Image cdImage = btn.transform.Find("CDImage").GetComponent<Image>();
        Text timeText = btn.transform.Find("Text").GetComponent<Text>();

        btn.interactable = false;
        btn.GetComponent<Image>().raycastTarget = false;
        if (_corMap.ContainsKey(skillId) && _corMap[skillId] != null) {
            Main.GetInstance().StopCoroutine(_corMap[skillId]);
            _corMap.Remove(skillId);
        }

        // cd is passed for both values. When the countdown finishes, the button is re-enabled and
        // the unlock flash replays.
        var cor = UIUtil.LuaCDExecutSpan(cdImage, cd, cd, timeText, (obj) =>
        {
            btn.interactable = true;
            btn.GetComponent<Image>().raycastTarget = true;
            PlayUnlockEffect(btn);
        });
        
        if (!_corMap.ContainsKey(skillId)) {
            _corMap.Add(skillId, cor);
        } else {
            _corMap[skillId] = cor;
        }
    }
}
