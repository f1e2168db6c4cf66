/*
 * Talent that replaces the character's skill list with a single skill id chosen by talent level,
 * skill1 at level 1 through skill4 at level 4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 马宝-风扇觉醒天赋
    /// </summary>
    public class BMFSAwakeTalent : BaseTalentNode
    {
        public int skill1 = 20205;
        public int skill2 = 20206;
        public int skill3 = 20207;
        public int skill4 = 20208;

        public BMFSAwakeTalent()
        {
            talentType = TalentType.BMFSAwakeTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // model.data[0] must hold the CharacterEntity whose skillList is rewritten.
            CharacterEntity character = (CharacterEntity)model.data[0];

            if (talentLevel == 1)
            {
                // Clearing before adding replaces the list instead of appending, so repeated calls
                // keep one entry. For example, level 3 leaves only skill3's id, and level 0 leaves
                // the list untouched but still returns true.
                character.skillList.Clear();
                character.skillList.Add(skill1);
            }
            else if (talentLevel == 2)
            {
                character.skillList.Clear();
                character.skillList.Add(skill2);
            }
            else if (talentLevel == 3)
            {
                character.skillList.Clear();
                character.skillList.Add(skill3);
            }
            else if (talentLevel == 4)
            {
                character.skillList.Clear();
                character.skillList.Add(skill4);
            }
            return true;
        }
    }
}
