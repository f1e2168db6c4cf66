/*
 * Turns an editor skill model into one comma-separated text record and writes it to
 * Resources/skill/<skillID>.txt under the project's data folder. SaveSkillData passes the model to
 * SaveClientData. That method writes the header, the animation list, the event containers, the
 * skill properties and the conditions, and hands nested structures to the static Set* helpers.
 * Every helper appends to the same StringBuffer, so the order of the calls is the file format, and
 * a reader has to consume values in exactly this sequence. Most lists are written as a count, then
 * '{', one '[...]' group per item, then '}'; several lists carry only the count before their
 * items.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;
using Horizon.Model;

namespace Horizon.SkillEditor
{
    /// <summary>
    /// Has no fields and holds no state; each helper receives the buffer it appends to, so the
    /// helpers can only be used while a save is in progress.
    /// </summary>
    public class SkillDataSaveHelper
    {

        /// <summary>
        /// Writes only the client record. Only the final file write is inside a try, so any
        /// exception raised while the record is built escapes to the caller and no file is written;
        /// a failed cast is one example.
        /// </summary>
        public static void SaveSkillData(SkillResourceModel skillModel)
        {
            SaveClientData(skillModel);
        }

        static void SaveClientData(SkillResourceModel skillModel)
        {
            // In the editor, Application.dataPath is the project's Assets folder, so the record
            // lands inside a Resources folder below it.
            string path = Application.dataPath + "/Resources/skill/";
            // CreateDirectory also creates missing parent folders; the Exists check skips the call
            // when the folder is already there.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // Example: skillID 1001 gives ".../Resources/skill/1001.txt". Saving the same ID again
            // replaces that file, because the writer below opens it with append set to false.
            path = path + skillModel.skillID + ".txt";

            // The buffer starts empty, so the skill ID is the first field and nothing comes before
            // it.
            StringBuffer data = new StringBuffer(string.Empty);

            // The count is read once and written before the loop, so the number in the file
            // matches the '[...]' groups written after it.
            int animationNumber = skillModel.animationListModel.skillAnimationModelList.Count;
            // Example: skill 7 with one animation of length 1.5 named run, with no effects,
            // distance 2 and an empty curve, produces "7,1,{[1.5,run,0,2,0,]}".
            data.SetInt(skillModel.skillID);//技能ID
            data.SetInt(animationNumber);//动作个数
            data.SetMark("{");

            for (int i = 0; i < animationNumber; i++) {
                // Each animation is wrapped in '[' and ']', and the whole list sits inside '{' and
                // '}'. Marks carry no trailing comma, unlike values.
                data.SetMark("[");

                SkillAnimationResourceModel animModel = skillModel.animationListModel.skillAnimationModelList[i];

                data.SetFloat(animModel.length);//动作时长
                data.SetString(animModel.skillAnimationName);//动作名
                // Effect names are written bare after their count, with no brackets, so the reader
                // relies on the count alone to know how many names to take.
                int number = animModel.effectList.Count;
                data.SetInt(number);//移动效果个数
                for (int j = 0; j < number; j++) {
                    data.SetString(animModel.effectList[j]);//移动效果
                }
                data.SetFloat(animModel.distance);//动作距离
                // curve.length is the number of keyframes. Each key writes five values: time,
                // value, in tangent, out tangent and tangent mode. Two keys therefore give "2,"
                // followed by ten fields.
                int curveNumber = animModel.curve.length;
                data.SetInt(curveNumber);//曲线点数
                for (int j = 0; j < curveNumber; j++) {
                    Keyframe keyPoint = animModel.curve.keys[j];
                    data.SetFloat(keyPoint.time);
                    data.SetFloat(keyPoint.value);
                    data.SetFloat(keyPoint.inTangent);
                    data.SetFloat(keyPoint.outTangent);
                    data.SetInt(keyPoint.tangentMode);
                }
                data.SetMark("]");
            }

            // The event containers follow straight after the closing brace, and then the
            // properties. None of these sections is labelled; their position alone identifies
            // them.
            data.SetMark("}");

            //设置技能事件
            SetClientSkillContainerData(data, skillModel.eventListModel.skillEventContainerListModel);

            //设置技能属性
            data.SetBool(skillModel.propertyModel.needToTurnZ);
            // This bool follows needToTurnZ. The property block is a flat run of values with no
            // count and no marks, so adding, removing or reordering a field here shifts every
            // later value for the reader.
            data.SetBool(skillModel.propertyModel.turnToRight);
            data.SetBool(skillModel.propertyModel.needToTurnToTarget);
            data.SetBool(skillModel.propertyModel.needToTap);
            data.SetBool(skillModel.propertyModel.backToIdle);
            data.SetString(skillModel.propertyModel.tapObject);
            data.SetBool(skillModel.propertyModel.canBreak);
            data.SetBool(skillModel.propertyModel.canCancel);
            data.SetFloat(skillModel.propertyModel.duration);
            data.SetFloat(skillModel.propertyModel.cd);
            data.SetInt(skillModel.propertyModel.levelUnlock);
            // Enums are stored as their integer values, so changing the numbering of FindTargetWay
            // members changes how files already saved are read back. The same holds for every enum
            // cast in this file.
            data.SetInt((int)skillModel.propertyModel.findTargetWay);
            data.SetString(skillModel.propertyModel.name);
            data.SetString(skillModel.propertyModel.discription);
            data.SetInt(skillModel.propertyModel.nameTranslateID);
            data.SetInt(skillModel.propertyModel.discripTranslateID);
            data.SetInt(skillModel.propertyModel.cdTranslateID);
            data.SetString(skillModel.propertyModel.image);

            // Conditions are written as a count, then, for each condition, its type number
            // followed by fields that depend on the type. No braces or brackets are used here.
            int conditionNumber = skillModel.propertyModel.conditionList.Count;
            data.SetInt(conditionNumber);
            for (int i = 0; i < conditionNumber; i++) {
                SkillBaseConditionModel args = skillModel.propertyModel.conditionList[i];
                data.SetInt((int)args.conditionType);
                // A blood condition adds its comparison type and a float value.
                // HasEnemyInAttackRange adds one float. Any other condition type writes only its
                // type number.
                switch (args.conditionType) {
                    case ConditionType.blood:
                        // The cast throws if the object is not a BloodCondition even though its
                        // type says blood. That aborts the whole save, because this code runs
                        // before the try.
                        BloodCondition bc = (BloodCondition)args;
                        data.SetInt((int)bc.compairType);
                        data.SetFloat(bc.value);
                        break;
                    case ConditionType.HasEnemyInAttackRange:
                        HasEnemyInAttackRange hc = (HasEnemyInAttackRange)args;
                        data.SetFloat(hc.attackRange);
                        break;
                }
            }

            // The whole record is built in memory first and written in one step; StreamWriter with
            // false replaces any existing file. Any exception from the write is logged as an error,
            // so a failed save is reported.
            try {
                StreamWriter sw = new StreamWriter(path, false);
                sw.Write(data.GetData());
                sw.Close();
            }
            catch (Exception e) {
                Debug.LogError("Failed to save skill data to " + path + ": " + e);
            }

        }

        /// <summary>
        /// Writes the container count and '{', then one '[time, events]' group per container, then
        /// '}'. Example: two containers at times 0 and 0.5 with no events give
        /// "2,{[0,0,{}][0.5,0,{}]}".
        /// </summary>
        static void SetClientSkillContainerData(StringBuffer sb, System.Collections.Generic.List<SkillEventContainerModel> skillEventContainerListModel)
        {
            int skillContainerNumber = skillEventContainerListModel.Count;
            sb.SetInt(skillContainerNumber);
            sb.SetMark("{");

            for (int j = 0; j < skillContainerNumber; j++)
            {
                SkillEventContainerModel skillEventContainer = skillEventContainerListModel[j];

                sb.SetMark("[");
                // The container time comes before its event list, so the reader gets the time
                // first and then the nested count.
                sb.SetFloat(skillEventContainer.time);
                SetClientSkillEventModelList(sb, skillEventContainer.skillEventList);
                sb.SetMark("]");
            }

            sb.SetMark("}");
        }

        /// <summary>
        /// Writes the event count and '{', then one '[...]' group per event holding the event type
        /// followed by a payload that depends on the type, then '}'. The type checks are separate
        /// ifs, but an event has a single type, so at most one block runs. A type with no matching
        /// block, or with an empty one, writes only its type number.
        /// </summary>
        static void SetClientSkillEventModelList(StringBuffer sb, System.Collections.Generic.List<BaseSkillEventModel> skillEventList)
        {
            int skillEventNumber = skillEventList.Count;
            sb.SetInt(skillEventNumber);

            sb.SetMark("{");
            for (int k = 0; k < skillEventNumber; k++)
            {
                BaseSkillEventModel skillEvent = skillEventList[k];

                sb.SetMark("[");
                // The type number is written first so that a reader knows which payload layout to
                // expect before it reads anything else.
                sb.SetInt((int)skillEvent.eventType);

                //AOE
                if (skillEvent.eventType == SkillEventType.AOE)
                {
                    // Each cast in this method throws InvalidCastException when the object's class
                    // does not match its eventType. Because this happens outside the try in
                    // SaveClientData, the save stops and no file is written.
                    AOESkillEventModel aoe = (AOESkillEventModel)skillEvent;
                    // The AOE payload order is: alert area, effect delay, area name and delay,
                    // then position, shape, hit amounts, beaten data, beaten effect, hit info,
                    // target list, move list and hit buffs. Each variable-length part is laid out
                    // by its own helper.
                    sb.SetString(aoe.alertArea);
                    sb.SetFloat(aoe.effectDelayTime);
                    sb.SetString(aoe.areaName);
                    sb.SetFloat(aoe.delayTime);

                    //设置位置
                    SetPositionInfo(sb, aoe.areaPositionInfo);

                    //设置形状
                    SetAreaShapeInfo(sb, aoe.areaShapeInfo);

                    //设置攻击数量
                    SetHitAmountsInfo(sb, aoe.hitAmountsInfo);

                    //设置击飞数据
                    SetBeatenInfo(sb, aoe.beatenInfo);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, aoe.beatenEffectInfo);

                    //填入攻击次数相关信息
                    SetHitInfo(sb, aoe.hitInfo);

                    //设置目标列表
                    SetTargetList(sb, aoe.targetTypeList);

                    //设置移动
                    SetMoveInfo(sb, aoe.moveInfoList);

                    //设置hitbuff
                    SetBuffRateListInfo(sb, aoe.hitBuffIDList);
                }

                //Missile
                if (SkillEventType.Missile == skillEvent.eventType)
                {
                    // The missile's hit amounts come from hitAmountInfo and are written between
                    // speed and the drink-blood percent. They use the same four-int layout as for
                    // an AOE.
                    MissileSkillEventModel missile = (MissileSkillEventModel)skillEvent;

                    sb.SetString(missile.missileName);
                    sb.SetFloat(missile.speed);

                    //设置攻击数量
                    SetHitAmountsInfo(sb, missile.hitAmountInfo);

                    sb.SetFloat(missile.drinkBloodPercent);

                    //填入是否在爆炸效果
                    sb.SetBool(missile.isArea);
                    // Radius and boom effect are written whether or not isArea is set, so the
                    // missile layout does not depend on that flag.
                    sb.SetFloat(missile.radius);
                    sb.SetString(missile.boomEffect);

                    //填入伤害值
                    sb.SetFloat(missile.percent);
                    sb.SetInt(missile.socketID);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, missile.beatenEffectInfo);

                    //设置HitBuffList
                    SetBuffRateListInfo(sb, missile.hitBuffIDList);
                }

                //Attack
                if (SkillEventType.Attack == skillEvent.eventType)
                {
                    // The Attack payload order is: rate, four hit-amount ints, shape, beaten data,
                    // beaten effect, hit type, percent, hit count, duration, drink-blood percent
                    // and target list.
                    AttackSkillEventModel attack = (AttackSkillEventModel)skillEvent;

                    sb.SetFloat(attack.rate);

                    // These four ints repeat SetHitAmountsInfo's fields in the same order, so
                    // attack hit amounts have the same layout as the helper's.
                    sb.SetInt((int)attack.hitAmountsInfo.attackAmountsType);
                    sb.SetInt(attack.hitAmountsInfo.numbers);
                    sb.SetInt(attack.hitAmountsInfo.pvpMaxNumber);
                    sb.SetInt(attack.hitAmountsInfo.pveMaxNumber);

                    //设置攻击范围
                    SetAreaShapeInfo(sb, attack.areaShapeInfo);

                    //设置击飞数据
                    SetBeatenInfo(sb, attack.beatenInfo);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, attack.beatenEffectInfo);

                    //设置hitType
                    sb.SetInt((int)attack.hitType);

                    //设置伤害百分比
                    sb.SetFloat(attack.percent);

                    // Hit count and duration sit between the damage percent and the drink-blood
                    // percent; a reader has to take them in this position.
                    sb.SetInt(attack.hitCount);
                    sb.SetFloat(attack.duration);

                    //设置吸血
                    sb.SetFloat(attack.drinkBloodPercent);

                    //设置目标列表
                    SetTargetList(sb, attack.targetTypeList);
                }

                //AddBuff
                if (SkillEventType.AddBuff == skillEvent.eventType)
                {
                    // Buffs are written as a count and '{', then one '[radius, numbers, target
                    // type, buff ID]' group per buff, then '}'. Example: one buff with radius 3,
                    // numbers 2 and buff ID 50 gives "1,{[3,2,<target type>,50,]}".
                    AddBuffSkillEventModel buffSkillEvent = (AddBuffSkillEventModel)skillEvent;
                    int buffSkillNumber = buffSkillEvent.buffList.Count;
                    sb.SetInt(buffSkillNumber);
                    sb.SetMark("{");
                    for (int t = 0; t < buffSkillNumber; t++)
                    {
                        sb.SetMark("[");
                        sb.SetFloat(buffSkillEvent.buffList[t].radius);
                        sb.SetInt(buffSkillEvent.buffList[t].numbers);
                        sb.SetInt((int)buffSkillEvent.buffList[t].targetType);
                        sb.SetInt(buffSkillEvent.buffList[t].buffID);
                        sb.SetMark("]");
                    }
                    sb.SetMark("}");
                }

                //Effect
                if (SkillEventType.Effect == skillEvent.eventType)
                {
                    // An effect writes its name, then its orientation and socket as ints.
                    EffectSkillEventModel effect = (EffectSkillEventModel)skillEvent;
                    sb.SetString(effect.effectName);
                    sb.SetInt(effect.orientationType);
                    sb.SetInt(effect.socket);
                }

                //SkillFinish
                if (skillEvent.eventType == SkillEventType.SkillFinish)
                {
                }

                //Move
                if (SkillEventType.StartMove == skillEvent.eventType)
                {
                    // StartMove writes only its speed. It is a different type from
                    // SkillEventType.Move, which is handled further down with a
                    // MoveToEnemySkillEventModel.
                    StartMoveSkillEventModel startMove = (StartMoveSkillEventModel)skillEvent;
                    sb.SetFloat(startMove.speed);
                }

                //ChangeSkill
                if (SkillEventType.ChangeSkill == skillEvent.eventType)
                {
                    // Unlike the other lists, the duration is written before the first count. Two
                    // bracketed ID lists follow, normal skills first. Example: duration 0.5,
                    // normal IDs [3] and no skill IDs give "0.5,1,{[3,]}0,{}".
                    ChangeSkillEventModel changeSkill = (ChangeSkillEventModel)skillEvent;
                    int normalSkillNum = changeSkill.normalSkillIDList.Count;
                    sb.SetFloat(changeSkill.duration);
                    sb.SetInt(normalSkillNum);
                    sb.SetMark("{");
                    for (int t = 0; t < normalSkillNum; t++)
                    {
                        sb.SetMark("[");
                        sb.SetInt(changeSkill.normalSkillIDList[t]);
                        sb.SetMark("]");
                    }
                    sb.SetMark("}");

                    int skillIdNum = changeSkill.skillIDList.Count;
                    sb.SetInt(skillIdNum);
                    sb.SetMark("{");
                    for (int t = 0; t < skillIdNum; t++)
                    {
                        sb.SetMark("[");
                        sb.SetInt(changeSkill.skillIDList[t]);
                        sb.SetMark("]");
                    }
                    sb.SetMark("}");
                }

                //CallBeatenObject
                if (SkillEventType.CallBeatenObject == skillEvent.eventType)
                {
                    // The position has a variable length, set by SetPositionInfo. The shape is
                    // written directly as an int and two floats rather than through
                    // SetAreaShapeInfo, so it always has exactly two parameters whatever its type.
                    CallBeatenObjectSkillEventModel callBeatenObjectSkillEventModel = (CallBeatenObjectSkillEventModel)skillEvent;
                    SetPositionInfo(sb, callBeatenObjectSkillEventModel.areaPositionInfo);
                    sb.SetInt(callBeatenObjectSkillEventModel.shapeType);
                    sb.SetFloat(callBeatenObjectSkillEventModel.param1);
                    sb.SetFloat(callBeatenObjectSkillEventModel.param2);
                    sb.SetFloat(callBeatenObjectSkillEventModel.duration);
                }


                if (skillEvent.eventType == SkillEventType.SpecialSkillFinish)
                {
                    // Only the cast runs, and nothing beyond the type number is written. A
                    // mismatched object still makes the cast throw.
                    SpecialSkillFinishSkillEventModel specialSkillFinishSkillEventModel = (SpecialSkillFinishSkillEventModel)skillEvent;
                }

                if (skillEvent.eventType == SkillEventType.Move)
                {
                    // A Move event writes two bools and then the move duration.
                    MoveToEnemySkillEventModel moveToEnemySkillEventModel = (MoveToEnemySkillEventModel)skillEvent;
                    sb.SetBool(moveToEnemySkillEventModel.moveTofront);
                    sb.SetBool(moveToEnemySkillEventModel.isMoveToPlayer);
                    sb.SetFloat(moveToEnemySkillEventModel.moveDuration);
                }

                if (skillEvent.eventType == SkillEventType.FindTarget)
                {
                    // FindTarget writes the target count and then the search method as an int.
                    FindTargetsSkillEventModel findTargetsSkillEventModel = (FindTargetsSkillEventModel)skillEvent;
                    sb.SetInt(findTargetsSkillEventModel.number);
                    sb.SetInt((int)findTargetsSkillEventModel.findTargetWay);
                }

                if (skillEvent.eventType == SkillEventType.AttackByTurn)
                {
                    // The AttackByTurn payload order is: effect socket, path and duration; missile
                    // socket, path and delay; delay; hit percent; two drink-blood values; buff
                    // list; and beaten effect.
                    AttackByTurnSkillEventModel attackByTurnSkillEventModel = (AttackByTurnSkillEventModel)skillEvent;

                    sb.SetInt(attackByTurnSkillEventModel.effectSocket);
                    sb.SetString(attackByTurnSkillEventModel.effectPath);
                    sb.SetFloat(attackByTurnSkillEventModel.effectDuration);
                    sb.SetInt(attackByTurnSkillEventModel.socketId);
                    sb.SetString(attackByTurnSkillEventModel.missilePath);
                    sb.SetFloat(attackByTurnSkillEventModel.missileDelayTime);
                    sb.SetFloat(attackByTurnSkillEventModel.delayTime);

                    sb.SetFloat(attackByTurnSkillEventModel.hitPercent);

                    // Drink-blood rate is written before drink-blood percent; the reader has to
                    // keep this order.
                    sb.SetFloat(attackByTurnSkillEventModel.drinkBloodRate);
                    sb.SetFloat(attackByTurnSkillEventModel.drinkBloodPercent);

                    SetBuffRateListInfo(sb, attackByTurnSkillEventModel.buffList);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, attackByTurnSkillEventModel.beatenEffectInfo);
                }

                if (skillEvent.eventType == SkillEventType.Lighting)
                {
                    // The Lighting payload order is: effect and socket, target count, radius,
                    // target type, containPlayer, search method and light order, then attack
                    // interval, effect duration, beat effect with its socket, and the hit buff
                    // list.
                    LightingSkillEventModel lightingSkillEventModel = (LightingSkillEventModel)skillEvent;

                    sb.SetString(lightingSkillEventModel.effect);
                    sb.SetInt(lightingSkillEventModel.socket);
                    sb.SetInt(lightingSkillEventModel.targetNumber);
                    sb.SetFloat(lightingSkillEventModel.radius);
                    sb.SetInt((int)lightingSkillEventModel.targetType);
                    sb.SetBool(lightingSkillEventModel.containPlayer);
                    sb.SetInt((int)lightingSkillEventModel.findTargetWay);
                    sb.SetInt((int)lightingSkillEventModel.lightOrderType);

                    sb.SetFloat(lightingSkillEventModel.attackIntervel);

                    sb.SetFloat(lightingSkillEventModel.effectDuration);

                    sb.SetString(lightingSkillEventModel.beatEffect);
                    sb.SetInt(lightingSkillEventModel.beatEffectSocket);

                    SetBuffRateListInfo(sb, lightingSkillEventModel.hitBuffList);
                }

                //CallEntity
                if (SkillEventType.CallEntity == skillEvent.eventType)
                {
                    // The CallEntity layout changes with its own flags. enemyType and jingshi are
                    // written only when isEnemy is true, and moveToSocket only when isMove is
                    // true. A reader must read each flag before it can know whether the optional
                    // ints follow.
                    CallEntitySkillEventModel callEntity = (CallEntitySkillEventModel)skillEvent;
                    sb.SetString(callEntity.alertArea);
                    sb.SetFloat(callEntity.alertDuration);

                    sb.SetString(callEntity.path);
                    sb.SetString(callEntity.dead_audio);

                    sb.SetBool(callEntity.canBeAttack);

                    sb.SetBool(callEntity.useCurrentHp);

                    sb.SetBool(callEntity.isEnemy);

                    // Example: when isEnemy is false, the "False," field is followed directly by
                    // takeOwnerBloodPercent.
                    if (callEntity.isEnemy)
                    {
                        sb.SetInt(callEntity.enemyType);
                        sb.SetInt(callEntity.jingshi);
                    }

                    sb.SetFloat(callEntity.takeOwnerBloodPercent);
                    sb.SetFloat(callEntity.duration);

                    sb.SetInt((int)callEntity.positionType);
                    sb.SetInt(callEntity.socketId);
                    sb.SetBool(callEntity.isMove);
                    // When isMove is true, "True," is followed by one socket int and then
                    // indexInOwner. When it is false, indexInOwner comes next.
                    if (callEntity.isMove)
                    {
                        sb.SetInt(callEntity.moveToSocket);
                    }
                    sb.SetInt(callEntity.indexInOwner);

                    sb.SetFloat(callEntity.yDistance);
                    sb.SetFloat(callEntity.xDistance);

                    SetBuffRateListInfo(sb, callEntity.buffList);

                    // isMagic comes after the buff list and before the six stat percentages that
                    // end this payload.
                    sb.SetBool(callEntity.isMagic);

                    sb.SetFloat(callEntity.hp_percnet);
                    sb.SetFloat(callEntity.atk_percnet);
                    sb.SetFloat(callEntity.mag_percnet);
                    sb.SetFloat(callEntity.def_percnet);
                    sb.SetFloat(callEntity.mag_def_percnet);
                    sb.SetFloat(callEntity.crt_percnet);
                }

                //SetDark
                if (skillEvent.eventType == SkillEventType.SetDark)
                {
                    // SetDark and SetBright only cast, so each writes nothing beyond its type
                    // number.
                    SetDarkSkillEventModel argsm = (SetDarkSkillEventModel)skillEvent;
                }

                //SetBright
                if (skillEvent.eventType == SkillEventType.SetBright)
                {
                    SetBrightSkillEventModel argsm = (SetBrightSkillEventModel)skillEvent;
                }

                //AreaRandomAttack
                if (skillEvent.eventType == SkillEventType.AreaRandomAttack)
                {
                    // The AreaRandomAttack payload order is: duration, X range, Y range, duration
                    // range, effect path, radius and hit percent, then hit buffs, beaten data and
                    // beaten effect.
                    AreaRandomAttackSkillEventModel areaRandomAttackSkillEventModel = (AreaRandomAttackSkillEventModel)skillEvent;
                    sb.SetFloat(areaRandomAttackSkillEventModel.duration);
                    sb.SetFloat(areaRandomAttackSkillEventModel.minX);
                    sb.SetFloat(areaRandomAttackSkillEventModel.maxX);
                    sb.SetFloat(areaRandomAttackSkillEventModel.minY);
                    sb.SetFloat(areaRandomAttackSkillEventModel.maxY);
                    sb.SetFloat(areaRandomAttackSkillEventModel.minDuration);
                    sb.SetFloat(areaRandomAttackSkillEventModel.maxDuration);
                    sb.SetString(areaRandomAttackSkillEventModel.effectPath);
                    sb.SetFloat(areaRandomAttackSkillEventModel.radius);

                    sb.SetFloat(areaRandomAttackSkillEventModel.hitPercent);

                    SetBuffRateListInfo(sb, areaRandomAttackSkillEventModel.hitBuffIDList);

                    //设置击飞数据
                    SetBeatenInfo(sb, areaRandomAttackSkillEventModel.beatenInfo);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, areaRandomAttackSkillEventModel.beatenEffectInfo);
                }

                //SlowAnimation
                if (skillEvent.eventType == SkillEventType.SlowAnimation)
                {
                    SlowAnimationSkillEventModel argsm = (SlowAnimationSkillEventModel)skillEvent;
                    // Speed is written before duration.
                    sb.SetFloat(argsm.speed);
                    sb.SetFloat(argsm.duration);
                }

                //ChangeFront
                if (skillEvent.eventType == SkillEventType.ChangeFront)
                {
                    ChangeFrontSkillEventModel argsm = (ChangeFrontSkillEventModel)skillEvent;
                    // ChangeFront writes only its duration.
                    sb.SetFloat(argsm.duration);
                }
                //PostEffect
                if (skillEvent.eventType == SkillEventType.PostEffect)
                {
                    PostEffectSkillEventModel argsm = (PostEffectSkillEventModel)skillEvent;
                    // The post-effect type is stored as an int, followed by the motion-blur
                    // duration.
                    sb.SetInt((int)argsm.postType);
                    sb.SetFloat(argsm.motionBlurDuration);
                }


                //StartOthersAnimation
                if (skillEvent.eventType == SkillEventType.StartOthersAnimation)
                {
                    // StartOthersAnimation only casts; StopOthersAnimation below does not cast at
                    // all. Neither writes anything past its type number.
                    StartOthersAnimationSkillEventModel argsm = (StartOthersAnimationSkillEventModel)skillEvent;
                }

                //StopOthersAnimation
                if (skillEvent.eventType == SkillEventType.StopOthersAnimation)
                {
                }

                //FlyToEnemyWithJihuo
                if (skillEvent.eventType == SkillEventType.FlyToEnemyWithJihuo)
                {
                    FlyToEnemyWithJihuoSkillEventModel argsm = (FlyToEnemyWithJihuoSkillEventModel)skillEvent;
                    // FlyToEnemyWithJihuo writes only its wait time.
                    sb.SetFloat(argsm.flyWaitTime);
                }

                if (skillEvent.eventType == SkillEventType.PlayAudio)
                {
                    PlayAudioSkillEventModel playAudio = (PlayAudioSkillEventModel)skillEvent;
                    // PlayAudio writes only the audio path.
                    sb.SetString(playAudio.audioPath);
                }

                //Laser
                if (skillEvent.eventType == SkillEventType.Laser)
                {
                    LaserSkillEventModel argsm = (LaserSkillEventModel)skillEvent;
                    // All Laser fields are written unconditionally; pauseDuration is present even
                    // when isTargetPause is false.
                    sb.SetString(argsm.laserName);
                    sb.SetInt(argsm.socketId);
                    sb.SetInt((int)argsm.laserType);
                    sb.SetInt(argsm.targetCount);
                    sb.SetFloat(argsm.hitPercent);
                    sb.SetBool(argsm.isTargetPause);
                    sb.SetFloat(argsm.pauseDuration);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, argsm.beatenEffectInfo);
                }

                if (skillEvent.eventType == SkillEventType.Xunhua)
                {
                    XunhuaSkillEventModel model = (XunhuaSkillEventModel)skillEvent;
                    // Xunhua writes only its duration.
                    sb.SetFloat(model.duration);
                }

                if (skillEvent.eventType == SkillEventType.PlayAnimationByTargetPosition)
                {
                    PlayAnimationByTargetPositionEventModel ad = (PlayAnimationByTargetPositionEventModel)skillEvent;
                    // The index comes first, then the item count, then three values per item with
                    // no braces or brackets. Two items give "<index>,2," followed by six fields.
                    sb.SetInt(ad.index);
                    sb.SetInt(ad.itemList.Count);
                    for (int i = 0; i < ad.itemList.Count; ++i)
                    {
                        sb.SetFloat(ad.itemList[i].angleMin);
                        sb.SetFloat(ad.itemList[i].angleMax);
                        sb.SetString(ad.itemList[i].animation);
                    }
                }

                if (skillEvent.eventType == SkillEventType.MoveToRandomPosition)
                {
                    MoveToRandomPositionModel adt = (MoveToRandomPositionModel)skillEvent;

                    // Both bools and all four bounds are always written, so the layout is fixed
                    // whatever isToPosition or flyingRandom hold.
                    sb.SetBool(adt.isToPosition);
                    sb.SetInt((int)adt.targetType);

                    sb.SetBool(adt.flyingRandom);

                    sb.SetFloat(adt.xMin);
                    sb.SetFloat(adt.xMax);
                    sb.SetFloat(adt.yMin);
                    sb.SetFloat(adt.yMax);
                }

                if (skillEvent.eventType == SkillEventType.ChangeBody)
                {
                    ChangeBodySkillEventModel adp = (ChangeBodySkillEventModel)skillEvent;

                    // ChangeBody writes its path string, then the isPodun flag.
                    sb.SetString(adp.path);
                    sb.SetBool(adp.isPodun);
                }

                if (skillEvent.eventType == SkillEventType.DivideBody)
                {
                    DivideBodySkillEventModel adq = (DivideBodySkillEventModel)skillEvent;

                    // The socket IDs follow their count bare, with no marks, and then come
                    // enemyType and duration.
                    int count = adq.socketList.Count;
                    sb.SetInt(count);
                    for (int i = 0; i < count; ++i)
                    {
                        sb.SetInt(adq.socketList[i]);
                    }
                    sb.SetInt(adq.enemyType);

                    sb.SetFloat(adq.duration);
                }

                if (skillEvent.eventType == SkillEventType.SetCanBeAttack)
                {
                    SetCanBeAttackSkillEventModel aby = (SetCanBeAttackSkillEventModel)skillEvent;

                    // SetCanBeAttack writes one bool.
                    sb.SetBool(aby.canbeAttack);
                }

                if (skillEvent.eventType == SkillEventType.BingBossMoveToTarget)
                {
                    BingBossMoveToTargetModel abt = (BingBossMoveToTargetModel)skillEvent;

                    // The flag chooses between two layouts. When it is true, three floats for x, y
                    // and z follow. When it is false, the yujingPerfab string and two floats
                    // follow. A reader must branch on the flag.
                    sb.SetBool(abt.isMoveToPosition);

                    if (abt.isMoveToPosition)
                    {
                        sb.SetFloat(abt.position.x);
                        sb.SetFloat(abt.position.y);
                        sb.SetFloat(abt.position.z);
                    }
                    else
                    {
                        sb.SetString(abt.yujingPerfab);
                        sb.SetFloat(abt.yujingDuration);
                        sb.SetFloat(abt.moveSpeed);
                    }
                }

                if (skillEvent.eventType == SkillEventType.Throw)
                {
                    ThrowSkillEventModel throwSkillEventModel = (ThrowSkillEventModel)skillEvent;

                    // The Throw payload order is: socket, effect and target type, the X and Y
                    // ranges, speed, birth effect and birth type, the curve, damage and enemy
                    // duration, and finally the beaten effect.
                    sb.SetInt(throwSkillEventModel.socket);
                    sb.SetString(throwSkillEventModel.effect);
                    sb.SetInt(throwSkillEventModel.targetType);

                    sb.SetFloat(throwSkillEventModel.xmin);
                    sb.SetFloat(throwSkillEventModel.xmax);
                    sb.SetFloat(throwSkillEventModel.ymin);
                    sb.SetFloat(throwSkillEventModel.ymax);
                    sb.SetFloat(throwSkillEventModel.speed);

                    sb.SetString(throwSkillEventModel.birthEffect);
                    sb.SetInt(throwSkillEventModel.birthType);

                    // The curve uses the same five-values-per-key layout as the animation curves
                    // in SaveClientData.
                    int curveNumber = throwSkillEventModel.curve.length;
                    sb.SetInt(curveNumber);//曲线点数
                    for (int j = 0; j < curveNumber; j++)
                    {
                        Keyframe keyPoint = throwSkillEventModel.curve.keys[j];
                        sb.SetFloat(keyPoint.time);
                        sb.SetFloat(keyPoint.value);
                        sb.SetFloat(keyPoint.inTangent);
                        sb.SetFloat(keyPoint.outTangent);
                        sb.SetInt(keyPoint.tangentMode);
                    }

                    sb.SetFloat(throwSkillEventModel.damage);
                    sb.SetFloat(throwSkillEventModel.enemy_duration);

                    //设置击飞特效
                    SetBeatenEffectInfo(sb, throwSkillEventModel.beatenEffectModel);
                }

                if (skillEvent.eventType == SkillEventType.Kuangbao)
                {
                    KuangbaoSkillEventModel kuangbaoSkillModel = (KuangbaoSkillEventModel)skillEvent;

                    // Kuangbao writes a float speed and then an int skill ID.
                    sb.SetFloat(kuangbaoSkillModel.speed);
                    sb.SetInt(kuangbaoSkillModel.finishSkillId);

                }

                // KillShuijing writes nothing beyond its type number.
                if (skillEvent.eventType == SkillEventType.KillShuijing)
                {
                }
                // The closing bracket is written for every event, whichever block ran.
                sb.SetMark("]");
            }
            sb.SetMark("}");
        }

        /// <summary>
        /// Always writes the position type, angle and distance. A socket position adds a socket ID.
        /// A target position adds the search type, useSelected and an index. Any other type adds
        /// nothing. Example: a socket position at angle 90, distance 1.5, socket 4 gives
        /// "&lt;socket type&gt;,90,1.5,4,".
        /// </summary>
        static void SetPositionInfo(StringBuffer sb, PositionInfo areaPositionInfo)
        {
            sb.SetInt((int)areaPositionInfo.positionType);
            sb.SetFloat(areaPositionInfo.originalAngle);
            sb.SetFloat(areaPositionInfo.originalDistance);

            if (areaPositionInfo.positionType == PositionType.socket)
            {
                sb.SetInt(areaPositionInfo.socketID);
            }
            else if (areaPositionInfo.positionType == PositionType.target)
            {
                sb.SetInt((int)areaPositionInfo.findTargetType);
                sb.SetBool(areaPositionInfo.useSelected);
                sb.SetInt(areaPositionInfo.index);
            }
        }

        static void SetHitAmountsInfo(StringBuffer sb, HitAmountsInfo hitAmountsInfo)
        {
            // Always exactly four ints, in this order, whatever the amounts type is.
            sb.SetInt((int)hitAmountsInfo.attackAmountsType);
            sb.SetInt(hitAmountsInfo.numbers);
            sb.SetInt(hitAmountsInfo.pvpMaxNumber);
            sb.SetInt(hitAmountsInfo.pveMaxNumber);
        }

        /// <summary>
        /// Public, unlike the other helpers. It writes the count and '{', then one '[rate, buff
        /// ID]' group per entry, then '}'. Example: entries (0.5, 10) and (1, 20) give
        /// "2,{[0.5,10,][1,20,]}", and an empty list gives "0,{}".
        /// </summary>
        public static void SetBuffRateListInfo(StringBuffer sb, List<BuffRateInfo> buffRateInfoList)
        {
            int buffListNumber = buffRateInfoList.Count;
            sb.SetInt(buffListNumber);
            sb.SetMark("{");

            for (int i = 0; i < buffListNumber; i++)
            {
                sb.SetMark("[");

                sb.SetFloat(buffRateInfoList[i].rate);
                sb.SetInt(buffRateInfoList[i].buffID);

                sb.SetMark("]");
            }

            sb.SetMark("}");
        }

        static void SetAreaShapeInfo(StringBuffer sb, BaseShapeInfo areaShapeInfo)
        {
            // The shape type is written first. Each branch then casts, writes its parameters and
            // returns. A type none of the branches lists writes only its type number.
            ShapeType args = areaShapeInfo.aoeShapeType;
            sb.SetInt((int)args);
            // A round shape has one parameter, its radius. Every other listed shape writes two
            // floats.
            if (args == ShapeType.round)
            {
                RoundShape rs = (RoundShape)areaShapeInfo;
                sb.SetFloat(rs.radius);
                return;
            }
            if (args == ShapeType.half_halfRectangle)
            {
                HalfHalfRectangleShape hs = (HalfHalfRectangleShape)areaShapeInfo;
                sb.SetFloat(hs.width);
                sb.SetFloat(hs.length);
                return;
            }
            if (args == ShapeType.sector)
            {
                SectorShape ss = (SectorShape)areaShapeInfo;
                // For a sector, the half angle comes before the radius. The rectangle shapes write
                // width then length.
                sb.SetFloat(ss.halfAngle);
                sb.SetFloat(ss.radius);
                return;
            }
            if (args == ShapeType.halfRectangle)
            {
                HalfRectangleShape hs = (HalfRectangleShape)areaShapeInfo;
                sb.SetFloat(hs.width);
                sb.SetFloat(hs.length);
                return;
            }
            if (args == ShapeType.rectangle)
            {
                RectangleShape rs = (RectangleShape)areaShapeInfo;
                sb.SetFloat(rs.width);
                sb.SetFloat(rs.length);
                return;
            }
        }

        /// <summary>
        /// 存储击飞数据
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="beatenInfo"></param>
        static void SetBeatenInfo(StringBuffer sb, BeatenModel beatenInfo)
        {
            // Eleven floats in a fixed order: three PVP rates, three PVP distance and direction
            // values, two breakup values, then attract percent and the back duration and speed.
            sb.SetFloat(beatenInfo.beatenRatePVP);
            sb.SetFloat(beatenInfo.beatenBackRatePVP);
            sb.SetFloat(beatenInfo.beatenDownRatePVP);

            sb.SetFloat(beatenInfo.backDistancePVP);
            sb.SetFloat(beatenInfo.maxBackDistancePVP);
            sb.SetFloat(beatenInfo.backDirectionPVP);

            sb.SetFloat(beatenInfo.breakupDuration);
            sb.SetFloat(beatenInfo.breakupSpeed);

            sb.SetFloat(beatenInfo.attractPercent);
            sb.SetFloat(beatenInfo.backDuration);
            sb.SetFloat(beatenInfo.backSpeed);
        }

        /// <summary>
        /// 存储击飞特效数据
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="beatenEffectInfo"></param>
        static void SetBeatenEffectInfo(StringBuffer sb, BeatenEffectModel beatenEffectInfo)
        {
            // Name then socket ID. This pair is shared by the AOE, Missile, Attack, AttackByTurn,
            // AreaRandomAttack, Laser and Throw layouts.
            sb.SetString(beatenEffectInfo.effectName);
            sb.SetInt(beatenEffectInfo.socketID);
        }

        static void SetHitInfo(StringBuffer sb, HitInfo hitInfo)
        {
            // Hit count, drink-blood percent and effect, interval and percent, in that order.
            // Among the events in this file, only AOE writes this block.
            sb.SetInt(hitInfo.hitCount);
            sb.SetFloat(hitInfo.drinkBloodPercent);
            sb.SetString(hitInfo.drinkBloodEffect);
            sb.SetFloat(hitInfo.hitInterval);
            sb.SetFloat(hitInfo.percent);
        }

        static void SetTargetList(StringBuffer sb, List<TargetType> targetList)
        {
            // Each target type is written as its int inside its own brackets. Example: two types
            // give "2,{[a,][b,]}".
            int number = targetList.Count;
            sb.SetInt(number);
            sb.SetMark("{");

            for (int i = 0; i < number; i++)
            {
                sb.SetMark("[");

                sb.SetInt((int)targetList[i]);

                sb.SetMark("]");
            }

            sb.SetMark("}");
        }

        /// <summary>
        /// Each move writes its time and type first; still and any unlisted type add nothing more.
        /// </summary>
        static void SetMoveInfo(StringBuffer sb, List<BaseMoveInfo> moveInfoList)
        {
            int number = moveInfoList.Count;
            sb.SetInt(number);
            sb.SetMark("{");

            for (int j = 0; j < number; j++)
            {
                BaseMoveInfo moveInfo = moveInfoList[j];
                sb.SetMark("[");
                // Time is written before the type, so a reader gets a float first and then the int
                // that selects the move's extra fields.
                sb.SetFloat(moveInfo.time);

                MoveType args = moveInfo.moveType;
                sb.SetInt((int)args);

                if (args == MoveType.still)
                {
                }
                else if (args == MoveType.line)
                {
                    // A line move adds angle, speed, the finish-on-attack flag, the towards type
                    // and an index, five values in all.
                    LineMoveInfo lm = (LineMoveInfo)moveInfo;
                    sb.SetFloat(lm.angle);
                    sb.SetFloat(lm.speed);
                    sb.SetBool(lm.isFinishWhenAttack);
                    sb.SetInt((int)lm.moveTowardsType);
                    sb.SetInt(lm.index);
                }
                else if (args == MoveType.size)
                {
                    SizeInfo si = (SizeInfo)moveInfo;
                    // A size move adds a single float, the radius change.
                    sb.SetFloat(si.deltaRadius);
                }
                else if (args == MoveType.rotate)
                {
                    RotateMoveInfo ri = (RotateMoveInfo)moveInfo;
                    // A rotate move adds byOwner before the angular speed.
                    sb.SetBool(ri.byOwner);
                    sb.SetFloat(ri.angleSpeed);
                }

                // Every move closes its group here, including still moves and unlisted types.
                sb.SetMark("]");
            }

            sb.SetMark("}");
        }
    }
}
