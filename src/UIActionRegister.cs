using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 创建并注册所有界面的Action, 界面创建后再把界面绑定到已注册的Action上
/// </summary>
public class UIActionRegister
{
    private Dictionary<string, BaseViewAction> _actions = new Dictionary<string, BaseViewAction>();

    /// <summary>
    /// Creates every view action up front and subscribes it to Main's notification manager, so a
    /// notification such as OpenGameView reaches its action before any view exists. Main must
    /// already return the notification manager when this runs (it runs inside its OnInit).
    /// </summary>
    public void RegisterViewActions()
    {
        Register(new ArmsControlViewAction());
        Register(new BaikeViewAction());
        Register(new CharShowViewAction());
        Register(new CharViewAction());
        Register(new CharacterBaikeViewAction());
        Register(new CharacterViewAction());
        Register(new EnemyBaikeViewAction());
        Register(new EnterViewAction());
        Register(new EntityTipViewAction());
        Register(new GameViewAction());
        Register(new JingshiViewAction());
        Register(new LanguageViewAction());
        Register(new LoadingViewAction());
        Register(new LoseViewAction());
        Register(new NewHintTipsViewAction());
        Register(new PauseViewAction());
        Register(new SettingViewAction());
        Register(new ShopViewAction());
        Register(new ShuijingSkillViewAction());
        Register(new SkillControlViewAction());
        Register(new StoryViewAction());
        Register(new StrategyTipsViewAction());
        Register(new SwitchCareerLierenNewTeachViewAction());
        Register(new SwitchCareerNewTeachViewAction());
        Register(new SwitchCareerSniperNewTeachViewAction());
        Register(new SwitchCareerViewAction());
        Register(new SwitchZhujueViewAction());
        Register(new TalentViewAction());
        Register(new TaskViewAction());
        Register(new TeachMoveViewAction());
        Register(new WinViewAction());
    }

    private void Register(BaseViewAction action)
    {
        _actions[action.GetType().Name] = action;
        Main.GetNotificationManager().RegisterEventAction(action);
    }

    /// <summary>
    /// actionName is the action's class name (typeof(XxxViewAction).Name). Binds the view to that
    /// action and returns the action; null if no such action was registered.
    /// </summary>
    public BaseViewAction RegisterViewComponent(string actionName, BaseView view)
    {
        BaseViewAction action;
        if (!_actions.TryGetValue(actionName, out action))
        {
            Debug.LogError("UIActionRegister: no action named " + actionName);
            return null;
        }
        action.ViewComponent = view;
        return action;
    }

}
