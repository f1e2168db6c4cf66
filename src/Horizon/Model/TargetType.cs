namespace Horizon.Model
{
    /// <summary>
    /// Values are explicit; enemy is zero, the default for an unset field.
    /// </summary>
    public enum TargetType
    {
        enemy = 0, //敌人
        self = 1, //自己
        friend = 2, //队友
        target = 3, //锁定的目标
        minHpFriend = 4, //最低HP队友
        front = 5, //前方 敌人还是自己
        back = 6 //后方  敌人还是自己
    }
}
