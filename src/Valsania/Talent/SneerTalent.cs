/*
 * Talent that sets the static MyGameManager.MAX_ATTRACT_NUMBER to the level plus 2, from 3 at
 * level 1 to 6 at level 4.
 */
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 嘲讽天赋
    /// </summary>
    public class SneerTalent : BaseTalentNode
    {

        public SneerTalent()
        {
            talentType = TalentType.SneerTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // model is not read here. At level 0 the static keeps its previous value and Deal
            // returns true.
            if (talentLevel == 1)
            {
                MyGameManager.MAX_ATTRACT_NUMBER = 3;
            }
            else if (talentLevel == 2)
            {
                MyGameManager.MAX_ATTRACT_NUMBER = 4;
            }
            else if (talentLevel == 3)
            {
                MyGameManager.MAX_ATTRACT_NUMBER = 5;
            }
            else if (talentLevel == 4)
            {
                MyGameManager.MAX_ATTRACT_NUMBER = 6;
            }
            return true;
        }
    }
}
