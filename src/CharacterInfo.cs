/*
 * Plain per-character state holder whose public fields (level, lock, facing, death, block,
 * immunity and effect data) other code reads and writes directly. Only skillCanConcel, canBeAttack
 * and canBeAttach start true, and every other field starts at its type default. OnInit attaches
 * the owning CharacterEntity.
 */
using UnityEngine;
using Horizon.Model;
using  Valsania.Entity;

public class CharacterInfo
{
    public int level;
    public bool islock;
    public bool isFront;
    public bool isDead;
    public bool canBeHitBack;
    public bool isMoveToPoint;
    public EnemyType enemyType;
    public bool isBlock;
    public bool isBlockFront;
    public int blockSkillId;
    public float effectScale;
    public bool refreshSkillIntervelWhenMove;
    public bool isZuanchu;
    public bool damageChangeToBlood;
    public bool skillCanConcel = true;
    public bool canBeAttack = true;
    public bool canBeAttach = true;
    public bool silence;
    public bool curse;
    public bool breakDun;
    public int immuneDebuffIndex;
    public int immuneControlIndex;
    public int immuneSilenceIndex;
    public int immuneCurseIndex;
    public int immuneBeatenIndex;
    public int immuneDamageIndex;
    public int immuneWuxingIndex;
    public bool immuneBack;
    public float missTime;
    public float progressHeight;
    public CharacterType characterType;
    public CharacterEntity entity;
    public CharacterInfo()
	{
	}

    /// <summary>
    /// Stores the reference only and resets none of the other fields, so a reused instance keeps
    /// its earlier values.
    /// </summary>
    public void OnInit(CharacterEntity entity)
    {
        this.entity = entity;
    }
}
