/*
 * Declares public string constants whose values repeat their own identifiers letter for letter,
 * grouped in #region blocks by screen or feature, so code can name a message by field instead of
 * retyping its text. Many come as Open/Close pairs by name, and some add Refresh, Reset or Set
 * keys beside them. Because every value equals its field name, and field names are unique within a
 * class, no two constants share a value. As const fields, their values are copied into each
 * compiled use, so changing a value reaches only code that is rebuilt.
 */
using UnityEngine;

/// <summary>
/// Holds only const members, so the class keeps no state and nothing here differs per instance.
/// </summary>
public class NotificationNameConst
{
    /// <summary>
    /// Stands outside every region; its value is the word emptyMessage itself, like every other key
    /// here.
    /// </summary>
    public const string emptyMessage = "emptyMessage";

    #region OpenJoystick 打开控制摇杆
    /// <summary>
    /// 打开控制摇杆
    /// </summary>
    public const string OpenJoystick = "OpenJoystick";
    #endregion


    #region SetJoystickActiveState 设置控制摇杆活动状态
    /// <summary>
    /// 设置控制摇杆活动状态
    /// </summary>
    public const string SetJoystickActiveState = "SetJoystickActiveState";
    #endregion

    #region  OpenSkillControlView 打开技能界面

    public const string OpenSkillControlView = "OpenSkillControlView";

    #endregion

    #region SetSkillBtnCDState 设置按钮CD时间
    /// <summary>
    /// 设置按钮CD时间
    /// </summary>
    public const string SetSkillBtnCDState = "SetSkillBtnCDState";
    #endregion

    #region UpdateBloodArticleNum
    public const string UpdateBloodArticleNum = "UpdateBloodArticleNum";
    #endregion

    #region 更新技能id
    public const string UpdateSkillIds = "UpdateSkillIds";
    #endregion


    #region 界面技能按钮显示变化
    /// <summary>
    /// 打开手臂界面
    /// </summary>
    public const string OpenArmControlView = "OpenArmControlView";
    /// <summary>
    /// Shares the region with OpenArmControlView; the summary above belongs to that field alone.
    /// </summary>
    public const string SetArmBtnCDState = "SetArmBtnCDState";
    #endregion


    #region 重置技能按钮
    public const string ResetSkillBtn = "ResetSkillBtn";
    #endregion


    #region 设置技能按钮锁定状态
    public const string SetSkillBtnLock = "SetSkillBtnLock";
    #endregion






    //角色死亡
    public const string ZhujueDead = "ZhujueDead";

    #region 主角新手教程
    public const string ZhujueNewTeach = "ZhujueNewTeach";
    /// <summary>
    /// Its value extends ZhujueNewTeach with a Finish suffix, as CurveNewTeachFinish does for
    /// CurveNewTeach, so a plain prefix test on ZhujueNewTeach would match both keys.
    /// </summary>
    public const string ZhujueNewTeachFinish = "ZhujueNewTeachFinish";
    #endregion

    #region 变身曲线新手教程
    public const string CurveNewTeach = "CurveNewTeach";
    public const string CurveNewTeachFinish = "CurveNewTeachFinish";
    #endregion



    #region 转职


    /// <summary>
    /// Open, close and reset keys for one view; the Zhujue trio below repeats the same three-part
    /// pattern.
    /// </summary>
    public const string OpenSwitchCareerViewAction = "OpenSwitchCareerViewAction";
    public const string CloseSwitchCareerViewAction = "CloseSwitchCareerViewAction";
    public const string SwitchCareerResetContent = "SwitchCareerResetContent";

    public const string OpenSwitchZhujueViewAction = "OpenSwitchZhujueViewAction";
    public const string CloseSwitchZhujueViewAction = "CloseSwitchZhujueViewAction";
    public const string SwitchZhujueResetContent = "SwitchZhujueResetContent";
    #endregion

    #region 经石
    public const string OpenJingshiViewAction = "OpenJingshiViewAction";
    public const string SetJingshiValue = "SetJingshiValue";
    public const string SetBoValue = "SetBoValue";
    #endregion




