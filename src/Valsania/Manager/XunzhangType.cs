/*
 * Medal kinds whose hundreds digit, 1 to 5, groups them; the last digit tells a group's members
 * apart.
 */
namespace Valsania.Manager
{
    /// <summary>
    /// 勋章
    /// </summary>
    public enum XunzhangType
    {
        pc = 100,
        pc_dilong = 101,
        pc_tianlong = 102,
        shooter = 200,
        sniper = 201,
        master = 300,
        zhaohuanshi = 301,
        lieren = 400,
        longqishi = 401,
        yuanguwuling = 500,
        qilongfashi = 501,
    }
}
