/*
 * Marks a battle as pvp, pve or both, valued 0 to 2.
 */
namespace Horizon.Model
{
    /// <summary>
    /// 战斗类型类型
    /// </summary>
    public enum BeatenShowType
    {
        pvp = 0x00,
        pve = 0x01,
        pvp_pve = 0x02,
    }
}
