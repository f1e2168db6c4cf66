/*
 * Talent that stores a buff id picked by level, 20110 at level 1 through 20113 at level 4, in the
 * talent manager's controlFlyBuffId.
 */
namespace Valsania.Talent
{
    /// <summary>
    /// 控制飞行时间天赋
    /// </summary>
    public class ControlFlyTalent : BaseTalentNode
    {
        public ControlFlyTalent()
        {
            talentType = Manager.TalentType.ControlFlyTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // model.data is not read here. At level 0 the previous id is kept and true is still
            // returned.
            if (talentLevel == 1)
            {
                Main.GetTalentManager().controlFlyBuffId = 20110;
            }
            else if (talentLevel == 2)
            {
                Main.GetTalentManager().controlFlyBuffId = 20111;
            }
            else if (talentLevel == 3)
            {
                Main.GetTalentManager().controlFlyBuffId = 20112;
            }
            else if (talentLevel == 4)
            {
                Main.GetTalentManager().controlFlyBuffId = 20113;
            }
            return true;
        }
    }
}
