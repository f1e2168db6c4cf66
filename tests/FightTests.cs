using System.Collections.Generic;
using System.Text.RegularExpressions;
using Horizon.Model;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Valsania.Components;
using Valsania.Entity;
using Valsania.Manager;
using Xunit;

/// <summary>The fight: waves fought by the AI, the hero skill, pause; then damage, buffs and target finding.</summary>
public class FightTests
{
    [Fact]
    public void AWaveIsKilledTheHeroSkillCoolsDownAndPauseHoldsTheFight()
    {
        HostRun run = LevelStartTests.SavedRun();
        string[] shows = HostRun.Shows(run.Play(LevelStartTests.ToChapter1, new[]
        {
            "click GameView/LevelContainer/levelItem2", "wait 8",
            "click ArmsControlView/heroBtn", "wait 0.5", "show",
            "click JingshiView/pauseBtn", "wait 10", "show",
            "click PauseView/continueBtn", "wait 30", "show",
        }));

        // The hero skill ran: its button counts down its 12 s cooldown.
        Assert.Contains("ArmsControlView/heroBtn/Text: 12", shows[0]);
        Assert.Contains("JingshiView/boValueText: 1/2 waves", shows[0]);
        // Paused for 10 s: nothing is fought (the skill may have killed already) and the cooldown stands still.
        Assert.Contains("views: ArmsControlView, JingshiView, PauseView", shows[1]);
        Assert.Equal(HostRun.Number(shows[0], "valueText"), HostRun.Number(shows[1], "valueText"));
        Assert.Contains("ArmsControlView/heroBtn/Text: 12", shows[1]);
        Assert.Contains("JingshiView/boValueText: 1/2 waves", shows[1]);
        // Continued: the first wave (10 + 15 jingshi) is killed and the second one comes.
        Assert.DoesNotContain("PauseView", shows[2]);
        Assert.True(HostRun.Number(shows[2], "valueText") >= 25, shows[2]);
        Assert.Contains("JingshiView/boValueText: 2/2 waves", shows[2]);
        Assert.True(run.Int("kill_enemy_count") >= 2);
    }

    [Fact]
    public void CritsShowTheirEffect()
    {
        // Level 12 on the hardest difficulty, the hero at level 5 (10 % crit): many hits till the crystal falls.
        var probes = new List<string> { "click GameView/LevelContainer/levelItem12", "wait 8" };
        for (int i = 0; i < 60; i++)
        {
            probes.Add("wait 2");
            probes.Add("click crit");
        }
        string output = LevelStartTests.SavedRun(("difficulty", 4), ("Level_Number0", 12), ("Level_Number1", 12),
            ("Level_Number2", 12), ("Level_Number3", 12), ("Level_Number4", 12), ("100level", 5))
            .Play(LevelStartTests.ToChapter1, probes.ToArray());

        // A crit puts its effect (Go/state_effect/crit/crit) over the target for 10 s; a click finds it.
        Assert.True(Regex.Matches(output, "no active object: crit").Count < 60, output);
    }

    internal static CharacterEntity Unit(float x = 0f)
    {
        CharacterEntity unit = new GameObject("unit").AddComponent<CharacterEntity>();
        unit.go = new GameObject("body");
        unit.go.transform.SetParent(unit.transform);
        unit.go.transform.position = new Vector3(x, 0f, 0f);
        unit.fightData.OnInit(unit);
        return unit;
    }

    [Fact]
    public void DamageIsAttackLessDefenceScaledAndAtLeastOne()
    {
        EngineLoop.Reset();
        CharacterEntity attacker = Unit();
        CharacterEntity defender = Unit();
        attacker.fightData.fightData[(int)CharacterDataType.AD] = 50;
        attacker.fightData.fightData[(int)CharacterDataType.Intelligence_Basic_Result] = 40;
        defender.fightData.fightData[(int)CharacterDataType.AP] = 30;
        defender.fightData.fightData[(int)CharacterDataType.Inner_Power_Basic_Result] = 15;

        // Physical: attack 50 - defence 30, times the skill's coefficient (truncated). No crit chance here.
        Assert.Equal(20, attacker.fightData.Calculate(defender));
        Assert.Equal(30, attacker.fightData.Calculate(defender, 1.5f));
        Assert.Equal(6, attacker.fightData.Calculate(defender, 0.33f));
        // Magic: magic attack 40 - magic defence 15.
        attacker.isMagic = true;
        Assert.Equal(25, attacker.fightData.Calculate(defender));
        // rootParam scales every attribute read: 40 * 1.5 - 15 * 1.5.
        attacker.fightData.rootParam = 0.5f;
        defender.fightData.rootParam = 0.5f;
        Assert.Equal(38, attacker.fightData.Calculate(defender));
        // Never below 1.
        defender.fightData.fightData[(int)CharacterDataType.Inner_Power_Basic_Result] = 100;
        Assert.Equal(1, attacker.fightData.Calculate(defender));
        Assert.Equal(1, attacker.fightData.Calculate(defender, 0f));
    }

