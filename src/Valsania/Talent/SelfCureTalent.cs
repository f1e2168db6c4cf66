/*
 * Talent that sets the static MyGameManager.selfCurvePercent to 0.01 times the level, for levels 1
 * to 4.
 */
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 自身恢复天赋
    /// </summary>
    public class SelfCureTalent : BaseTalentNode
    {
        public int buff1 = 20000;

        public int buff2 = 20001;

        public int buff3 = 20002;

        public int buff4 = 20003;

        public SelfCureTalent()
        {
            talentType = TalentType.SelfCureTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // The field is static, so the value persists after Deal. Level 0 keeps the previous
            // value and still returns true.
            if (talentLevel == 1)
            {
                MyGameManager.selfCurvePercent = 0.01f;
            }
            else if (talentLevel == 2)
            {
                MyGameManager.selfCurvePercent = 0.02f;
            }
            else if (talentLevel == 3)
            {
                MyGameManager.selfCurvePercent = 0.03f;
            }
            else if (talentLevel == 4)
            {
                MyGameManager.selfCurvePercent = 0.04f;
            }
            return true;
        }
    }
}
