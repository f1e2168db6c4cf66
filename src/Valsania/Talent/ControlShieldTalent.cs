/*
 * Talent that sets the talent manager's controlShieldPercent to 30, 35, 40 or 45 for levels 1 to
 * 4, and its controlShieldBuffId to 10025.
 */
namespace Valsania.Talent
{
    /// <summary>
    /// 控制抗性天赋
    /// </summary>
    public class ControlShieldTalent : BaseTalentNode
    {

        public ControlShieldTalent()
        {
            talentType = Manager.TalentType.ControlShieldTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // Separate ifs behave like else-if here, because the level matches at most one of
            // them.
            if (talentLevel == 1)
            {
                Main.GetTalentManager().controlShieldPercent = 30;
            }
            if (talentLevel == 2)
            {
                Main.GetTalentManager().controlShieldPercent = 35;
            }
            if (talentLevel == 3)
            {
                Main.GetTalentManager().controlShieldPercent = 40;
            }
            if (talentLevel == 4)
            {
                Main.GetTalentManager().controlShieldPercent = 45;
            }
            // This is set on every call, level 0 included, while the percent keeps its previous
            // value at level 0.
            Main.GetTalentManager().controlShieldBuffId = 10025;
            return true;
        }
    }
}