    [Fact]
    public void ABuffIsAddedRefreshedAndExpires()
    {
        EngineLoop.Reset();
        CharacterEntity unit = Unit();
        BuffController buffs = new BuffController { entity = unit };
        unit.fightData.setAttr((short)CharacterDataType.InnerPower, 20);

        // buff/20040 "Crit Up 1": +5 % crit for 3 s, one stack at most.
        buffs.AddBuff(20040, null, false);
        buffs.AddBuff(20040, null, false);
        Assert.Single(buffs.attributeBuffList);
        Assert.Equal(21, unit.fightData.getAttr((int)CharacterDataType.StaminaValue));
        // buff/20030 "Blood Thirst 1": a 3 s state; adding it again restarts its time.
        buffs.AddBuff(20030, null, false);
        Assert.True(unit.characterInfo.damageChangeToBlood);
        buffs.OnUpdate(2f);
        buffs.AddBuff(20030, null, false);
        Assert.Single(buffs.stateBuffList);

        buffs.OnUpdate(2f);
        Assert.Equal(20, unit.fightData.getAttr((int)CharacterDataType.StaminaValue));
        Assert.True(unit.characterInfo.damageChangeToBlood);
        buffs.OnUpdate(1.5f);
        Assert.Empty(buffs.attributeBuffList);
        Assert.False(unit.characterInfo.damageChangeToBlood);
        buffs.OnUpdate(0f);
        Assert.Empty(buffs.stateBuffList);
    }

    [Fact]
    public void TargetsAreFoundByDistanceAndPickedByCount()
    {
        EngineLoop.Reset();
        CharacterEntity dead = Unit(1f), near = Unit(3f), far = Unit(4f), outside = Unit(9.5f);
        dead.fightData.hp = 0;
        var units = new List<CharacterEntity> { outside, dead, far, near };
        EntityManager entities = new EntityManager();

        // The nearest one that can be attacked, within the field of view; past x 8.8 nothing can be.
        Assert.Same(near, entities.GetNearestTarget(Vector3.zero, 5f, units));
        Assert.Null(entities.GetNearestTarget(Vector3.zero, 2f, units));
        Assert.Same(far, entities.GetNearestTarget(new Vector3(9.5f, 0f, 0f), 6f, units));
        // The k nearest of the found targets.
        var nearest = entities.GetNearestTargets(Items((outside, 9.5f), (far, 4f), (near, 3f), (dead, 1f)), 2);
        Assert.Equal(new HashSet<CharacterEntity> { dead, near }, new HashSet<CharacterEntity>(nearest));

        // A skill takes all found targets, or that many picked at random (each once).
        Assert.Equal(3, TargetFindManager.SelectTargets(Items((near, 3f), (far, 4f), (outside, 9.5f)),
            new HitAmountsInfo { attackAmountsType = AttackAmountsType.all }).Count);
        var two = TargetFindManager.SelectTargets(Items((near, 3f), (far, 4f), (outside, 9.5f)),
            new HitAmountsInfo { attackAmountsType = AttackAmountsType.random, numbers = 2 });
        Assert.Equal(2, new HashSet<CharacterEntity>(two).Count);
        Assert.Equal(3, TargetFindManager.SelectTargets(Items((near, 3f), (far, 4f), (outside, 9.5f)),
            new HitAmountsInfo { attackAmountsType = AttackAmountsType.random, numbers = 5 }).Count);
    }

    [Fact]
    public void ARectangleAreaFindsRoundBodies()
    {
        EngineLoop.Reset();
        Program.BuildScene();
        CharacterEntity owner = Unit(), round = Unit(1f);
        round.shapeData = new RoundShape { radius = 0.5f };
        Main.GetEnemyTeamManager().enemyList.Add(round);

        // A 4 long, 2 wide rectangle centred on the owner holds the round body at x 1.
        List<CharacterEntity> found = TargetFindManager.FindTargetInRectangle(new RectangleShape { width = 2f, length = 4f }, owner, true,
            Vector3.zero, 0f, new HitAmountsInfo { attackAmountsType = AttackAmountsType.all });
        Assert.Equal(new[] { round }, found);
    }

    static List<TargetItem> Items(params (CharacterEntity target, float distance)[] found)
    {
        var items = new List<TargetItem>();
        foreach (var f in found)
        {
            items.Add(new TargetItem { target = f.target, distance = f.distance });
        }
        return items;
    }
}
