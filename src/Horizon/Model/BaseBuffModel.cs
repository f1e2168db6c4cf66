/*
 * Common buff definition: identity, display and effect strings, socket, duration, type and target
 * type. endBuffList holds buff IDs and starts empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Horizon.Model
{
    public class BaseBuffModel
    {
        public int id;
        public string name;
        public string discription;
        public string img;
        public string effect;
        public string finishSound;
        public int effectSocketID;
        public float duration;//-1 超时后结束
        public BuffType buffType;
        public BuffTargetType buffTargetType;
        public List<int> endBuffList = new List<int>();
        public BaseBuffModel()
        {
        }
    }
}
