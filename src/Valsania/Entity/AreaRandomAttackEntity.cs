/*
 * Drops strikes at random points inside a configured rectangle for a set time. After LoadFinish
 * attaches the entity, each Update adds to a running tick and clears the entity once the tick
 * passes duration. Until then, a countdown fires a strike whenever it drops below zero: it spawns
 * an effect, runs a round search and restarts the countdown at a random length. The search reports
 * targets to Beat, which applies damage and hit buffs.
 */
using Horizon.Model;
using UnityEngine;

namespace Valsania.Entity
{
	/// <summary>
	/// Init data for AreaRandomAttackEntity: its event model and its owner.
	/// </summary>
	public class AraEntityModel:EntityModel
	{
		public AreaRandomAttackSkillEventModel attackSkillEventModel;
		public CharacterEntity owner;
	}
    public class AreaRandomAttackEntity : BaseAttackEntity
    {
	    private AreaRandomAttackSkillEventModel _eventModel;

	    private FightData _fightData;

	    /// <summary>
	    /// Seconds since the first Update; past duration, the entity clears itself.
	    /// </summary>
	    private float _tick = 0;

	    /// <summary>
	    /// Countdown to the next strike; because it starts at 0, the first Update strikes at once.
	    /// </summary>
	    private float _currentDuration = 0;
	    
        public AreaRandomAttackEntity()
        {
            
        }

	    public override void OnInit(EntityModel bmodel)
	    {
		    _eventModel = (bmodel as AraEntityModel).attackSkillEventModel;
		    owner = (bmodel as AraEntityModel).owner;
		    isMagic = owner.isMagic;
		    isEnemy = owner.isEnemy;
		    _fightData = owner.fightData.Clone();
		    _fightData.owner = this;

		    fieldOfView = owner.fieldOfView;
		    base.OnInit(bmodel);
	    }
	    
        public override void LoadFinish()
        {
	        transform.parent = attachingObject;
	        transform.localPosition = Vector3.zero;
	        transform.localEulerAngles = Vector3.zero;
	        
	        IsLoadFinish = true;
	        name = "AreaRandomAttackEntity";
        }
        
        public void Update()
        {
	        base.Update();
	        if (isStop)
	        {
		        return;
	        }

	        _tick += Time.deltaTime;
	        if (_tick > _eventModel.duration)
	        {
		        this.Clear();
		        return;
	        }

	        _currentDuration -= Time.deltaTime;
	        if (_currentDuration < 0.0f)
	        {	
		        float x =  Random.Range(_eventModel.minX,_eventModel.maxX);
		        float y =  Random.Range(_eventModel.minY,_eventModel.maxY);
		        EffectModel effectModel = EffectModelPool.GetInstance().Pop();
		        effectModel.path=_eventModel.effectPath;
		        effectModel.play=true;
		        effectModel.push=true;
		        effectModel.duration=2;
		        effectModel.isOnSocket=false;
		        effectModel.id=Main.GetEntityManager().CreateID();
		        // The entity itself jumps to the random point, keeping its z, so the round search
		        // below is centered there.
		        transform.position = new Vector3(x,y,transform.position.z);
		        effectModel.target=transform;
		        effectModel.localPosition=Vector3.zero;
		        var ef= Main.GetEntityManager().OnSpawn<EffectEntity>(effectModel);
		        // The effect is detached so it stays at this point when the entity moves for the
		        // next strike.
		        ef.transform.parent = null;
		        ef.transform.position =transform.position;
		        
		        RoundShape info = new RoundShape();
		        info.radius = _eventModel.radius;

		        HitAmountsInfo info1 = new HitAmountsInfo();
		        // Every target inside radius is eligible.
		        info1.attackAmountsType = AttackAmountsType.all;
		        
		        FindTargetInRound(info,info1);
		        
		        // For example, minDuration 0.5 and maxDuration 1.5 give a gap somewhere between
		        // the two before the next strike.
		        _currentDuration = Random.Range(_eventModel.minDuration,_eventModel.maxDuration);
	        }
        }

        /// <summary>
        /// There is no hit list or block check here, so a target caught by two strikes is damaged
        /// by each; buffs roll only when the damage was above 0.
        /// </summary>
        public override void Beat(System.Collections.Generic.List<CharacterEntity> targets)
        {
	        base.Beat(targets);
	        for (int i = 0; i < targets.Count; i++)
	        {
		        var hurt = targets[i].BeatenBackClient(_fightData,owner,_eventModel.beatenInfo,_eventModel.beatenEffectInfo,_eventModel.hitPercent);

		        if (hurt==0)
		        {
			        continue;
		        }
		        
		        for (int j = 0; j < _eventModel.hitBuffIDList.Count; j++)
		        {
			        float random = Random.Range(0f,100f);
			        if (random < _eventModel.hitBuffIDList[j].rate)
			        {
				        targets[i].AddBuff(_eventModel.hitBuffIDList[j].buffID,owner,false);    
			        }
		        }
	        }
        }

    }
}
