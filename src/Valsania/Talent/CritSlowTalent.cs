/*
 * Talent that adds one buff to the character in the model, with the id chosen by level from buff1
 * through buff4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 暴击减速小怪移速天赋
    /// </summary>
    public class CritSlowTalent : BaseTalentNode
    {
        /// <summary>
        /// +Buff 降低小怪移速XX%
        /// </summary>
        public int buff1 = 20010;
        public int buff2 = 20011;
        public int buff3 = 20012;
        public int buff4 = 20013;

        public CritSlowTalent()
        {
            talentType = TalentType.CritSlowTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // model.data[0] must be a CharacterEntity, or the cast throws InvalidCastException.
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
            // Returns true regardless of level, so at level 0 it reports success without adding a
            // buff.
            return true;
        }
    }
}
