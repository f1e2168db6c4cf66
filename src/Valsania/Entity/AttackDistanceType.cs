namespace Valsania.Entity
{
    /// <summary>
    /// 啊移动时，攻击范围类型
    /// </summary>
    public enum AttackDistanceType
    {
        /// <summary>
        /// 很近
        /// </summary>
        NEAR = 0,
        /// <summary>
        /// 远
        /// </summary>
        FAR,
        /// <summary>
        /// 很远
        /// </summary>
        MORE_FAR,
    }

    /// <summary>
    /// 方向类型
    /// </summary>
    public enum DirectionType
    {
        XAdd = 0,
        XSub,
        YAdd,
        YSub,
    }

    /// <summary>
    /// Single kinds are bit flags; Missile (3) and Stage (5) are combinations of Player with
    /// Soldier or General, so they overlap those kinds in any flag test.
    /// </summary>
    public enum EntityType
    {
        Player = 1,
        Soldier = 2,
        General = 4,
        EnemySoldier = 8,
        EnemyGeneral = 16,
        Missile = Player | Soldier,
        Stage = Player | General,
    }

    /// <summary>
    /// Stages of a laser, ending in Finish.
    /// </summary>
    public enum LaserState
    {
        Loading,
        Running,
        Attack,
        Wait,
        Finish,
    }

    /// <summary>
    /// 角色状态类型定义
    /// </summary>
    public enum StateType
    {
        /// <summary>
        /// 待机状态
        /// </summary>
        IdleState = 0,
        /// <summary>
        /// Values follow declaration order, so any new state belongs at the end.
        /// </summary>
        ZhandouIdleState,
        /// <summary>
        /// 移动状态
        /// </summary>
        MoveState,
        /// <summary>
        /// 受击状态
        /// </summary>
        BeatenState,
        /// <summary>
        /// 施放技能状态
        /// </summary>
        SkillState,
        /// <summary>
        /// 死亡状态
        /// </summary>
        DeadState,
        ControlState,
        WaitState,
        RuChangState
    }
}
