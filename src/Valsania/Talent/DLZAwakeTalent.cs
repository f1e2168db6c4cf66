/*
 * Talent that sets the talent manager's xunhuaPercent to 15 plus 5 for each level above 1. For
 * example, level 3 gives 15 + 2 * 5 = 25.
 */
namespace Valsania.Talent
{
    /// <summary>
    /// 东鲁佐-巡花觉醒天赋
    /// </summary>
    public class DLZAwakeTalent : BaseTalentNode
    {
        public DLZAwakeTalent()
        {

            talentType = Manager.TalentType.DLZAwakeTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // Nothing from model.data is read. Level 0 leaves the previous percent and still
            // returns true.
            if (talentLevel == 1)
            {
                Main.GetTalentManager().xunhuaPercent = 15;
            }
            else if (talentLevel == 2)
            {
                Main.GetTalentManager().xunhuaPercent = 20;
            }
            else if (talentLevel == 3)
            {
                Main.GetTalentManager().xunhuaPercent = 25;
            }
            else if (talentLevel == 4)
            {
                Main.GetTalentManager().xunhuaPercent = 30;
            }
            return true;
        }
    }
}
