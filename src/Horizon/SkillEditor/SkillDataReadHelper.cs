/*
 * Parses skill definitions from text into SkillResourceModel objects and caches each result in a
 * static map keyed by skill ID. Text comes either from a file path or from a Resources text asset
 * at "skill/<id>". Both routes wrap the text in a StringBuffer and pass it to one private parser.
 * That parser reads the skill ID, the animation list, the timed event containers, the property
 * block and the conditions, and hands nested structures to static helpers that all advance the
 * same buffer. No read call takes a position, so the order of calls across every method here is
 * the data layout, and changing any reader changes what every later read sees.
 */
using System.Collections.Generic;
using System.IO;
using Horizon.Model;
using UnityEngine;
namespace Horizon.SkillEditor
{
    /// <summary>
    /// A stateless static helper; its only shared state is skillMap, which every parse writes to
    /// and which only the ID-based overload reads from.
    /// </summary>
    public class SkillDataReadHelper
    {
        /// <summary>
        /// Shared cache of parsed skills. Each entry is keyed by the skill ID read from the data
        /// itself, not by the requested ID or the file path, and a later parse of the same ID
        /// replaces the stored model.
        /// </summary>
        public static Dictionary<int, SkillResourceModel> skillMap = new Dictionary<int, SkillResourceModel>() { };
        /// <summary>
        /// Parses from a file path without consulting skillMap, so every call reads and parses the
        /// file again and refreshes the cache entry. When the file does not exist it logs an error
        /// and returns null, and the cache is left untouched.
        /// </summary>
        public static SkillResourceModel ReadSkillData(string file)
        {
            if (!File.Exists(file))
            {
                Debug.LogError("Skill info file is not exist filePath = " + file);
                return null;
            }


            // The whole file is read into one string before parsing, so the StringBuffer works on
            // text in memory and not on the stream.
            StreamReader sr = new StreamReader(file);
            string content = sr.ReadToEnd();
            StringBuffer sb = new StringBuffer(content);
            return ReadSkillData(sb);
        }
        /// <summary>
        /// Returns the cached model when skillMap already holds skillId, with no reload; otherwise
        /// it loads and parses the text asset. A later call hits the cache only if the asset's
        /// leading skill ID equals the skillId that was requested, because storage uses the ID from
        /// the data.
        /// </summary>
        public static SkillResourceModel ReadSkillData(int skillId)
        {
            if (skillMap.ContainsKey(skillId))
                return skillMap[skillId];
            // For skillId 1001 the path is "skill/1001"; Resources.Load resolves it relative to a
            // Resources folder and without a file extension.
            var path = "skill/" + skillId;
            TextAsset file = (TextAsset)Resources.Load(path);
            // When no asset is found, the method logs the path and falls through to return null,
            // and nothing is added to skillMap.
            if (file != null)
            {
                StringBuffer sb = new StringBuffer(file.text);
                return ReadSkillData(sb);
            }
            else
                Debug.LogError("asset is null : " + path);
            return null;
        }
        /// <summary>
        /// Builds a fresh model and fills it in strict read order: skill ID, animation list, event
        /// containers, properties, then conditions. The finished model is stored in skillMap before
        /// it is returned, so both public overloads populate the cache through this method.
        /// </summary>
        private static SkillResourceModel ReadSkillData(StringBuffer sb)
        {
            SkillResourceModel skillResourceModel = new SkillResourceModel();
            skillResourceModel.skillID = sb.GetInt();
            // The animation count comes before the Jump that opens the list. With a count of 0 the
            // loop is skipped, but this opening Jump and the closing Jump after the loop still
            // run, so an empty list still consumes both.
            int animationListCount = sb.GetInt();
            sb.Jump();
            for (int i = 0; i < animationListCount; i++)
            {
                // Each animation entry is bracketed by a Jump here and another at the end of the
                // loop body. Two animations therefore consume four inner Jumps in addition to the
                // list's opening and closing ones.
                sb.Jump();
                SkillAnimationResourceModel skillAnimationModel = new SkillAnimationResourceModel();
                skillAnimationModel.length = sb.GetFloat();
                skillAnimationModel.skillAnimationName = sb.GetString();
                // The effect names are preceded by their count and have no Jump around them, so
                // each name is read directly after the previous one.
                int effectListCount = sb.GetInt();
                for (int j = 0; j < effectListCount; j++)
                {
                    skillAnimationModel.effectList.Add(sb.GetString());
                }
                skillAnimationModel.distance = sb.GetFloat();
                int curveItemCount = sb.GetInt();
                // Removes any keys already on the new model's curve, so the curve ends up holding
                // exactly curveItemCount keys from the data. For example, with two preset keys
                // RemoveKey(0) runs twice and then keys.Length is 0.
                while (skillAnimationModel.curve.keys.Length > 0)
                {
                    skillAnimationModel.curve.RemoveKey(0);
                }
                for (int j = 0; j < curveItemCount; j++)
                {
                    // Each keyframe takes five values in this order: time, value, in tangent, out
                    // tangent, and an int tangent mode. Swapping any two of them would misread
                    // this key and shift every field after it.
                    Keyframe keyframe;
                    keyframe = new Keyframe();
                    keyframe.time = sb.GetFloat();
                    keyframe.value = sb.GetFloat();
                    keyframe.inTangent = sb.GetFloat();
                    keyframe.outTangent = sb.GetFloat();
                    keyframe.tangentMode = sb.GetInt();
                    skillAnimationModel.curve.AddKey(keyframe);
                }
                sb.Jump();
                skillResourceModel.animationListModel.skillAnimationModelList.Add(skillAnimationModel);
            }
            // Closes the animation list. It must be consumed before GetSkillContainerInfo reads
            // its container count.
            sb.Jump();
            //读取eventList
            skillResourceModel.eventListModel.skillEventContainerListModel = GetSkillContainerInfo(sb);

            //读取性质
            skillResourceModel.propertyModel.needToTurnZ = sb.GetBool();
            // The property block mixes bools, strings, floats and ints with no count or delimiter,
            // so each field sits at a fixed position after the event containers.
            skillResourceModel.propertyModel.turnToRight = sb.GetBool();
            skillResourceModel.propertyModel.needToTurnToTarget = sb.GetBool();
            skillResourceModel.propertyModel.needToTap = sb.GetBool();
            skillResourceModel.propertyModel.backToIdle = sb.GetBool();
            skillResourceModel.propertyModel.tapObject = sb.GetString();
            skillResourceModel.propertyModel.canBreak = sb.GetBool();
            skillResourceModel.propertyModel.canCancel = sb.GetBool();
            skillResourceModel.propertyModel.duration = sb.GetFloat();
            skillResourceModel.propertyModel.cd = sb.GetFloat();
            skillResourceModel.propertyModel.levelUnlock = sb.GetInt();
            // The int is cast straight to FindTargetWay with no range check. A value with no named
            // member still becomes an enum value, and reading continues.
            skillResourceModel.propertyModel.findTargetWay = (FindTargetWay)sb.GetInt();
            skillResourceModel.propertyModel.name = sb.GetString();
            skillResourceModel.propertyModel.discription = sb.GetString();
            skillResourceModel.propertyModel.nameTranslateID = sb.GetInt();
            skillResourceModel.propertyModel.discripTranslateID = sb.GetInt();
            skillResourceModel.propertyModel.cdTranslateID = sb.GetInt();
            skillResourceModel.propertyModel.image = sb.GetString();

            // Conditions follow the property fields with no Jump around the list or its items.
            // Each entry starts with its int condition type, and the remaining fields depend on
            // that type.
            int conditionCount = sb.GetInt();
            for (int i = 0; i < conditionCount; i++)
            {
                ConditionType conditionType = (ConditionType)sb.GetInt();
                // A blood condition reads a comparison type and then a float threshold.
                // HasEnemyInAttackRange reads only its range. Any other type reads nothing beyond
                // its type int and adds no condition.
                switch (conditionType)
                {
                    case ConditionType.blood:
                        BloodCondition bloodCondition = new BloodCondition();
                        bloodCondition.conditionType = conditionType;
                        bloodCondition.compairType = (CompairType)sb.GetInt();
                        bloodCondition.value = sb.GetFloat();
                        skillResourceModel.propertyModel.conditionList.Add(bloodCondition);
                        break;
                    case ConditionType.HasEnemyInAttackRange:
                        HasEnemyInAttackRange findEnemiesCondition = new HasEnemyInAttackRange();
                        findEnemiesCondition.attackRange = sb.GetFloat();
                        findEnemiesCondition.conditionType = conditionType;
                        skillResourceModel.propertyModel.conditionList.Add(findEnemiesCondition);
                        break;
                    default:
                        break;
                }
            }
            // The ContainsKey check keeps Dictionary.Add from throwing on a duplicate key, so
            // parsing the same skill again replaces the stored model. Callers that still hold the
            // earlier object keep the old one.
            if (skillMap.ContainsKey(skillResourceModel.skillID))
            {
                skillMap[skillResourceModel.skillID] = skillResourceModel;
            }
            else
            {
                skillMap.Add(skillResourceModel.skillID, skillResourceModel);
            }
            return skillResourceModel;
        }

