/*
 * Skill event data for calling an entity. It holds an alert area shown for alertDuration, a prefab
 * path and death audio, whether it can be attacked or is an enemy, stat percentages, an
 * owner-blood share, a lifetime, placement by PositionType, socket, owner index and x/y offsets,
 * an optional move, and buffs.
 */
using System.Collections.Generic;

namespace Horizon.Model
{
    public class CallEntitySkillEventModel : BaseSkillEventModel
    {
        public string alertArea;
        public float alertDuration;
        public string path;
        public string dead_audio;
        public bool canBeAttack;
        public bool isEnemy;
        public bool useCurrentHp;
        /// <summary>
        /// The six stat percentages each start at 100, not 0.
        /// </summary>
        public float hp_percnet = 100;
        public float atk_percnet = 100;
        public float mag_percnet = 100;
        public float def_percnet = 100;
        public float mag_def_percnet = 100;
        public float crt_percnet = 100;
        public int enemyType;
        public int jingshi;
        public float takeOwnerBloodPercent;
        public float duration;
        public PositionType positionType;
        public int socketId;
        public bool isMove;
        public int moveToSocket;
        public int indexInOwner;
        public float yDistance;
        public float xDistance;
        public bool isMagic;

        public List<BuffRateInfo> buffList = new List<BuffRateInfo>();
    }
}
