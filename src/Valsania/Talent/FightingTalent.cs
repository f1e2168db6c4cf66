/*
 * Talent that adds a buff chosen by level, buff1 at level 1 through buff4 at level 4, to the
 * character passed in model.data[0].
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    public class FightingTalent : BaseTalentNode
    {
        public int buff1 = 20020;

        public int buff2 = 20021;

        public int buff3 = 20022;

        public int buff4 = 20023;

        public FightingTalent()
        {
            talentType = TalentType.FightingTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // A non-CharacterEntity in the first slot makes this cast throw.
            CharacterEntity character = (CharacterEntity)model.data[0];
            if (talentLevel == 1)
            {
                character.AddBuff(buff1);
                return true;
            }
            else if (talentLevel == 2)
            {
                character.AddBuff(buff2);
                return true;
            }
            else if (talentLevel == 3)
            {
                character.AddBuff(buff3);
                return true;
            }
            else if(talentLevel == 4)
            {
                character.AddBuff(buff4);
                return true;
            }
            // Any level outside 1 to 4 adds nothing and returns false, unlike AddCritTalent,
            // BloodThirstyTalent and CritSlowTalent, which return true there.
            return false;
        }
    }
}
