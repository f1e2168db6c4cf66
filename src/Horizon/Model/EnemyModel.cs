/*
 * Serializable data for one enemy entry: an integer type, three floats and an integer jingshi.
 */
using UnityEngine;
using System;

namespace Horizon.Model
{
    [Serializable]
    public class EnemyModel
    {
        public int enemyType;
        public float birthTime;
        public float birthPositionY;
        public float birthPositionDeltaX;
        public int jingshi;
    }
}
