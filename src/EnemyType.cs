using System;

/// <summary>
/// 怪物类型
/// </summary>
[Serializable]
public enum EnemyType
{
    /// <summary>
    /// Unity serializes enums by number, so reordering members changes saved enemy types.
    /// </summary>
    Normal,//普通怪
    Jingying,//精英怪
    Boss,//BOSS
}
