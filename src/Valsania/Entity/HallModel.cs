/*
 * Camp data: hit points, side flag and the radius of its round shape.
 */
using UnityEngine;
using Horizon.Model;

namespace Valsania.Entity
{
    public class HallModel : EntityModel
    {
        public int hp;

        public bool isEnemy;

        public float radius;
    }
}
