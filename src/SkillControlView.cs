/*
 * Battle skill bar. Awake caches the child buttons and labels once. UpdateSpecialSkillIds binds
 * the player's skill list to the special-skill buttons in order and hides the rest, and SetContent
 * rebuilds a skill-id-to-button lookup from that binding. UpdateSkillCD uses the lookup to run a
 * cooldown display on the matching button. The view deactivates itself while there is no player
 * entity.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillControlView : BaseView
{

    private HButton[] btns;
    private Dictionary<int, HButton> _skillIdBtnDict = new Dictionary<int, HButton>();
    private Text _RecoveryArticleNumText;
    private GameObject _SpectialSkill;
    private HButton[] specialSkillBtns;
    public const int NOTExistSkillId = -1;
    private bool isSwitch = false;
    /// <summary>
    /// Guards Awake so its body runs once, since SetContent and UpdateSpecialSkillIds call it
    /// directly and may do so before Unity does.
    /// </summary>
    private bool _isAwake = false;

    public override void ViewBind()
    {
        base.ViewBind();
        RegisterAction(typeof(SkillControlViewAction).Name);
    }


    public void Awake()
    {
        if (_isAwake)
        {
            return;
        }
        _isAwake = true;

        btns = this.GetComponentsInChildren<HButton>();
        _RecoveryArticleNumText = this.GetChildWight<Text>("RecoveryArticleNumText", this.gameObject);
        _SpectialSkill = this.GetChild("SpectialSkill");
        for (int i = 0; i < btns.Length; i++)
        {
            int index = i;
            HButton btn = btns[index];
            // A button whose Data is itself marks a slot with no skill bound; SetContent relies on
            // this marker.
            btn.Data = btn;
            if (btn.name == "NormalSkillBtn")
            {
                btn.onPointDown = (aabject) =>
                {
                };
                btn.onPointUp = (a) => {
                };
            }
            else if (btn.name == "FlySkillBtn")
            {
                btn.onPointDown = (aabject) =>
                {
                };
            }
        }

        UpdateSpecialSkillIds();
    }

    public void UpdateSpecialSkillIds()
    {
        Awake();
        if(Main.GetEntityManager().playerEntity == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }
        List<int> ids = Main.GetEntityManager().playerEntity.skillList;
        // Includes inactive buttons so hidden slots can be reused. With 2 skills and 4 buttons,
        // slots 0 and 1 are shown and bound, while 2 and 3 are hidden, get themselves as Data and
        // lose their handler.
        specialSkillBtns = _SpectialSkill.GetComponentsInChildren<HButton>(true);
        int num = ids.Count;
        for (int i = num; i < specialSkillBtns.Length; i++)
        {
            specialSkillBtns[i].gameObject.SetActive(false);
            specialSkillBtns[i].Data = specialSkillBtns[i];
            specialSkillBtns[i].onPointDown = null;
        }
        for (int i = 0; i < num; i++)
        {
            // A loop-local copy lets each handler capture its own skill id.
            int skillId = ids[i];

            specialSkillBtns[i].gameObject.SetActive(true);
            specialSkillBtns[i].Data = skillId;
            specialSkillBtns[i].onPointDown = (aabject) =>
            {
                Main.GetEntityManager().playerEntity.PlaySpecialSkillBySkillId(skillId);
                Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
                Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
                Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
            };
        }
    }

    public void SetContent()
    {
        Awake();
        UpdateSpecialSkillIds();
        // The lookup is rebuilt from the buttons' Data, so stale ids do not linger. A repeated id
        // keeps its first button and logs an error.
        _skillIdBtnDict.Clear();
        if (specialSkillBtns == null)
        {
            return;
        }
        for (int i = 0; i < specialSkillBtns.Length; i++)
        {
            // Data equal to the button marks an unbound slot; any other Data is unboxed as a skill
            // id.
            if (specialSkillBtns[i].Data == specialSkillBtns[i])
                specialSkillBtns[i].gameObject.SetActive(false);
            else
            {
                int skillId = (int)specialSkillBtns[i].Data;
                if (skillId != NOTExistSkillId)
                {
                    if (!_skillIdBtnDict.ContainsKey(skillId))
                    {
                        _skillIdBtnDict.Add(skillId, specialSkillBtns[i]);
                    }
                    else
                    {
                        Debug.LogError("duplate skillId  = " + skillId);
                    }
                }
            }
        }
    }


    /// <summary>
    /// When times is 0, the button is disabled and raycasts are blocked until the cooldown callback
    /// re-enables both. When times is -1, the button stays clickable while the display runs. Other
    /// values and unknown ids do nothing.
    /// </summary>
    public void UpdateSkillCD(int skillId, float cd, int times)
    {
        if (!_skillIdBtnDict.ContainsKey(skillId))
        {
            return;
        }
        HButton btn = _skillIdBtnDict[skillId];
        Image cdImage = btn.transform.Find("CDImage").GetComponent<Image>();
        Text text = btn.transform.Find("Text").GetComponent<Text>();
        if (times == 0)
        {
            btn.interactable = false;
            btn.GetComponent<Image>().raycastTarget = false;
            UIUtil.LuaCDExecutSpan(cdImage, cd, cd, text, (obj) => {
                btn.interactable = true;
                btn.GetComponent<Image>().raycastTarget = true;
            });
        }
        else if (times == -1)
        {
            btn.interactable = true;

            UIUtil.LuaCDExecutSpan(cdImage, cd, cd, text, (obj) => {
                btn.interactable = true;
                btn.GetComponent<Image>().raycastTarget = true;
            });
        }
    }

    public void UpdateBloodArticleNum(int num)
    {
        _RecoveryArticleNumText.text = num.ToString();
    }

}