        /// <summary>
        /// Reads the list of timed event containers: a count, an opening Jump, then for each
        /// container a Jump, its time, its event list and a closing Jump, and finally one more
        /// Jump. With 3 containers that is 1 + 3*2 + 1 = 8 Jumps at this level, not counting those
        /// inside each event list.
        /// </summary>
        static List<SkillEventContainerModel> GetSkillContainerInfo(StringBuffer sb)
        {
            List<SkillEventContainerModel> skillEventContainerModelList = new List<SkillEventContainerModel>();
            int containerCount = sb.GetInt();
            sb.Jump();
            for (int i = 0; i < containerCount; i++)
            {
                SkillEventContainerModel skillEventContainerModel = new SkillEventContainerModel();
                sb.Jump();
                skillEventContainerModel.time = sb.GetFloat();
                // The nested event list consumes its own opening and closing Jumps. The
                // container's closing Jump that follows runs only after the list has finished all
                // of them.
                skillEventContainerModel.skillEventList = GetEventListModel(sb);
                sb.Jump();
                skillEventContainerModelList.Add(skillEventContainerModel);
            }
            sb.Jump();
            return skillEventContainerModelList;
        }
        /// <summary>
        /// Reads one container's events. Each event starts with a Jump and its int type, continues
        /// with the fields chosen by the if-chain, and ends with the SetMark and Jump at the bottom
        /// of the loop. The count, an opening Jump and a final Jump surround the whole list.
        /// </summary>
        static List<BaseSkillEventModel> GetEventListModel(StringBuffer sb)
        {
            List<BaseSkillEventModel> skillEventList = new List<BaseSkillEventModel>();
            int skillEventCount = sb.GetInt();
            sb.Jump();
            for (int j = 0; j < skillEventCount; j++)
            {
                sb.Jump();
                int type = sb.GetInt();
                // The raw int is compared against each SkillEventType member cast to int. The
                // first match decides which model is built and how many values are read.
                if (type == (int)SkillEventType.AOE)
                {
                    // The AOE read order is alert area, effect delay, area name, delay, then the
                    // position, shape, hit amounts, beaten, beaten effect, hit info, target, move
                    // and buff structures. The last four are lists with their own bracketing
                    // Jumps.
                    AOESkillEventModel skillEvent = new AOESkillEventModel();
                    // Assigning eventType reads nothing from sb. Branches can set it before or
                    // after their reads without changing the layout.
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.alertArea = sb.GetString();
                    skillEvent.effectDelayTime = sb.GetFloat();
                    skillEvent.areaName = sb.GetString();

                    skillEvent.delayTime = sb.GetFloat();
                    // SetPositionInfo reads three, four or six values depending on the position
                    // type. Every field after it depends on that type value being read correctly.
                    skillEvent.areaPositionInfo = SetPositionInfo(sb);
                    // GetAreaShapeInfo reads only the type int for a shape it does not handle and
                    // returns null. areaShapeInfo is then null, and reading resumes with the hit
                    // amounts.
                    skillEvent.areaShapeInfo = GetAreaShapeInfo(sb);
                    skillEvent.hitAmountsInfo = GetHitAmountsInfo(sb);

                    skillEvent.beatenInfo = GetBeatenInfo(sb);
                    skillEvent.beatenEffectInfo = GetBeatenEffectInfo(sb);

                    skillEvent.hitInfo = GetHitInfo(sb);
                    skillEvent.targetTypeList = GetTargetList(sb);
                    skillEvent.moveInfoList = GetMoveInfo(sb);
                    skillEvent.hitBuffIDList = GetBuffRateInfoList(sb);
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Missile)
                {
                    // Missile reads its hit amounts through GetHitAmountsInfo between speed and
                    // drink blood percent. radius is read whether or not isArea is true, because
                    // no branch skips it.
                    MissileSkillEventModel skillEvent = new MissileSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.missileName = sb.GetString();
                    skillEvent.speed = sb.GetFloat();
                    // Missile reads its beaten effect before its buff list, which is the reverse
                    // of AttackByTurn.
                    skillEvent.hitAmountInfo = GetHitAmountsInfo(sb);
                    skillEvent.drinkBloodPercent = sb.GetFloat();
                    skillEvent.isArea = sb.GetBool();
                    skillEvent.radius = sb.GetFloat();
                    skillEvent.boomEffect = sb.GetString();

                    skillEvent.percent = sb.GetFloat();
                    skillEvent.socketID = sb.GetInt();
                    skillEvent.beatenEffectInfo = GetBeatenEffectInfo(sb);
                    skillEvent.hitBuffIDList = GetBuffRateInfoList(sb);
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Attack)
                {
                    // Attack has no position info and no hit info. After the inline hit amounts it
                    // reads the shape, the beaten data, the beaten effect and several scalars, and
                    // it ends with the bracketed target list.
                    AttackSkillEventModel skillEvent = new AttackSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.rate = sb.GetFloat();
                    // Attack reads its hit amounts inline, in the same field order as
                    // GetHitAmountsInfo.
                    skillEvent.hitAmountsInfo.attackAmountsType = (AttackAmountsType)sb.GetInt();
                    skillEvent.hitAmountsInfo.numbers = sb.GetInt();
                    skillEvent.hitAmountsInfo.pvpMaxNumber = sb.GetInt();
                    skillEvent.hitAmountsInfo.pveMaxNumber = sb.GetInt();
                    skillEvent.areaShapeInfo = GetAreaShapeInfo(sb);

                    skillEvent.beatenInfo = GetBeatenInfo(sb);
                    skillEvent.beatenEffectInfo = GetBeatenEffectInfo(sb);
                    // hitType is stored as an int and cast without a range check, like the other
                    // enum fields in this reader.
                    skillEvent.hitType = (HitType)sb.GetInt();
                    skillEvent.percent = sb.GetFloat();

                    skillEvent.hitCount = sb.GetInt();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.drinkBloodPercent = sb.GetFloat();
                    skillEvent.targetTypeList = GetTargetList(sb);
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.AddBuff)
                {
                    AddBuffSkillEventModel skillEvent = new AddBuffSkillEventModel();
                    // The buff list has its own delimiters, with a Jump before and after each buff
                    // item. This differs from PlayAnimationByTargetPosition and DivideBody,
                    // whose items are read without any Jump.
                    int buffCount = sb.GetInt();
                    sb.Jump();
                    for (int k = 0; k < buffCount; k++)
                    {
                        sb.Jump();
                        BuffItemInSkillEvent buffItemInSkillEvent = new BuffItemInSkillEvent();
                        buffItemInSkillEvent.radius = sb.GetFloat();
                        buffItemInSkillEvent.numbers = sb.GetInt();
                        buffItemInSkillEvent.targetType = (TargetType)sb.GetInt();
                        buffItemInSkillEvent.buffID = sb.GetInt();
                        skillEvent.buffList.Add(buffItemInSkillEvent);
                        sb.Jump();
                    }
                    sb.Jump();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Effect)
                {
                    // Effect reads a name and then two raw ints, orientation and socket, which are
                    // kept as ints rather than cast to enums.
                    EffectSkillEventModel skillEvent = new EffectSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.effectName = sb.GetString();
                    skillEvent.orientationType = sb.GetInt();
                    skillEvent.socket = sb.GetInt();
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.SkillFinish)
                {
                    // SkillFinish, EndMove, SpecialSkillFinish, SetDark, SetBright,
                    // StartOthersAnimation, StopOthersAnimation and KillShuijing read nothing
                    // after the type. For these events only the closing SetMark and Jump consume
                    // anything more.
                    SkillFinishSkillEventModel skillEvent = new SkillFinishSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.StartMove)
                {
                    StartMoveSkillEventModel skillEvent = new StartMoveSkillEventModel();
                    skillEvent.speed = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.EndMove)
                {
                    EndMoveSkillEventModel skillEvent = new EndMoveSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.ChangeSkill)
                {
                    // ChangeSkill reads a duration and then two ID lists, normal skills first,
                    // each bracketed like GetBuffRateInfoList. For example, a normal count of 1
                    // and a skill count of 0 consume 4 Jumps for the first list and 2 for the
                    // second.
                    ChangeSkillEventModel skillEvent = new ChangeSkillEventModel();
                    skillEvent.duration = sb.GetFloat();
                    int normalCount = sb.GetInt();
                    sb.Jump();
                    for (int k = 0; k < normalCount; k++)
                    {
                        sb.Jump();
                        skillEvent.normalSkillIDList.Add(sb.GetInt());
                        sb.Jump();
                    }
                    sb.Jump();
                    int skillCount = sb.GetInt();
                    sb.Jump();
                    for (int k = 0; k < skillCount; k++)
                    {
                        sb.Jump();
                        skillEvent.skillIDList.Add(sb.GetInt());
                        sb.Jump();
                    }
                    sb.Jump();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.CallBeatenObject)
                {
                    CallBeatenObjectSkillEventModel skillEvent = new CallBeatenObjectSkillEventModel();
                    // CallBeatenObject reads its position first and then a raw int shape with two
                    // generic floats. The shape is not decoded through GetAreaShapeInfo, so both
                    // floats are always read whatever the shape value is.
                    skillEvent.areaPositionInfo = SetPositionInfo(sb);
                    skillEvent.shapeType = sb.GetInt();
                    skillEvent.param1 = sb.GetFloat();
                    skillEvent.param2 = sb.GetFloat();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.SpecialSkillFinish)
                {
                    SpecialSkillFinishSkillEventModel skillEvent = new SpecialSkillFinishSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Move)
                {
                    // Move reads two bools and then a duration. Both flags are always present in
                    // the data.
                    MoveToEnemySkillEventModel skillEvent = new MoveToEnemySkillEventModel();
                    skillEvent.moveTofront = sb.GetBool();
                    skillEvent.isMoveToPlayer = sb.GetBool();
                    skillEvent.moveDuration = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.FindTarget)
                {
                    // FindTarget reads a target count and then the search method as an int cast to
                    // FindTargetWay.
                    FindTargetsSkillEventModel skillEvent = new FindTargetsSkillEventModel();
                    skillEvent.number = sb.GetInt();
                    skillEvent.findTargetWay = (FindTargetWay)sb.GetInt();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if ((int)SkillEventType.AttackByTurn == type)
                {
                    // AttackByTurn reads ten scalar fields and then its buff list before its
                    // beaten effect, the opposite order from Missile.
                    AttackByTurnSkillEventModel skillEvent = new AttackByTurnSkillEventModel();
                    skillEvent.effectSocket = sb.GetInt();
                    skillEvent.effectPath = sb.GetString();
                    skillEvent.effectDuration = sb.GetFloat();
                    skillEvent.socketId = sb.GetInt();
                    skillEvent.missilePath = sb.GetString();
                    skillEvent.missileDelayTime = sb.GetFloat();
                    skillEvent.delayTime = sb.GetFloat();
                    skillEvent.hitPercent = sb.GetFloat();
                    skillEvent.drinkBloodRate = sb.GetFloat();
                    skillEvent.drinkBloodPercent = sb.GetFloat();
                    skillEvent.buffList = GetBuffRateInfoList(sb);
                    skillEvent.beatenEffectInfo = GetBeatenEffectInfo(sb);
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Lighting)
                {
                    // Lighting reads effect and socket, the target search settings, the timing,
                    // and a beaten effect split into a string and an int. It ends with the
                    // bracketed buff list.
                    LightingSkillEventModel skillEvent = new LightingSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.effect = sb.GetString();
                    skillEvent.socket = sb.GetInt();

                    skillEvent.targetNumber = sb.GetInt();
                    skillEvent.radius = sb.GetFloat();
                    skillEvent.targetType = (TargetType)sb.GetInt();
                    skillEvent.containPlayer = sb.GetBool();
                    skillEvent.findTargetWay = (FindTargetWay)sb.GetInt();
                    skillEvent.lightOrderType = (LightOrderType)sb.GetInt();
                    skillEvent.attackIntervel = sb.GetFloat();

                    skillEvent.effectDuration = sb.GetFloat();
                    skillEvent.beatEffect = sb.GetString();
                    skillEvent.beatEffectSocket = sb.GetInt();
                    skillEvent.hitBuffList = GetBuffRateInfoList(sb);
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.CallEntity)
                {
                    // CallEntity is the longest branch, and two of its blocks are present only
                    // when a flag read earlier in the same event is set.
                    CallEntitySkillEventModel skillEvent = new CallEntitySkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.alertArea = sb.GetString();
                    skillEvent.alertDuration = sb.GetFloat();
                    skillEvent.path = sb.GetString();
                    skillEvent.dead_audio = sb.GetString();
                    skillEvent.canBeAttack = sb.GetBool();
                    skillEvent.useCurrentHp = sb.GetBool();
                    skillEvent.isEnemy = sb.GetBool();
                    // When isEnemy is false, the next value read is takeOwnerBloodPercent. When it
                    // is true, two ints come first. A flag that disagrees with the data shifts
                    // every later field of this event.
                    if (skillEvent.isEnemy)
                    {
                        skillEvent.enemyType = sb.GetInt();
                        skillEvent.jingshi = sb.GetInt();
                    }
                    skillEvent.takeOwnerBloodPercent = sb.GetFloat();

                    skillEvent.duration = sb.GetFloat();
                    skillEvent.positionType = (PositionType)sb.GetInt();
                    skillEvent.socketId = sb.GetInt();
                    skillEvent.isMove = sb.GetBool();
                    // moveToSocket is read only when isMove is true. When isMove is false,
                    // indexInOwner follows the flag directly.
                    if (skillEvent.isMove)
                    {
                        skillEvent.moveToSocket = sb.GetInt();
                    }

                    skillEvent.indexInOwner = sb.GetInt();
                    skillEvent.yDistance = sb.GetFloat();

                    skillEvent.xDistance = sb.GetFloat();
                    // The buff list sits in the middle of this event and is followed by isMagic
                    // and six stat percentages, all read unconditionally.
                    skillEvent.buffList = GetBuffRateInfoList(sb);
                    skillEvent.isMagic = sb.GetBool();
                    skillEvent.hp_percnet = sb.GetFloat();
                    skillEvent.atk_percnet = sb.GetFloat();

                    skillEvent.mag_percnet = sb.GetFloat();
                    skillEvent.def_percnet = sb.GetFloat();
                    skillEvent.mag_def_percnet = sb.GetFloat();
                    skillEvent.crt_percnet = sb.GetFloat();
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.SetDark)
                {
                    SetDarkSkillEventModel skillEvent = new SetDarkSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.SetBright)
                {
                    SetBrightSkillEventModel skillEvent = new SetBrightSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.AreaRandomAttack)
                {
                    // AreaRandomAttack reads its area bounds as min then max for x and y, then a
                    // duration range. Its buff list comes before the beaten info and the beaten
                    // effect.
                    AreaRandomAttackSkillEventModel skillEvent = new AreaRandomAttackSkillEventModel();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.minX = sb.GetFloat();
                    skillEvent.maxX = sb.GetFloat();
                    skillEvent.minY = sb.GetFloat();
                    skillEvent.maxY = sb.GetFloat();

                    skillEvent.minDuration = sb.GetFloat();
                    skillEvent.maxDuration = sb.GetFloat();
                    skillEvent.effectPath = sb.GetString();
                    skillEvent.radius = sb.GetFloat();
                    skillEvent.hitPercent = sb.GetFloat();
                    skillEvent.hitBuffIDList = GetBuffRateInfoList(sb);
                    skillEvent.beatenInfo = GetBeatenInfo(sb);
                    skillEvent.beatenEffectInfo = GetBeatenEffectInfo(sb);
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.SlowAnimation)
                {
                    SlowAnimationSkillEventModel skillEvent = new SlowAnimationSkillEventModel();
                    skillEvent.speed = sb.GetFloat();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.ChangeFront)
                {
                    ChangeFrontSkillEventModel skillEvent = new ChangeFrontSkillEventModel();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.PostEffect)
                {
                    // PostEffect reads the post type and the motion blur duration together, even
                    // though the duration appears tied to one post type.
                    PostEffectSkillEventModel skillEvent = new PostEffectSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.postType = (PostType)sb.GetInt();
                    skillEvent.motionBlurDuration = sb.GetFloat();
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.StartOthersAnimation)
                {
                    StartOthersAnimationSkillEventModel skillEvent = new StartOthersAnimationSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.StopOthersAnimation)
                {
                    StopOthersAnimationSkillEventModel skillEvent = new StopOthersAnimationSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.FlyToEnemyWithJihuo)
                {
                    FlyToEnemyWithJihuoSkillEventModel skillEvent = new FlyToEnemyWithJihuoSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.flyWaitTime = sb.GetFloat();
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.PlayAudio)
                {
                    PlayAudioSkillEventModel skillEvent = new PlayAudioSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEvent.audioPath = sb.GetString();
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Laser)
                {
                    // Laser reads eight scalar fields and then a beaten effect, which is the last
                    // thing read for this event.
                    LaserSkillEventModel skillEvent = new LaserSkillEventModel();
                    skillEvent.laserName = sb.GetString();
                    skillEvent.socketId = sb.GetInt();
                    skillEvent.laserType = (LaserType)sb.GetInt();
                    skillEvent.targetCount = sb.GetInt();
                    skillEvent.hitPercent = sb.GetFloat();

                    skillEvent.isTargetPause = sb.GetBool();
                    skillEvent.pauseDuration = sb.GetFloat();
                    skillEvent.beatenEffectInfo = GetBeatenEffectInfo(sb);
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Xunhua)
                {
                    XunhuaSkillEventModel skillEvent = new XunhuaSkillEventModel();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if ((int)SkillEventType.PlayAnimationByTargetPosition == type)
                {
                    PlayAnimationByTargetPositionEventModel skillEvent = new PlayAnimationByTargetPositionEventModel();
                    // Reads an index, then an item count, then each item's two angle floats and
                    // animation name with no Jump around them. A count of 0 reads no items.
                    skillEvent.index = sb.GetInt();
                    int length = sb.GetInt();
                    for (int i = 0; i < length; i++)
                    {
                        PlayAnimationByTargetPositionItem item = new PlayAnimationByTargetPositionItem();
                        item.angleMin = sb.GetFloat();
                        item.angleMax = sb.GetFloat();
                        item.animation = sb.GetString();
                        skillEvent.itemList.Add(item);
                    }
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.MoveToRandomPosition)
                {
                    MoveToRandomPositionModel skillEvent = new MoveToRandomPositionModel();
                    // MoveToRandomPosition always reads all four bounds, whatever isToPosition and
                    // flyingRandom hold.
                    skillEvent.isToPosition = sb.GetBool();
                    skillEvent.targetType = (MoveTowardsType)sb.GetInt();
                    skillEvent.flyingRandom = sb.GetBool();
                    skillEvent.xMin = sb.GetFloat();
                    skillEvent.xMax = sb.GetFloat();
                    skillEvent.yMin = sb.GetFloat();
                    skillEvent.yMax = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.ChangeBody)
                {
                    ChangeBodySkillEventModel skillEvent = new ChangeBodySkillEventModel();
                    skillEvent.path = sb.GetString();
                    skillEvent.isPodun = sb.GetBool();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.DivideBody)
                {
                    DivideBodySkillEventModel skillEvent = new DivideBodySkillEventModel();
                    // The socket count comes first, and the socket ints follow with no bracketing.
                    // enemyType and duration are read after the last socket.
                    int length = sb.GetInt();
                    for (int i = 0; i < length; i++)
                    {
                        skillEvent.socketList.Add(sb.GetInt());
                    }
                    skillEvent.enemyType = sb.GetInt();
                    skillEvent.duration = sb.GetFloat();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.SetCanBeAttack)
                {
                    SetCanBeAttackSkillEventModel skillEvent = new SetCanBeAttackSkillEventModel();
                    skillEvent.canbeAttack = sb.GetBool();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.BingBossMoveToTarget)
                {
                    // The flag chooses between two layouts. When it is true, three floats give x,
                    // y and z. When it is false, a string and two floats give the warning prefab,
                    // its duration and the move speed.
                    BingBossMoveToTargetModel skillEvent = new BingBossMoveToTargetModel();
                    skillEvent.isMoveToPosition = sb.GetBool();
                    if (skillEvent.isMoveToPosition)
                    {
                        skillEvent.position = new Vector3();
                        skillEvent.position.x = sb.GetFloat();
                        skillEvent.position.y = sb.GetFloat();
                        skillEvent.position.z = sb.GetFloat();
                    }
                    else
                    {
                        skillEvent.yujingPerfab = sb.GetString();
                        skillEvent.yujingDuration = sb.GetFloat();
                        skillEvent.moveSpeed = sb.GetFloat();
                    }
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Throw)
                {
                    // Throw reads socket, effect, target type, the x and y ranges, speed and birth
                    // settings before its curve. Its curve uses the same five-value keyframe
                    // layout as the animation curve.
                    ThrowSkillEventModel skillEvent = new ThrowSkillEventModel();
                    skillEvent.socket = sb.GetInt();
                    skillEvent.effect = sb.GetString();
                    skillEvent.targetType = sb.GetInt();
                    skillEvent.xmin = sb.GetFloat();
                    skillEvent.xmax = sb.GetFloat();
                    skillEvent.ymin = sb.GetFloat();
                    skillEvent.ymax = sb.GetFloat();
                    skillEvent.speed = sb.GetFloat();
                    skillEvent.birthEffect = sb.GetString();
                    skillEvent.birthType = sb.GetInt();
                    int curveItemCount = sb.GetInt();
                    // As with the animation curve, existing keys are removed first so the curve
                    // holds only the curveItemCount keys read here.
                    while (skillEvent.curve.keys.Length > 0)
                    {
                        skillEvent.curve.RemoveKey(0);
                    }
                    for (int k = 0; k < curveItemCount; k++)
                    {
                        Keyframe keyframe;
                        keyframe = new Keyframe();
                        keyframe.time = sb.GetFloat();
                        keyframe.value = sb.GetFloat();
                        keyframe.inTangent = sb.GetFloat();
                        keyframe.outTangent = sb.GetFloat();
                        keyframe.tangentMode = sb.GetInt();
                        skillEvent.curve.AddKey(keyframe);
                    }
                    // After the curve come damage, enemy_duration and a beaten effect, in that
                    // order.
                    skillEvent.damage = sb.GetFloat();
                    skillEvent.enemy_duration = sb.GetFloat();
                    skillEvent.beatenEffectModel = GetBeatenEffectInfo(sb);

                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if (type == (int)SkillEventType.Kuangbao)
                {
                    // Kuangbao reads a speed and then the ID of the skill used when it finishes.
                    KuangbaoSkillEventModel skillEvent = new KuangbaoSkillEventModel();
                    skillEvent.speed = sb.GetFloat();
                    skillEvent.finishSkillId = sb.GetInt();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                else if(type == (int)SkillEventType.KillShuijing)
                {
                    KillShuijingSkillEventModel skillEvent = new KillShuijingSkillEventModel();
                    skillEvent.eventType = (SkillEventType)type;
                    skillEventList.Add(skillEvent);
                }
                // Runs after every branch, including a type that no branch handles. For such a
                // type only the type int has been read, and no event is added to the list.
                sb.SetMark("]");
                sb.Jump();
            }
            // Closes the event list. Its container's closing Jump runs only after this one.
            sb.Jump();
            return skillEventList;
        }
        /// <summary>
        /// Extra fields follow only for socket (socket id) and target (find type, useSelected,
        /// index). Every other position type reads just the type, angle and distance.
        /// </summary>
        static PositionInfo SetPositionInfo(StringBuffer sb)
        {
            PositionInfo positionInfo = new PositionInfo();
            positionInfo.positionType = (PositionType)sb.GetInt();
            positionInfo.originalAngle = sb.GetFloat();
            positionInfo.originalDistance = sb.GetFloat();
            // Every position record starts with a type, an angle and a distance. A socket type
            // then consumes one more int, for four values in all. A target type adds an int, a
            // bool and an int, for six. Any other type stops at three.
            if (positionInfo.positionType == PositionType.socket)
            {
                positionInfo.socketID = sb.GetInt();
            }
            else if (positionInfo.positionType == PositionType.target)
            {
                positionInfo.findTargetType = (AttackAmountsType)sb.GetInt();
                positionInfo.useSelected = sb.GetBool();
                positionInfo.index = sb.GetInt();
            }
            return positionInfo;
        }
        /// <summary>
        /// Each shape starts with its int type and is followed by a fixed number of floats for that
        /// type.
        /// </summary>
        static BaseShapeInfo GetAreaShapeInfo(StringBuffer sb)
        {
            ShapeType shapeType = (ShapeType)sb.GetInt();
            // Round reads one float. Sector reads two, half angle before radius. The three
            // rectangle variants read two, width before length. Any other type returns null after
            // reading only the type.
            if (shapeType == ShapeType.round)
            {
                RoundShape roundShape = new RoundShape();
                roundShape.radius = sb.GetFloat();
                return roundShape;
            }
            if (shapeType == ShapeType.half_halfRectangle)
            {
                HalfHalfRectangleShape shape = new HalfHalfRectangleShape();
                shape.width = sb.GetFloat();
                shape.length = sb.GetFloat();
                return shape;
            }
            if (shapeType == ShapeType.sector)
            {
                SectorShape roundShape = new SectorShape();
                roundShape.halfAngle = sb.GetFloat();
                roundShape.radius = sb.GetFloat();
                return roundShape;
            }
            if (shapeType == ShapeType.halfRectangle)
            {
                HalfRectangleShape shape = new HalfRectangleShape();
                shape.width = sb.GetFloat();
                shape.length = sb.GetFloat();
                return shape;
            }
            if (shapeType == ShapeType.rectangle)
            {
                RectangleShape shape = new RectangleShape();
                shape.width = sb.GetFloat();
                shape.length = sb.GetFloat();
                return shape;
            }
            return null;
        }

        /// <summary>
        /// Bracketed list: a count, an opening Jump, a Jump before and after each item, and a
        /// closing Jump. Each item is a rate float followed by a buff ID int. With 2 items that is
        /// 1 + 2*2 + 1 = 6 Jumps.
        /// </summary>
        static List<BuffRateInfo> GetBuffRateInfoList(StringBuffer sb)
        {
            List<BuffRateInfo> buffIDList = new List<BuffRateInfo>();
            int count = sb.GetInt();
            sb.Jump();
            for (int i = 0; i < count; i++)
            {
                sb.Jump();
                BuffRateInfo buffRateInfo = new BuffRateInfo();
                buffRateInfo.rate = sb.GetFloat();
                buffRateInfo.buffID = sb.GetInt();
                buffIDList.Add(buffRateInfo);
                sb.Jump();
            }
            sb.Jump();
            return buffIDList;
        }
        /// <summary>
        /// Four ints read in the same order as the Attack branch's inline read, so a change to this
        /// layout has to be made in both places.
        /// </summary>
        static HitAmountsInfo GetHitAmountsInfo(StringBuffer sb)
        {
            HitAmountsInfo hitAmountsInfo = new HitAmountsInfo();
            hitAmountsInfo.attackAmountsType = (AttackAmountsType)sb.GetInt();
            hitAmountsInfo.numbers = sb.GetInt();
            hitAmountsInfo.pvpMaxNumber = sb.GetInt();
            hitAmountsInfo.pveMaxNumber = sb.GetInt();
            return hitAmountsInfo;
        }
        /// <summary>
        /// Reads eleven floats unconditionally: six PVP knockback values, then breakup, attract and
        /// back-movement values. AOE, Attack and AreaRandomAttack each read the full block.
        /// </summary>
        static BeatenModel GetBeatenInfo(StringBuffer sb)
        {
            BeatenModel beatenModel = new BeatenModel();
            beatenModel.beatenRatePVP = sb.GetFloat();
            beatenModel.beatenBackRatePVP = sb.GetFloat();
            beatenModel.beatenDownRatePVP = sb.GetFloat();
            beatenModel.backDistancePVP = sb.GetFloat();
            beatenModel.maxBackDistancePVP = sb.GetFloat();
            beatenModel.backDirectionPVP = sb.GetFloat();

            beatenModel.breakupDuration = sb.GetFloat();
            beatenModel.breakupSpeed = sb.GetFloat();
            beatenModel.attractPercent = sb.GetFloat();
            beatenModel.backDuration = sb.GetFloat();
            beatenModel.backSpeed = sb.GetFloat();
            return beatenModel;
        }
        /// <summary>
        /// A string effect name followed by an int socket. AOE, Missile, Attack, AttackByTurn,
        /// AreaRandomAttack, Laser and Throw all read this pair.
        /// </summary>
        static BeatenEffectModel GetBeatenEffectInfo(StringBuffer sb)
        {
            BeatenEffectModel beatenEffectModel = new BeatenEffectModel();
            beatenEffectModel.effectName = sb.GetString();
            beatenEffectModel.socketID = sb.GetInt();
            return beatenEffectModel;
        }
        /// <summary>
        /// Reads an int, a float, a string and two floats. In this class it is called only from the
        /// AOE branch.
        /// </summary>
        static HitInfo GetHitInfo(StringBuffer sb)
        {
            HitInfo hitInfo = new HitInfo();
            hitInfo.hitCount = sb.GetInt();
            hitInfo.drinkBloodPercent = sb.GetFloat();
            hitInfo.drinkBloodEffect = sb.GetString();
            hitInfo.hitInterval = sb.GetFloat();
            hitInfo.percent = sb.GetFloat();
            return hitInfo;
        }
        /// <summary>
        /// Uses the same bracketed pattern as GetBuffRateInfoList, but each item is a single int
        /// cast to TargetType.
        /// </summary>
        static List<TargetType> GetTargetList(StringBuffer sb)
        {
            List<TargetType> targetTypeList = new List<TargetType>();
            int count = sb.GetInt();
            sb.Jump();
            for (int i = 0; i < count; i++)
            {
                sb.Jump();
                TargetType type = (TargetType)sb.GetInt();
                targetTypeList.Add(type);
                sb.Jump();
            }
            sb.Jump();
            return targetTypeList;
        }
        /// <summary>
        /// Each move item is bracketed by Jumps, and its time and move type are always read before
        /// the branch. A line move reads five more values, size one, rotate two and still none. An
        /// unknown type adds no item, but its closing Jump still runs.
        /// </summary>
        static List<BaseMoveInfo> GetMoveInfo(StringBuffer sb)
        {
            List<BaseMoveInfo> moveInfoList = new List<BaseMoveInfo>();
            int count = sb.GetInt();
            sb.Jump();
            for (int i = 0; i < count; i++)
            {
                sb.Jump();
                float time = sb.GetFloat();
                MoveType type = (MoveType)sb.GetInt();
                if (type == MoveType.still)
                {
                    StillInfo info = new StillInfo();
                    info.time = time;
                    info.moveType = type;
                    moveInfoList.Add(info);
                }
                else if (type == MoveType.line)
                {
                    LineMoveInfo info = new LineMoveInfo();
                    info.time = time;
                    info.moveType = type;
                    info.angle = sb.GetFloat();
                    info.speed = sb.GetFloat();
                    info.isFinishWhenAttack = sb.GetBool();
                    info.moveTowardsType = (MoveTowardsType)sb.GetInt();
                    info.index = sb.GetInt();
                    moveInfoList.Add(info);
                }
                else if (type == MoveType.size)
                {
                    SizeInfo info = new SizeInfo();
                    info.time = time;
                    info.moveType = type;
                    info.deltaRadius = sb.GetFloat();
                    moveInfoList.Add(info);
                }
                else if (type == MoveType.rotate)
                {
                    RotateMoveInfo info = new RotateMoveInfo();
                    info.time = time;
                    info.moveType = type;
                    info.byOwner = sb.GetBool();
                    info.angleSpeed = sb.GetFloat();
                    moveInfoList.Add(info);
                }
                sb.Jump();
            }
            sb.Jump();
            return moveInfoList;
        }
    }
}
