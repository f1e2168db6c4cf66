/// <summary>
/// 3D UI的类别
/// </summary>
public enum ELabel3DType
{
    /// <summary>
    /// No explicit values: each label's number follows its position, so inserting a member
    /// renumbers those after it.
    /// </summary>
    bloodLabel,                 // 近距离下的血条
    headLabel,                  // 头上的血条
    heroBloodLabel,             // 英雄的3D头顶血条
    monsterBloodLabel,          // 怪物的3D头顶血条
    critBloodLabel,             // 暴击后的血条
    missLabel,                  // 打空了的血条
    recoveryBloodLabel,         // 治疗血条
    heroAddProperty,            // 英雄属性增加
    heroReduceProperty,         // 英雄属性削减
    monsterAddProperty,         // 怪物属性增加
    monsterReduceProperty,      // 怪物属性削减
}
