/*
 * Skill event data for a summoned object placed by areaPositionInfo. It has shapeType (default 0),
 * two radius params and a duration.
 */
namespace Horizon.Model
{
    public class CallBeatenObjectSkillEventModel : BaseSkillEventModel {
        public int shapeType = 0;
        //pvp范围内圈半径
        public float param1;
        //pvp范围外圈半径
        public float param2;
        public float duration;
        public PositionInfo areaPositionInfo = new PositionInfo();
    }
}
