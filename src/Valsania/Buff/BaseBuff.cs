/*
 * Base lifecycle for a buff attached to a character. OnStart resets the timer, copies the model's
 * duration and calls the virtual OnAdd, which spawns the model's effect on a target socket.
 * OnUpdate accumulates time and calls OnDestroy once it exceeds duration. OnDestroy adds the
 * model's end buffs to the target, removes this buff from its controller, clears the effect and
 * plays the finish sound. model, target and buffController must be set before OnStart.
 */
using UnityEngine;
using Horizon.Model;
using Valsania.Entity;

namespace Valsania.Buff
{
    /// <summary>
    /// buff基类
    /// </summary>
    public class BaseBuff
    {
        public BaseBuffModel model;
        public Valsania.Components.BuffController buffController;
		
        private const float OVER_EFFECT_DURATION = 10;
		
        public float duration;
        protected float _timeTick;
		
        public CharacterEntity target;
        public CharacterEntity attacker;
		
		public bool isInHalo; /// 用来判断陷阱是否在光环之中.
		
        private EffectEntity _effectEntity;

        public virtual void OnStart()
        {
            _timeTick = 0;
            // The duration is copied so that AddDuration and RefreshDuration change this instance
            // without changing the model.
            duration = model.duration;

            OnAdd();
        }
		
        public virtual void OnAdd()
        {
			/// buff特效
            if (model.effect != string.Empty)
            {
                 AddEffect(model.effect, model.effectSocketID);
            }
        }

        public virtual void OnUpdate(float deltaTime)
        {
            _timeTick += deltaTime;

            // The comparison is strict, so a tick landing exactly on duration does not end the
            // buff; the first tick past it does.
            if (_timeTick > duration)
            {
                OnDestroy();
            }
        }

        public virtual void OnDeal()
        {
        }

        public virtual void OnDestroy()
        {
			/// 消失后添加新buff.
			for (int i = 0; i < model.endBuffList.Count; i++) 
			{
				// End buffs go to the same target, with the original attacker passed along.
				target.AddBuff(model.endBuffList[i], attacker, false);
			}
			
            buffController.removeBuff(this);

            DeleteEffect();
			if(!string.IsNullOrEmpty(model.finishSound))
			{
				Main.GetAudioManager().PlayAudio(model.finishSound, false, Camera.main.transform, false);
			}
        }
		
        public void AddDuration(float duration)
        {
            // Extends the lifetime without resetting the time already spent.
            this.duration += duration;
        }
		
        public void RefreshDuration(float duration)
        {
            // Restarts the lifetime with a new length.
            this.duration = duration;
            _timeTick = 0;
        }
		
        private void AddEffect(string effect, int socketID)
        {
			// socketID indexes target.socketList; an out-of-range index logs an error and spawns
			// nothing.
			if(target.socketList.Count <= socketID)
			{
				Debug.LogError("socketId : " + socketID + "    model : " + model.id + "   target : " + target.name + "   effect : " + effect);
				return;
			}
            EffectModel temp = EffectModelPool.GetInstance().Pop();
            temp.path = effect;
            temp.play = true;
            temp.push = true;
			temp.isOnSocket = true;
			// The effect takes the model's duration, not this instance's possibly changed duration
			// field.
			temp.duration = this.model.duration;
			
				
			/// 特效ID，要给特效列表创建个ID，方便删除选择
			temp.id = Main.GetEntityManager().CreateID();

			temp.scale = new Vector3(target.characterInfo.effectScale, target.characterInfo.effectScale, target.characterInfo.effectScale);
            _effectEntity = Main.GetEntityManager().OnSpawn<EffectEntity>(temp);
            // Parented to the socket at its local origin, so the effect follows the target.
            _effectEntity.transform.parent = target.socketList[socketID].transform;
            _effectEntity.transform.localPosition = new Vector3(0, 0, 0);
        }

		/// 清理buff特效
        private void DeleteEffect()
        {
            if (_effectEntity != null)
            {
                _effectEntity.Clear ();
            }
        }
    }
}
