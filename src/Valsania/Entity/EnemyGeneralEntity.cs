/*
 * Enemy general character: on load it sets its entity type and marks itself as an enemy. It draws
 * no health bar and stops its AI after the base death handling.
 */
using UnityEngine;
using Horizon;
using Horizon.Model;

namespace Valsania.Entity
{
    public class EnemyGeneralEntity : CharacterEntity
    {
        public EnemyGeneralEntity()
            : base()
        {

        }

        public override void LoadFinish()
        {
            base.LoadFinish();
            entityType = EntityType.EnemyGeneral;

            shapeData = new BaseShapeInfo();

            isEnemy = true;
        }

        public override void ShowProgress()
        {
            
        }

        public override void Dead()
        {
            base.Dead();
            aiController.StopAI();
        }

        public override void Clear()
        {
            base.Clear();
        }
    }
}
