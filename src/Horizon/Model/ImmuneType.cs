namespace Horizon.Model
{
    /// <summary>
    /// Values are explicit, so keep each number fixed when adding or reordering members.
    /// </summary>
    public enum ImmuneType
    {
        Control = 0, 

        //伤害不受影响，没有伤害提示
        Damage = 1,

        //击倒
        Beaten = 2, 

        //减益
        Debuff = 3, 

        //五行类技能不生效
        Wuxing = 4, 

        //沉默
        Silence = 5, 
        
        //诅咒
        Curse = 6,
    }
}
