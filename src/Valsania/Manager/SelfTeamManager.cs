/*
 * Runs the player's side of a fight: the team, front and back lists, slots, crystal, stage and a
 * tap-to-move marker, plus mouse input every frame. CreateZhujueAndShuijingAndScene spawns the
 * crystal, stage and marker for the current LevelManager.scene; each load callback adds to
 * MyGameManager's loaded count and sends LoadingProgress. On press, Update checks layers in a
 * fixed priority and remembers the tapped entity. While dragging it previews a move or places a
 * pending skill, and on release it moves the entity or fires the skill.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;
using Valsania.Components;
using Horizon.Mgr;

namespace Valsania.Manager
{
    public class SelfTeamManager
    {
        public static int guard1ID;
        public static int guard2ID;
        public static int guard3ID;
        public static int guard4ID;

        public GuardEntity guardEntity1;
        public GuardEntity guardEntity2;
        public GuardEntity guardEntity3;
        public GuardEntity guardEntity4;

        public CrystalEntity shuijingEntity;
        public EnemyEntity target;
        public bool tapUI = false;
        public SlotPlayerEntity slotPlayerEntity;
        public static string currentMusic;
        public BaseStageEntity moveEffect;

        public List<CharacterEntity> teamList = new List<CharacterEntity>();
        public List<CharacterEntity> frontList = new List<CharacterEntity>();
        public List<CharacterEntity> backList = new List<CharacterEntity>();
        public List<SlotEntity> slotList = new List<SlotEntity>();
        private List<float> _positionXList = new List<float>();

        /// <summary>
        /// These tables are keyed by LevelManager.scene values 1 to 5 and are indexed directly, so
        /// any other scene value throws KeyNotFoundException when the fight scene is created.
        /// </summary>
        private Dictionary<int, string> _sceneNameMap = new Dictionary<int, string>();
        private Dictionary<int, string> _sceneMusicMap = new Dictionary<int, string>();
        private Dictionary<int, string> _shuijingNameMap = new Dictionary<int, string>();
        private Dictionary<int, Vector3> _shuijingPositionMap = new Dictionary<int, Vector3>();

        private bool _hasTapPlayer = false;
        /// <summary>
        /// Fetched lazily from moveEffect.go during the first drag; ClearLineRenderer resets it so
        /// the next drag looks it up again.
        /// </summary>
        private LineController _lineRenderer = null;
        /// <summary>
        /// Entity chosen on mouse press; drag and release act on it, and release always clears it.
        /// </summary>
        private CharacterEntity _tappedEntity = null;
        public static float idleDistance = 3f;

        public SelfTeamManager()
        {
            _positionXList.Add(4f);
            _positionXList.Add(2f);
            _positionXList.Add(-2f);
            _positionXList.Add(-4f);

            // Scenes 2 and 5 share the Huo scene and crystal paths, and scenes 1, 4 and 5 share
            // the feng music track.
            _sceneNameMap.Add(1, "Scene/Feng/sceneObject");
            _sceneNameMap.Add(2, "Scene/Huo/sceneObject");
            _sceneNameMap.Add(3, "Scene/Bing/sceneObject");
            _sceneNameMap.Add(4, "Scene/Tu/sceneObject");
            _sceneNameMap.Add(5, "Scene/Huo/sceneObject");

            _shuijingNameMap.Add(1, "Character/shuijing/shuijing_feng");
            _shuijingNameMap.Add(2, "Character/shuijing/shuijing_huo");
            _shuijingNameMap.Add(3, "Character/shuijing/shuijing_bing");
            _shuijingNameMap.Add(4, "Character/shuijing/shuijing_tu");
            _shuijingNameMap.Add(5, "Character/shuijing/shuijing_huo");

            _sceneMusicMap.Add(1, "audio/bg/feng_scene_bg");
            _sceneMusicMap.Add(2, "audio/bg/huo_scene_bg");
            _sceneMusicMap.Add(3, "audio/bg/bing_scene_bg");
            _sceneMusicMap.Add(4, "audio/bg/feng_scene_bg");
            _sceneMusicMap.Add(5, "audio/bg/feng_scene_bg");

            // The crystal sits at x -6.5, or at -6.7 for scenes 2 and 5.
            _shuijingPositionMap.Add(1, new Vector3(-6.5f, 0, 0));
            _shuijingPositionMap.Add(2, new Vector3(-6.7f, 0, 0));
            _shuijingPositionMap.Add(3, new Vector3(-6.5f, 0, 0));
            _shuijingPositionMap.Add(4, new Vector3(-6.5f, 0, 0));
            _shuijingPositionMap.Add(5, new Vector3(-6.7f, 0, 0));
        }

        public void OnInit()
        {

        }

        /// <summary>
        /// These add and remove helpers keep each list free of duplicates and silently ignore
        /// entities that are already there or already gone.
        /// </summary>
        public void AddFront(CharacterEntity entity)
        {
            if(!frontList.Contains(entity))
            {
                frontList.Add(entity);
            }
        }

        public void RemoveFront(CharacterEntity entity)
        {
            if(frontList.Contains(entity))
            {
                frontList.Remove(entity);
            }
        }

        public void AddBack(CharacterEntity entity)
        {
            if(!backList.Contains(entity))
            {
                backList.Add(entity);
            }
        }

        public void RemoveBack(CharacterEntity entity)
        {
            if(backList.Contains(entity))
            {
                backList.Remove(entity);
            }
        }

        /// <summary>
        /// The yield waits one frame, then hides the marker's parent again, repeating the hide done
        /// in its load callback.
        /// </summary>
        private IEnumerator DiandiEffectDisable(GameObject go)
        {
            yield return 0;
            go.transform.parent.gameObject.SetActive(false);
        }

        public void ClearLineRenderer()
        {
            _lineRenderer = null;
        }

        // 战斗场景创建主角、水晶、场景
        public void CreateZhujueAndShuijingAndScene()
        {
            // Raises the expected preload total by two; the crystal and stage callbacks below each
            // add one to the loaded total when their objects arrive.
            MyGameManager.loadingObjectNumberStartFightScene += 2;

            EntityModel shuijingEntityModel = new EntityModel();
            shuijingEntityModel.id = Main.GetEntityManager().CreateID();
            shuijingEntityModel.position = _shuijingPositionMap[LevelManager.scene];
            shuijingEntityModel.path = _shuijingNameMap[LevelManager.scene];
            shuijingEntityModel.loadFinishCallback = (UnityEngine.Object o) =>
            {
                MyGameManager.currentLoadedNumberStartFightScene++;
                Main.GetNotificationManager().SendNotification("LoadingProgress");
            };

            shuijingEntity = Main.GetEntityManager().OnSpawn<CrystalEntity>(shuijingEntityModel);
            
            EntityModel stageEntityModel = new EntityModel();
            stageEntityModel.id = Main.GetEntityManager().CreateID();
            stageEntityModel.position = new Vector3(0, 0, 0);
            stageEntityModel.path = _sceneNameMap[LevelManager.scene];
            stageEntityModel.isStageLayer = false;
            stageEntityModel.loadFinishCallback = (UnityEngine.Object o) =>
            {
                // The stage prefab's first child is taken as its audio object and is activated
                // before the music starts.
                GameObject go = (GameObject)o;
                go.SetActive(true);
                Transform audioT = go.transform.GetChild(0);
                audioT.gameObject.SetActive(true);

                // The music starts one frame later through PlayAudioCor running on Main.
                Main.GetInstance().StartCoroutine(PlayAudioCor(audioT));
                
                MyGameManager.currentLoadedNumberStartFightScene++;
                Main.GetNotificationManager().SendNotification("LoadingProgress");
            };

            Main.GetEntityManager().OnSpawn<BaseStageEntity>(stageEntityModel);

            // moveEffect is assigned from OnSpawn's return value, before its loaded object reaches
            // the callback.
            CreateMoveEffect();
        }

        IEnumerator PlayAudioCor(Transform audioT)
        {
            yield return null;
            // Reads LevelManager.scene when the coroutine runs and stores the path in the static
            // currentMusic, which MyGameManager.BackToMainView uses to stop it.
            currentMusic = _sceneMusicMap[LevelManager.scene];
            Main.GetAudioManager().PlayAudio(currentMusic, true, Camera.main.transform, true);
        }

        public void CreateMoveEffect()
        {
            EntityModel diandiModel = new EntityModel();
            diandiModel.id = Main.GetEntityManager().CreateID();
            diandiModel.path = "Go/dianji/effect_dianji";
            diandiModel.scale = new Vector3(1, 1, 1);
            diandiModel.loadFinishCallback = (UnityEngine.Object go) =>
            {
                GameObject gameObject = (GameObject)go;
                // The marker starts hidden; a terrain tap or drag in Update shows
                // moveEffect.gameObject again.
                gameObject.transform.parent.gameObject.SetActive(false);
                Main.GetInstance().StartCoroutine(DiandiEffectDisable(gameObject));

                MyGameManager.currentLoadedNumberStartFightScene++;
                Main.GetNotificationManager().SendNotification("LoadingProgress");
            };

            moveEffect = Main.GetEntityManager().OnSpawn<BaseStageEntity>(diandiModel);
            moveEffect.sort = false;
        }

        public void RevivePlayer()
        {
            slotPlayerEntity.RevivePlayer();
        }

        public void AddItem(CharacterEntity character)
        {
            if (!teamList.Contains(character))
            {
                teamList.Add(character);
            }
        }

        public void RemoveItem(CharacterEntity character)
        {
            if (teamList.Contains(character))
            {
                teamList.Remove(character);
            }
        }

        /// <summary>
        /// Empties the team and slot lists and the player slot's state, but leaves the front and
        /// back lists, target, crystal and marker as they are.
        /// </summary>
        public void Clear()
        {
            teamList.Clear();
            if(slotPlayerEntity != null)
            {
                slotPlayerEntity.Clear();
            }
            slotList.Clear();
        }

        /// <summary>
        /// Only the current target is cleared and darkened; any other enemy is left alone. The
        /// check reads the shared manager from Main rather than this instance's own field.
        /// </summary>
        public void ClearSelectEntity(EnemyEntity enemy)
        {
            if(Main.GetSelfTeamManager().target == enemy)
            {
                Main.GetSelfTeamManager().target = null;
                enemy.Dark();
            }
        }

        /// <summary>
        /// Runs once per frame in four phases: press, drag without a pending skill, drag with a
        /// pending skill, then release. A press returns on its first layer hit; with no hit,
        /// control falls through to the later checks. A UI tap skips everything.
        /// </summary>
        public void Update(float deltaTime)
        {
            if(tapUI)
            {
                return;
            }

            if (GameInput.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(GameInput.mousePosition);
                int layerMask = 0;

                // The living player comes first; a hit on the Player layer makes it the tapped
                // entity and closes the career and crystal views.
                layerMask = 1 << LayerMask.NameToLayer("Player");

                if (Main.GetEntityManager().playerEntity != null
                    && Main.GetEntityManager().playerEntity.fightData.hp > 0
                    && Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    _tappedEntity = Main.GetEntityManager().playerEntity;
                    _hasTapPlayer = true;
                    Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
                    Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
                    return;
                }

                // Called entities are matched by GameObject name against teamList, so the first
                // member with a matching name wins.
                layerMask = 1 << LayerMask.NameToLayer("CallEntity");
                if (Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    for (int i = 0; i < teamList.Count; i++)
                    {
                        if (hit.transform.name == teamList[i].go.name)
                        {
                            // 点击的是傀儡
                            _tappedEntity = teamList[i];
                            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
                            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
                            return;
                        }
                    }
                }

                // On the Guard layer, a slot with the hit's name wins over a team member; a slot
                // tap opens its switch panel without setting a tapped entity.
                layerMask = 1 << LayerMask.NameToLayer("Guard");
                if (Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    for (int i = 0; i < slotList.Count; i++)
                    {
                        if (hit.transform.name == slotList[i].name)
                        {
                            // 点击的是Slot槽上的守卫
                            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
                            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
                            slotList[i].ShowSwitchPanel();
                            return;
                        }
                    }

                    for (int i = 0; i < teamList.Count; i++)
                    {
                        if (hit.transform.name == teamList[i].go.name)
                        {
                            // 点击的是傀儡
                            _tappedEntity = teamList[i];
                            Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
                            Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
                            return;
                        }
                    }
                }

                // A door hit only logs and consumes the press.
                layerMask = 1 << LayerMask.NameToLayer("Door");
                if (Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    // 点击了传送门
                    Debug.LogError("点击传送门");
                    return;
                }

                layerMask = 1 << LayerMask.NameToLayer("Shuijing");
                if (Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    // 点击了水晶
                    Main.GetNotificationManager().SendNotification("OpenShuijingSkillView");
                    Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
                    Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
                    return;
                }

                // Matching compares each enemy's transform with the hit collider's grandparent, so
                // the collider must sit two levels below the entity root; enemies that cannot be
                // attacked are skipped.
                layerMask = 1 << LayerMask.NameToLayer("Enemy");
                if (Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    int enemyCount = Main.GetEnemyTeamManager().enemyList.Count;

                    for (int i = 0; i < enemyCount; ++i)
                    {
                        CharacterEntity enemyEntity = Main.GetEnemyTeamManager().enemyList[i];

                        if (!enemyEntity.CanBeAttack())
                        {
                            continue;
                        }
                        // 点击到了怪物本身
                        if (enemyEntity.transform == hit.transform.parent.parent)
                        {
                            // Every slot that holds a guard has that guard retargeted to the
                            // tapped enemy; empty slots are skipped.
                            for (int j = 0; j < slotList.Count; j++)
                            {
                                // 设置所有的槽位目标为该怪物
                                if (slotList[j].currentGuard == null)
                                {
                                    // 槽上没有守卫，跳过
                                    continue;
                                }
                                slotList[j].currentGuard.target = enemyEntity;
                            }

                            // Only a change of target darkens the old one and brightens the new
                            // one; tapping the current target again changes nothing.
                            if (target != enemyEntity)
                            {
                                if (target != null)
                                {
                                    target.Dark();
                                }
                                target = (EnemyEntity)enemyEntity;
                                target.Bright();
                            }

                            return;
                        }
                    }
                }

                // 点击场景,主角
                layerMask = 1 << LayerMask.NameToLayer("Terrian");
                // Terrain is the last fallback. A living player outside ControlState is sent to
                // the hit point, marked by moveEffect, and the views close even when the player
                // cannot move.
                if (Physics.Raycast(ray, out hit, 5000, layerMask))
                {
                    if (Main.GetEntityManager().playerEntity != null
                        && Main.GetEntityManager().playerEntity.fightData.hp > 0
                        && Main.GetEntityManager().playerEntity.state != StateType.ControlState)
                    {
                        moveEffect.gameObject.SetActive(true);
                        moveEffect.transform.position = hit.point;
                        Main.GetEntityManager().playerEntity.moveEffect = moveEffect;
                        Main.GetEntityManager().playerEntity.MoveToByMouse();
                    }
                    
                    Main.GetNotificationManager().SendNotification("CloseSwitchCareerViewAction");
                    Main.GetNotificationManager().SendNotification("CloseSwitchZhujueViewAction");
                    Main.GetNotificationManager().SendNotification("CloseShuijingSkillView");
                    return;
                }
            }

            // Dragging with no pending skill previews a move for a living front-line tapped
            // entity. A hit on the player, called or guard layers stops the preview; otherwise the
            // marker and line follow the terrain point. This branch returns even with nothing
            // tapped, so the next branch only runs while a skill is pending.
            if (GameInput.GetMouseButtonMove(0) && SkillController.waitSkillObject == null)
            {
                // 玩家按住场景移动玩家
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(GameInput.mousePosition);

                int layerMask = 1 << LayerMask.NameToLayer("Terrian");
                if (_tappedEntity != null
                    && _tappedEntity.fightData.hp > 0
                    && _tappedEntity.characterInfo.isFront)
                {
                    layerMask = 1 << LayerMask.NameToLayer("Player");
                    layerMask = layerMask | (1 << LayerMask.NameToLayer("CallEntity"));
                    layerMask = layerMask | (1 << LayerMask.NameToLayer("Guard"));
                    if (Physics.Raycast(ray, out hit, 5000, layerMask))
                    {
                        return;
                    }

                    layerMask = 1 << LayerMask.NameToLayer("Terrian");
                    if (Physics.Raycast(ray, out hit, 5000, layerMask))
                    {
                        _tappedEntity.moveEffect = moveEffect;
                        moveEffect.gameObject.SetActive(true);
                        moveEffect.transform.position = hit.point;

                        if (_lineRenderer == null && moveEffect.go != null)
                        {
                            _lineRenderer = moveEffect.go.GetComponent<LineController>();
                        }
                        if (_lineRenderer != null)
                        {
                            _lineRenderer.Show(_tappedEntity);
                        }
                    }
                }
                return;
            }

            if (GameInput.GetMouseButtonMove(0))
            {
                // 玩家点击
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(GameInput.mousePosition);
                int layerMask = 0;

                // With a pending skill, dragging over terrain moves the skill effect to the hit
                // point, stores it as the tap position and sets the Play stage for release.
                if (SkillController.waitSkillObject != null)
                {
                    // 等待播放的技能存在
                    layerMask = 1 << LayerMask.NameToLayer("Terrian");

                    if (Main.GetEntityManager().playerEntity != null
                        && Physics.Raycast(ray, out hit, 5000, layerMask))
                    {
                        SkillController.waitSkillTapPosition = hit.point;
                        SkillController.effectEntity.go.transform.position = hit.point;
                        SkillController.tapStage = TapSkillStage.Play;
                    }

                    return;
                }
            }

            if (GameInput.GetMouseButtonUp(0))
            {
                // Release does nothing, including firing a skill, unless an entity was tapped on
                // press.
                if(_tappedEntity == null)
                {
                    return;
                }

                // An active marker means a destination was set, so the tapped entity moves there.
                // Otherwise, a plain tap on the living player opens the slot switch panel when
                // slotPlayerEntity is set.
                if(moveEffect != null && moveEffect.gameObject.activeSelf)
                {
                    if (_tappedEntity.fightData.hp > 0)
                    {
                        _tappedEntity.moveEffect = moveEffect;
                        _tappedEntity.MoveToByMouse();

                        if(_lineRenderer != null)
                        {
                            _lineRenderer.Hide();
                        }

                        // 第三段教学，可以取消隐藏
                        if(!Main.GetNewTeachManager().IsPass(NewTeachType.teach_3))
                        {
                            Main.GetNotificationManager().SendNotification("HideHand");
                        }
                    }
                }
                else
                if(_tappedEntity == Main.GetEntityManager().playerEntity
                    && _tappedEntity.fightData.hp > 0
                    && Main.GetSelfTeamManager().slotPlayerEntity != null)
                {
                    // 玩家已经碰到Slot，显示傀儡切换面板
                    Main.GetSelfTeamManager().slotPlayerEntity.ShowSwitchPanel();
                }

                // Cleared before the skill checks so the next press starts with nothing tapped.
                _tappedEntity = null;

                if (SkillController.effectEntity == null
                    || SkillController.effectEntity.go == null)
                {
                    return;
                }

                // The pending skill fires only after a drag has set the Play stage; it then calls
                // RealStartSkil, drops the pending reference and clears the effect entity.
                if (SkillController.tapStage != TapSkillStage.Play)
                {
                    return;
                }

                if (SkillController.waitSkillObject != null)
                {
                    // 等待播放的技能存在
                    SkillController.waitSkillObject.RealStartSkil();
                    SkillController.waitSkillObject = null;
                    SkillController.effectEntity.Clear();
                }

                return;
            }
        }

        /// <summary>
        /// Starts a pending skill at the given point and reports whether one existed; unlike the
        /// release path, it leaves the effect entity and tap stage unchanged.
        /// </summary>
        private bool WaitSkillNeedToPlay(Vector3 point)
        {
            if (SkillController.waitSkillObject != null)
            {
                SkillController.waitSkillTapPosition = point;
                SkillController.waitSkillObject.RealStartSkil();
                SkillController.waitSkillObject = null;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stops the AI of each team member, skipping null entries and members with no AI
        /// controller.
        /// </summary>
        public void StopAI()
        {
            for (int i = 0; i < teamList.Count; i++)
            {
                if (teamList[i] == null)
                {
                    continue;
                }
                if(teamList[i].aiController == null)
                {
                    continue;
                }
                teamList[i].aiController.StopAI();
            }
        }
    }
}
