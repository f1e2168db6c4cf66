/*
 * Skill event data with a speed and a skill ID switched to afterwards.
 */
namespace Horizon.Model
{
    public class KuangbaoSkillEventModel : BaseSkillEventModel
    {
        public float speed;
        //打完切这个SkillID,普攻之类的
        public int finishSkillId;
    }
}
