namespace Horizon.Model
{
    /// <summary>
    /// Which units a buff applies to; Fly and Dun match the CharacterType values.
    /// </summary>
    public enum BuffTargetType
    {
        /// <summary>
        /// 全部
        /// </summary>
        All,
        /// <summary>
        /// 武将
        /// </summary>
        Player,
        /// <summary>
        /// 怪物
        /// </summary>
        Monster,
        /// <summary>
        /// 召唤兽
        /// </summary>
        Summon,
        /// <summary>
        /// 守卫
        /// </summary>
        Guard,
        /// <summary>
        /// boss
        /// </summary>
        Boss,
        /// <summary>
        /// 飞行
        /// </summary>
        Fly,
        /// <summary>
        /// 盾牌
        /// </summary>
        Dun,
    }
}
