/*
 * Controls which of up to three player character types is the active player, spawning each type
 * once through the entity manager and caching it by type for later switches. OnEnable registers
 * this object with the self team manager and spawns the first type. TurnTo then either reuses a
 * cached entity (TurnToCor) or despawns the current one and spawns a new one (CreateGuardCor), in
 * both cases after a switch effect and a one-second delay. The active entity is held in the entity
 * manager's playerEntity field, which both coroutines read and replace.
 */
using UnityEngine;
using System.Collections.Generic;
using Valsania.Entity;
using System.Collections;

public class SlotPlayerEntity : MonoBehaviour
{
    public GameObject originalObject;

    /// <summary>
    /// Candidate character types in switch order; currentGuardIndex points into this list.
    /// </summary>
    public List<int> playerTypeList = new List<int>();

    public int currentGuardIndex = -1;

    /// <summary>
    /// Spawned players keyed by type. An entry stays after its entity is despawned, so the entity
    /// can be respawned.
    /// </summary>
    public Dictionary<int, PlayerEntity> playerEntityList = new Dictionary<int, PlayerEntity>();

    /// <summary>
    /// Shared by every instance: the types spawned so far, without duplicates. Clear empties it.
    /// </summary>
    public static List<int> loadedGuardList = new List<int>();

    private static float _delayTime = 1;

    public SlotPlayerEntity()
    {
    }

    /// <summary>
    /// Requires originalObject to be set and playerTypeList to be non-empty, since index 0 is
    /// spawned.
    /// </summary>
    public void OnEnable()
    {
        originalObject.gameObject.SetActive(true);
        Main.GetSelfTeamManager().slotPlayerEntity = this;
        currentGuardIndex = 0;
        CreatePlayer();
    }

    public void Clear()
    {
        playerEntityList.Clear();
        loadedGuardList.Clear();
    }

    public void ShowSwitchPanel()
    {
        // No panel is shown while there is no player or its hp is zero or below.
        if (Main.GetEntityManager().playerEntity == null || Main.GetEntityManager().playerEntity.fightData.hp <= 0)
            return;
        int c0 = 0;
        int c1 = 0;
        int c2 = 0;
        // Absent slots are sent as 0. A list with more than three types also sends three zeros.
        if (playerTypeList.Count == 3)
        {
            c0 = playerTypeList[0];
            c1 = playerTypeList[1];
            c2 = playerTypeList[2];
        }
        else if (playerTypeList.Count == 2)
        {
            c0 = playerTypeList[0];
            c1 = playerTypeList[1];
        }
        else if (playerTypeList.Count == 1)
        {
            c0 = playerTypeList[0];
        }

        Main.GetNotificationManager().SendNotification("OpenSwitchZhujueViewAction", this, c0, c1, c2, currentGuardIndex);
    }
    
