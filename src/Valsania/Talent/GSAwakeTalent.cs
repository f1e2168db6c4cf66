/*
 * Talent that replaces the character's skill list with a single skill id picked by level, skill1
 * at level 1 through skill4 at level 4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 刚苏-生成觉醒天赋
    /// </summary>
    public class GSAwakeTalent : BaseTalentNode
    {

        public int skill1 = 20007;
        public int skill2 = 20008;
        public int skill3 = 20009;
        public int skill4 = 20010;

        public GSAwakeTalent()
        {

            talentType = Manager.TalentType.GSAwakeTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            // model.data[0] must be the CharacterEntity whose skills are replaced.
            CharacterEntity character = (CharacterEntity)model.data[0];

            if (talentLevel == 1)
            {
                // Clearing first means the list ends with exactly one id, however often Deal runs.
                // At level 0 neither step runs, the list stays as it was, and true is returned.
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
