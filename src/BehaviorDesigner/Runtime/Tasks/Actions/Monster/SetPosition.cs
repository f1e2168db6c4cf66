/*
 * Only on its first start, moves the owner horizontally to xPosition if the owner's x is greater
 * than 10, keeping y and z unchanged.
 */
using UnityEngine;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Monster")]
    public class SetPosition : Action {
        public SharedFloat xPosition;

        private bool _isSet;
        private CharacterEntity _fighatbleEntity;

        public SetPosition()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
            }
        }

        public override void OnStart() {
            if (_isSet) {
                return;
            }
            // Set before the position check, so an entity at x 10 or less on the first start is
            // never moved, even if it later passes 10.
            _isSet = true;
            if (_fighatbleEntity.go.transform.position.x>10) {
                _fighatbleEntity.go.transform.position = new Vector3(xPosition.Value, _fighatbleEntity.go.transform.position.y, _fighatbleEntity.go.transform.position.z);
            }
        }
    }
}