    //怪物掉落
    public const string DropJinbi = "DropJinbi";
    /// <summary>
    /// Follows the Drop prefix of DropJinbi, which carries the comment above.
    /// </summary>
    public const string DropZuanshi = "DropZuanshi";
    public const string DropTianfushi = "DropTianfushi";
    public const string DropXunzhang = "DropXunzhang";

    //Boss掉落
    public const string BossWarning = "BossWarning";//显示Boss警告
    public const string ShowNextSpawnBtn = "ShowNextSpawnBtn";//显示下一波按钮
    /// <summary>
    /// Counterpart of ShowNextSpawnBtn, matched by the Hide prefix.
    /// </summary>
    public const string HideNextSpawnBtn = "HideNextSpawnBtn";

    //关闭经石界面
    public const string CloseJingshiView = "CloseJingshiView";

    #region 进入游戏界面
    public const string OpenGameView = "OpenGameView";

    /// <summary>
    /// Sits in the same region as OpenGameView but names a refresh rather than an open.
    /// </summary>
    public const string RefreshGameView = "RefreshGameView";
    #endregion

    #region 进入游戏关闭界面
    public const string CloseGameView = "CloseGameView";

    public const string CloseLevelContainer = "CloseLevelContainer";
    #endregion

    #region 视频广告
    //CD时间
    public const string WatchVideo = "WatchVideo";
    public const string VideoDurationTick = "VideoDurationTick";
    //进入游戏的话给予一次机会
    public const string FirstEnter = "FirstEnter";

    public const string ShowVideoBtn = "ShowVideoBtn";
    /// <summary>
    /// Show/Hide pair for one button, like ShowNextSpawnBtn and HideNextSpawnBtn.
    /// </summary>
    public const string HideVideoBtn = "HideVideoBtn";
    #endregion


    #region 游戏结束打开结束界面
    public const string OpenWinView = "OpenWinView";
    public const string OpenLoseView = "OpenLoseView";
    #endregion

    //暂停游戏
    public const string OpenPauseView = "OpenPauseView";
    public const string ClosePauseView = "ClosePauseView";

    //加载界面
    public const string OpenLoadingView = "OpenLoadingView";
    public const string LoadingProgress = "LoadingProgress";


    #region 添加人物界面
    public const string OpenCharacterView = "OpenCharacterView";

    /// <summary>
    /// An Open/Close pair like OpenCharView and CloseCharView below; the names differ only by
    /// Character versus Char, so pick the intended one with care.
    /// </summary>
    public const string CloseCharacterView = "CloseCharacterView";
    #endregion

    #region 打开人物属性界面
    public const string OpenCharView = "OpenCharView";

    public const string CloseCharView = "CloseCharView";
    #endregion

    //关闭tips界面
    public const string CloseCharTips = "CloseCharTips";

    #region 升级界面
    public const string OpenTalentView = "OpenTalentView";
    public const string RefreshMoneng = "RefreshMoneng";

    public const string CloseTalentView = "CloseTalentView";
    #endregion

    #region 设置界面
    public const string OpenSettingView = "OpenSettingView";
    public const string ResetSettingZuanshi = "ResetSettingZuanshi";
    #endregion

    //实体tip界面
    public const string OpenEntityTipView = "OpenEntityTipView";

    #region 百科界面
    public const string OpenBaikeView = "OpenBaikeView";
    public const string CloseBaikeView = "CloseBaikeView";

    #region 角色百科
    /// <summary>
    /// A region nested in the one opened above OpenBaikeView, whose #endregion follows this inner
    /// one. Every #region needs its matching #endregion or the file does not compile, so move both
    /// directives together.
    /// </summary>
    public const string OpenCharacterBaikeView = "OpenCharacterBaikeView";
    public const string CloseCharacterBaikeView = "CloseCharacterBaikeView";
    public const string ShowCharacterBaikeInfo = "ShowCharacterBaikeInfo";
    #endregion


    #endregion
    #region 教学提示战术界面


    public const string OpenStrategyTipsView = "OpenStrategyTipsView";

    #endregion
    #region 语言切换界面


