/*
 * Talent that rolls, on each Deal, a chance to revive the character in model.data[0], from 5
 * percent at level 1 up to 20 percent at level 4. The revive runs as the character's ReviveCor
 * coroutine, started on the Main instance.
 */
using Valsania.Entity;
using Valsania.Manager;
using UnityEngine;

namespace Valsania.Talent
{
    /// <summary>
    /// 复活天赋
    /// </summary>
    public class RebirthTalent : BaseTalentNode
    {
        public RebirthTalent()
        {
            talentType = TalentType.RebirthTalent;
        }

        public override bool Deal(TalentModel model)
        {
            base.Deal(model);
            CharacterEntity character = (CharacterEntity)model.data[0];
            float percent = 0;

            if (talentLevel == 1)
            {
                percent = 5f;
            }
            else if (talentLevel == 2)
            {
                percent = 10f;
            }
            else if (talentLevel == 3)
            {
                percent = 15f;
            }
            else if (talentLevel == 4)
            {
                percent = 20f;
            }

            // Random.Range with ints excludes the upper bound, giving 0 to 99. At level 2 the ten
            // rolls 0 to 9 pass, a 10 percent chance, and at level 0 no roll passes.
            int rate = Random.Range(0, 100);

            if(rate < percent)
            {
                Main.GetInstance().StartCoroutine(character.ReviveCor());
                return true;
            }

            // The return value tells the caller whether a revive coroutine was started.
            return false;
        }
    }
}
