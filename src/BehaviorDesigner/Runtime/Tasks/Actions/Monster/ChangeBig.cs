/*
 * One-shot action that enlarges the owner's first child transform by a factor. The first update
 * plays the skill2 animation and a sound, starts a coroutine and succeeds at once. Later updates
 * only succeed, because _isChanged is never cleared. The coroutine waits one second of unpaused
 * time, scales the size recorded in OnAwake by value, and then returns to idle.
 */
using UnityEngine;
using System.Collections;
using Valsania.Entity;

namespace BehaviorDesigner.Runtime.Tasks.Actions.Monster
{
    [TaskCategory("Common")]
    public class ChangeBig : Action {
        public SharedFloat value;//倍数
        
        private CharacterEntity _fighatbleEntity;
        private bool _isChanged;

        /// <summary>
        /// Recorded once in OnAwake, so the new scale is always computed from the starting size and
        /// never compounds; with value 2, a scale of (1,1,1) becomes (2,2,2).
        /// </summary>
        private Vector3 _originalScale;

        public ChangeBig()
        {
            
        }

        public override void OnAwake()
        {
            base.OnAwake();
            if (Owner.mBaseEntity!=null) {
                _fighatbleEntity=(CharacterEntity)Owner.mBaseEntity;
                _originalScale = _fighatbleEntity.go.transform.GetChild(0).transform.localScale;
            }
        }

        public override TaskStatus OnUpdate() {
            if (_isChanged) {
                return TaskStatus.Success;
            }
            _isChanged = true;
            _fighatbleEntity.AddAnimation("skill2", true);
            Main.GetAudioManager().PlayAudio("audio/character/enemy/huoqiuguai_bianda", false, Camera.main.transform, false);
            StartCoroutine(ChangeBigCor());
            return TaskStatus.Success;
        }

        private IEnumerator ChangeBigCor()
        {
            float _tick = 0;
            // Time adds up only on frames where the entity is not stopped, so a pause stretches
            // the one-second wait.
            while (_tick<1) {
                if (_fighatbleEntity.isStop) {//判断是否处于停止状态
                    yield return null;
                    continue;
                }
                _tick += Time.deltaTime;
                yield return null;
            }
            yield return null;
            float x = _originalScale.x * value.Value;
            float y = _originalScale.y * value.Value;
            float z = _originalScale.z * value.Value;
            _fighatbleEntity.go.transform.GetChild(0).transform.localScale = new Vector3(x, y, z);
            yield return null;
            _fighatbleEntity.PlayIdleAnimation(true);
        }
    }
}
