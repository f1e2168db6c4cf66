/*
 * Talent that adds one buff to the character in the model, with the buff id picked by level: buff1
 * at level 1 through buff4 at level 4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 嗜血渴望天赋
    /// </summary>
    public class BloodThirstyTalent : BaseTalentNode
    {
        public int buff1 = 20030;

        public int buff2 = 20031;

        public int buff3 = 20032;

        public int buff4 = 20033;

        public BloodThirstyTalent()
        {
            talentType = TalentType.BloodThirstyTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // The first data element is cast to CharacterEntity, so callers must place the
            // character there.
            CharacterEntity character = (CharacterEntity)model.data[0];
            if (talentLevel == 1)
            {
                character.AddBuff(buff1);
            }
            else if (talentLevel == 2)
            {
                character.AddBuff(buff2);
            }
            else if (talentLevel == 3)
            {
                character.AddBuff(buff3);
            }
            else if (talentLevel == 4)
            {
                character.AddBuff(buff4);
            }
            // Returns true at every level, including level 0, where no buff is added.
            return true;
        }
    }
}
