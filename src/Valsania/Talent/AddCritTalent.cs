/*
 * Talent that adds one buff to the character passed in the model, with the buff id picked by
 * talent level: buff1 at level 1 through buff4 at level 4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 暴击伤害+XX天赋
    /// </summary>
    public class AddCritTalent : BaseTalentNode
    {
        public int buff1 = 20040;
        public int buff2 = 20041;
        public int buff3 = 20042;
        public int buff4 = 20043;

        public AddCritTalent()
        {
            talentType = TalentType.AddCritTalent;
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
            // Returns true even at level 0, when no buff is added.
            return true;
        }
    }
}
