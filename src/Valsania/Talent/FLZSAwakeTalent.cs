/*
 * Talent that replaces the character's skill list with one skill id chosen by level, skill1 at
 * level 1 through skill4 at level 4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// Felzisk-瞬热觉醒天赋
    /// </summary>
    public class FLZSAwakeTalent : BaseTalentNode
    {
        public int skill1 = 10204;
        public int skill2 = 10205;
        public int skill3 = 10206;
        public int skill4 = 10207;

        public FLZSAwakeTalent()
        {

            talentType = Manager.TalentType.FLZSAwakeTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // model.data[0] must hold the CharacterEntity whose skillList is rewritten.
            CharacterEntity character = (CharacterEntity)model.data[0];

            if (talentLevel == 1)
            {
                // Clear then Add replaces the list instead of appending, so calling Deal again
                // keeps one entry. At level 0 the list is left untouched and true is still
                // returned.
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
