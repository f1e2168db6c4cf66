namespace Valsania.Manager
{
    /// <summary>
    /// 觉醒(无双)天赋所属的角色类型: the character type ids of config character_info, the same
    /// numbers as XunzhangType. TalentManager.Deal(int, object[]) switches on them under the name
    /// CharacterType (an alias in TalentManager.cs, apart from the enum Horizon.Model.CharacterType).
    /// </summary>
    public static class AwakeCharacterType
    {
        public const int JS_WUSHUANG = 100;//pc
        public const int DLZ_WUSHUANG = 101;//pc_dilong
        public const int FLZ_WUSHUANG = 102;//pc_tianlong
        public const int GS_WUSHUANG = 200;//shooter
        public const int QS_WUSHUANG = 201;//sniper
        public const int BMFS_WUSHUANG = 300;//master
        public const int ZHS_WUSHUANG = 301;//zhaohuanshi
        public const int LR_WUSHUANG = 400;//lieren
        public const int LQS_WUSHUANG = 401;//longqishi
        public const int YGWL_WUSHUANG = 500;//yuanguwuling
        public const int QLFS_WUSHUANG = 501;//qilongfashi
    }
}
