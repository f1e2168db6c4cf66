/*
 * Camp entity that reads its HallModel after the base setup. It keeps the model's hp and gives
 * itself a RoundShape of the model's radius for area checks; a model that is not a HallModel
 * throws on the cast.
 */
using UnityEngine;
using Horizon.Model;

namespace Valsania.Entity
{
    // 大本营
    public class CampEntity : BaseStageEntity
    {
        private int _maxHP;

        //突袭资源
        public int money;

        //容纳士兵上限
        public int maxPopulation;

        //容纳士兵已占用资源
        public int currentPopulation;

        public override void OnInit(EntityModel bmodel)
        {
            base.OnInit(bmodel);
            _maxHP = ((HallModel)bmodel).hp;
            shapeData = new RoundShape();
            ((RoundShape)shapeData).radius = ((HallModel)bmodel).radius;
        }

        public override void LoadFinish()
        {
            base.LoadFinish();
        }
    }
}
