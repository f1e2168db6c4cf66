/*
 * Event kinds a skill can raise, from damage and missiles through movement, buffs, summons,
 * darkening and audio. No member has an explicit value, so each takes its position: Attack is 0,
 * SkillFinish 1, and the last, KillShuijing, is 38. Every member carries a System.ComponentModel
 * Description attribute whose Chinese text is its display label.
 */
namespace Horizon.Model
{
    public enum SkillEventType
    {
        [System.ComponentModel.Description("伤害")]
        Attack,

        [System.ComponentModel.Description("技能结束")]
        SkillFinish,

        [System.ComponentModel.Description("飞弹")]
        Missile,

        [System.ComponentModel.Description("AOE")]
        AOE,

        [System.ComponentModel.Description("特效")]
        Effect,

        [System.ComponentModel.Description("开始移动")]
        StartMove,

        [System.ComponentModel.Description("结束移动")]
        EndMove,

        [System.ComponentModel.Description("更替技能")]
        ChangeSkill,

        [System.ComponentModel.Description("添加buff")]
        AddBuff,

        [System.ComponentModel.Description("召唤被击实体")]
        CallBeatenObject,

        [System.ComponentModel.Description("特殊技能结束")]
        SpecialSkillFinish,

        [System.ComponentModel.Description("清除buff")]
        RemoveBuff,

        [System.ComponentModel.Description("播放新的技能")]
        PlaySkill,

        /// <summary>
        /// Its label describes an instant move to the target, unlike the StartMove and EndMove pair
        /// above.
        /// </summary>
        [System.ComponentModel.Description("瞬移到目标")]
        Move,

        [System.ComponentModel.Description("找寻目标")]
        FindTarget,

        [System.ComponentModel.Description("轮流打找寻的目标")]
        AttackByTurn,

        [System.ComponentModel.Description("闪电链")]
        Lighting,

        [System.ComponentModel.Description("召唤")]
        CallEntity,

        [System.ComponentModel.Description("变暗")]
        SetDark,

        [System.ComponentModel.Description("变亮")]
        SetBright,
        
        [System.ComponentModel.Description("范围内随机位置打击")]
        AreaRandomAttack,

        [System.ComponentModel.Description("改变动画速度")]
        SlowAnimation,

        [System.ComponentModel.Description("变前排")]
        ChangeFront,

        /// <summary>
        /// Labelled as a post-processing effect; PostType in the same namespace lists motionBlur as
        /// its only kind.
        /// </summary>
        [System.ComponentModel.Description("后期特效")]
        PostEffect,
        
        [System.ComponentModel.Description("暂停其他动作")]
        StopOthersAnimation,

        [System.ComponentModel.Description("开始其他动作")]
        StartOthersAnimation,

        [System.ComponentModel.Description("飞到目标出(考虑集火)")]
        FlyToEnemyWithJihuo,

        [System.ComponentModel.Description("播放音效")]
        PlayAudio,

        [System.ComponentModel.Description("激光")]
        Laser,

        [System.ComponentModel.Description("驯化")]
        Xunhua,
        
        [System.ComponentModel.Description("根据目标播放动作")]
        PlayAnimationByTargetPosition,

        [System.ComponentModel.Description("位移到随机点")]
        MoveToRandomPosition,

        [System.ComponentModel.Description("改变身体")]
        ChangeBody,

        [System.ComponentModel.Description("分身")]
        DivideBody,

        [System.ComponentModel.Description("设置可否被攻击")]
        SetCanBeAttack,

        [System.ComponentModel.Description("冰boss移动到目标点")]
        BingBossMoveToTarget,

        [System.ComponentModel.Description("扔")]
        Throw,

        [System.ComponentModel.Description("狂暴")]
        Kuangbao,

        /// <summary>
        /// As the final member, new events appended after it keep every existing value unchanged.
        /// </summary>
        [System.ComponentModel.Description("击杀水晶")]
        KillShuijing,
    }
}