    public const string OpenLanguageView = "OpenLanguageView";

    #endregion
    #region 商城界面
    /// <summary>
    /// This region stays open over the three nested regions that follow and closes only after
    /// PurchaseItem.
    /// </summary>
    public const string OpenShopView = "OpenShopView";
    public const string CloseShopView = "CloseShopView";
    public const string ResetShopValue = "ResetShopValue";



    #region 天赋宝箱
    public const string OpenTianfuBaoxiang = "OpenTianfuBaoxiang";
    #endregion

    #region 尊棒宝箱    
    public const string OpenXunzhangBaoxiang = "OpenXunzhangBaoxiang";
    public const string OpenJinbiBaoxiang = "OpenJinbiBaoxiang";
    public const string OpenZuanshiBaoxiang = "OpenZuanshiBaoxiang";
    #endregion

    #region 购买物品
    public const string PurchaseItem = "PurchaseItem";
    #endregion


    #endregion

    #region 剧情界面
    public const string OpenStoryView = "OpenStoryView";
    public const string CloseStoryView = "CloseStoryView";
    #endregion

    #region 任务宝箱界面
    public const string OpenTaskView = "OpenTaskView";
    public const string CloseTaskView = "CloseTaskView";

    //是否领取任务奖励值
    public const string TaskShowRecieveValue = "TaskShowRecieveValue";
    #endregion

    #region 敌人百科界面
    public const string OpenEnemyBaikeView = "OpenEnemyBaikeView";
    public const string CloseEnemyBaikeView = "CloseEnemyBaikeView";
    /// <summary>
    /// The same Open/Close/Show trio as the character entries ending at ShowCharacterBaikeInfo, but
    /// outside that nested region.
    /// </summary>
    public const string ShowEnemyBaikeInfo = "ShowEnemyBaikeInfo";

    //某类动物页面切换
    public const string EnemyPage = "EnemyPage";
    #endregion

    #region 选择场景界面
    public const string OpenEnterView = "OpenEnterView";

    public const string CloseEnterView = "CloseEnterView";
    #endregion


    #region 水晶技能界面
    public const string OpenShuijingSkillView = "OpenShuijingSkillView";
    public const string CloseShuijingSkillView = "CloseShuijingSkillView";

    /// <summary>
    /// Besides the open/close pair, this region carries a reset key and a set-content key.
    /// </summary>
    public const string ResetShuijingValue = "ResetShuijingValue";


    public const string SetShuijingSkillContent = "SetShuijingSkillContent";
    #endregion

    #region 移动教学界面
    public const string OpenTeachMoveView = "OpenTeachMoveView";
    public const string CloseTeachMoveView = "CloseTeachMoveView";
    /// <summary>
    /// The only key in its region without an Open or Close prefix.
    /// </summary>
    public const string HideHand = "HideHand";
    #endregion

    #region 职业选择教学界面
    public const string OpenSwitchCareerNewTeachView = "OpenSwitchCareerNewTeachView";
    public const string CloseSwitchCareerNewTeachView = "CloseSwitchCareerNewTeachView";
    public const string OpenSwitchCareerSniperNewTeachView = "OpenSwitchCareerSniperNewTeachView";
    /// <summary>
    /// Identifier and value both read Clost, not Close, so a search or comparison using the Close
    /// spelling will not find this key.
    /// </summary>
    public const string ClostSwitchCareerSniperNewTeachView = "ClostSwitchCareerSniperNewTeachView";
    public const string OpenSwitchCareerLierenNewTeachView = "OpenSwitchCareerLierenNewTeachView";
    public const string CloseSwitchCareerLierenNewTeachView = "CloseSwitchCareerLierenNewTeachView";
    #endregion

    #region 添加CharShow的新手指导

    public const string OpenCharShowView = "OpenCharShowView";
    public const string CloseCharShowView = "CloseCharShowView";
    #endregion

    #region 主角提示
    public const string ShowHintTip = "ShowHintTip";
    #endregion


    #region 心情值
    //心情值提示
    public const string ShowHintTipWithIcon = "ShowHintTipWithIcon";
    #endregion
}
