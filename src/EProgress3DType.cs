/// <summary>
/// 3D UIbarr的类别
/// </summary>
public enum EProgress3DType
{
    /// <summary>
    /// Numbers follow declaration order, so new members belong at the end.
    /// </summary>
    Monster,            // 怪物蓝
    Player,             // 玩家蓝
    NPC,                // NPC   
    PickUp,             // 收集品
    PlayerGreen,        // 玩家绿
    PlayerBlue,         // 玩家蓝
    PlayerRed,          // 玩家红
    PlayerPurple,       // 玩家紫
    MonsterBoss,        // boss monster
    PlayerEnemyHead,    // enemy's summon
    PlayerHead,         // player's summon
}
