using UnityEngine;
using Horizon.Model;
using Horizon.Loader;
using Horizon.Clan;

namespace Valsania.Entity
{
    public class HallModel : EntityModel
    {
        public int hp;

        public bool isEnemy;

        public float radius;
    }
}