    /// <summary>
    /// Only the first matching type is used; a type not in the list does nothing.
    /// </summary>
    public void TurnTo(int type)
    {
        for (int i = 0; i < playerTypeList.Count; i++)
        {
            if (playerTypeList[i] == type)
            {
                Main.GetSelfTeamManager().ClearLineRenderer();
                currentGuardIndex = i;
                if (playerEntityList.ContainsKey(type))
                {
                    StartCoroutine(TurnToCor(type));
                }
                else
                {
                    StartCoroutine(CreateGuardCor());
                    if (originalObject != null)
                    {
                        originalObject.SetActive(false);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// The player is locked during the delay, then the coroutine waits until it is no longer
    /// stopped. Any running skill is cut short before the despawn, and CreatePlayer then spawns the
    /// new type.
    /// </summary>
    IEnumerator CreateGuardCor()
    {
        CreateSwitchCareerEffect();
        Main.GetEntityManager().playerEntity.characterInfo.islock = true;
        yield return new WaitForSeconds(_delayTime);
        Main.GetEntityManager().playerEntity.characterInfo.islock = false;

        while (Main.GetEntityManager().playerEntity != null && Main.GetEntityManager().playerEntity.isStop)
        {
            yield return 0;
        }

        if (Main.GetEntityManager().playerEntity != null)
        {
            if (Main.GetEntityManager().playerEntity.state == StateType.SkillState)
            {
                Main.GetEntityManager().playerEntity.skillController.StopCurrentSkill();
            }
            Main.GetEntityManager().playerEntity.OnDeSpawn();
        }
        CreatePlayer();
    }

    /// <summary>
    /// Also blocks attacks during the delay. The position is read before OnDeSpawn and given to the
    /// cached entity after OnSpawn, so the new character appears where the old one stood.
    /// </summary>
    IEnumerator TurnToCor(int type)
    {
        CreateSwitchCareerEffect();
        Main.GetEntityManager().playerEntity.characterInfo.islock = true;
        Main.GetEntityManager().playerEntity.characterInfo.canBeAttack = false;
        yield return new WaitForSeconds(_delayTime);
        Main.GetEntityManager().playerEntity.characterInfo.islock = false;
        Main.GetEntityManager().playerEntity.characterInfo.canBeAttack = true;

        while (Main.GetEntityManager().playerEntity.isStop)
        {
            yield return 0;
        }

        if (Main.GetEntityManager().playerEntity.state == StateType.SkillState)
        {
            Main.GetEntityManager().playerEntity.skillController.StopCurrentSkill();
        }

        Vector3 pos = Main.GetEntityManager().playerEntity.GetPosition();

        Main.GetEntityManager().playerEntity.OnDeSpawn();
        Main.GetEntityManager().playerEntity = playerEntityList[type];
        Main.GetEntityManager().playerEntity.OnSpawn();
        Main.GetEntityManager().playerEntity.go.transform.position = pos;
    }

    /// <summary>
    /// Spawns a pooled ten-second switch effect at the player's position, or at this object when
    /// there is no player.
    /// </summary>
    private void CreateSwitchCareerEffect()
    {
        EffectModel model = EffectModelPool.GetInstance().Pop();
        model.path = "Go/switchcareer/switchcareer";
        model.play = true;
        model.push = true;
        model.duration = 10;
        model.isOnSocket = true;
        model.id = Main.GetEntityManager().CreateID();
        model.position = Main.GetEntityManager().playerEntity != null ? Main.GetEntityManager().playerEntity.GetPosition() : transform.position;
        Main.GetEntityManager().OnSpawn<EffectEntity>(model);
    }

    /// <summary>
    /// Returns without spawning when the config is missing, its path is empty or the type is
    /// already cached. Otherwise the new entity takes the current player's position when a player
    /// reference exists, replaces playerEntity, and is recorded in both caches.
    /// </summary>
    void CreatePlayer()
    {
        CharacterInfoConfig config = CharacterInfoConfig.GetCharacterInfoConfig(playerTypeList[currentGuardIndex]);
        if (config == null || config.path == string.Empty)
            return;

        if (playerEntityList.ContainsKey(playerTypeList[currentGuardIndex]))
            return;

        EntityModel model = new EntityModel();
        model.id = Main.GetEntityManager().CreateID();
        model.position = Main.GetEntityManager().playerEntity != null ? Main.GetEntityManager().playerEntity.GetPosition() : transform.position;
        model.scale = new Vector3(1, 1, 1);
        model.path = config.path;

        Main.GetEntityManager().playerEntity = Main.GetEntityManager().OnSpawn<PlayerEntity>(model);
        Main.GetEntityManager().playerEntity.type = config.type;

        playerEntityList.Add(playerTypeList[currentGuardIndex], Main.GetEntityManager().playerEntity);

        if (!loadedGuardList.Contains(playerTypeList[currentGuardIndex]))
        {
            loadedGuardList.Add(playerTypeList[currentGuardIndex]);
        }
    }

    /// <summary>
    /// Does nothing when there is no active player.
    /// </summary>
    public void RevivePlayer()
    {
        if (Main.GetEntityManager().playerEntity != null)
        {
            Main.GetEntityManager().playerEntity.Revive();
        }
    }
}
