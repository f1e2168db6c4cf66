/*
 * Talent that sets the static MyGameManager.CD_SLOW from 0.9 at level 1 down to 0.75 at level 4,
 * in steps of 0.05.
 */
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// cd保护天赋
    /// </summary>
    public class CDCoolDownTalent : BaseTalentNode
    {

        public CDCoolDownTalent()
        {
            talentType = TalentType.CDCoolDownTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // The field is static, so the value stays after Deal returns. At level 0 it keeps its
            // previous value and Deal still returns true.
            if (talentLevel == 1)
            {
                MyGameManager.CD_SLOW = 0.9f;
            }
            else if (talentLevel == 2)
            {
                MyGameManager.CD_SLOW = 0.85f;
            }
            else if (talentLevel == 3)
            {
                MyGameManager.CD_SLOW = 0.8f;
            }
            else if (talentLevel == 4)
            {
                MyGameManager.CD_SLOW = 0.75f;
            }
            return true;
        }
    }
}
