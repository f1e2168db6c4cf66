/*
 * Talent that sets the character's fightData.rootParam to a level-based value while the hp ratio
 * is below a level-based threshold, and to 0 otherwise. The thresholds run 0.1, 0.15, 0.2 and 0.25
 * for levels 1 to 4.
 */
using Valsania.Entity;
using Valsania.Manager;

namespace Valsania.Talent
{
    /// <summary>
    /// 根源天赋
    /// </summary>
    public class RootTalent : BaseTalentNode
    {
        public RootTalent()
        {
            talentType = TalentType.RootTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            CharacterEntity character = (CharacterEntity)model.data[0];
            // Both sides are cast to float so the ratio is fractional. For example, hp 90 of maxHP
            // 1000 gives 0.09, which at level 1 is below 0.1 and sets 0.05. With maxHP 0 the ratio
            // is NaN or infinity, fails every test, and yields 0.
            float percent = (float)character.fightData.hp / (float)character.fightData.maxHP;
            if (talentLevel == 1)
            {
                if (percent < 0.1f)
                {
                    character.fightData.rootParam = 0.05f;
                }
                else
                {
                    character.fightData.rootParam = 0f;
                }
            }
            else if (talentLevel == 2)
            {
                if (percent < 0.15f)
                {
                    character.fightData.rootParam = 0.08f;
                }
                else
                {
                    character.fightData.rootParam = 0f;
                }
            }
            else if (talentLevel == 3)
            {
                if (percent < 0.2f)
                {
                    character.fightData.rootParam = 0.11f;
                }
                else
                {
                    character.fightData.rootParam = 0f;
                }
            }
            else if (talentLevel == 4)
            {
                if (percent < 0.25f)
                {
                    character.fightData.rootParam = 0.15f;
                }
                else
                {
                    character.fightData.rootParam = 0f;
                }
            }
            // Each call rewrites rootParam, so it follows the current hp; at level 0 it is left
            // unchanged.
            return true;
        }
    }
}
