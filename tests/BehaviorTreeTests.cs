/*
 * Tests of behavior trees that run the project's tasks against a CharacterEntity. The first test
 * loads a tree from a test prefab and advances it with EngineLoop.Step, reading its variables
 * after each step. The second test builds two condition tasks by hand on a tree whose entity is a
 * scene unit, and calls OnAwake and then OnUpdate on each. Each test begins with EngineLoop.Reset.
 */
using System.IO;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime.Tasks.Conditions.Fightable;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Valsania.Entity;
using Xunit;

/// <summary>An AI tree loaded from a prefab runs the project's tasks against its entity.</summary>
public class BehaviorTreeTests
{
    [Fact]
    public void SelectorSkipsAFailedConditionAndTheSequenceRunsInOrder()
    {
        EngineLoop.Reset();
        string shipped = Application.dataPath;
        // Application.dataPath is pointed at tests/Assets, so Resources.Load("AI/test") finds the
        // test prefab there; the finally block puts the old path back even if loading throws.
        Application.dataPath = Path.Combine(TestSetup.RepoRoot, "tests", "Assets");
        GameObject prefab;
        try
        {
            prefab = (GameObject)Resources.Load("AI/test");
        }
        finally
        {
            Application.dataPath = shipped;
        }
        CharacterEntity entity = new GameObject("unit").AddComponent<CharacterEntity>();
        entity.fightData.hp = 10;
        BehaviorTree tree = Object.Instantiate(prefab).GetComponent<BehaviorTree>();
        tree.mBaseEntity = entity;

        tree.EnableBehavior();
        EngineLoop.Step();

        Assert.Equal(0, (int)tree.GetVariable("dead").GetValue());
        Assert.Equal(7, (int)tree.GetVariable("second").GetValue());
        // With hp at 0, the test asserts only after two more steps, so it does not rely on the
        // tree reacting within a single step.
        entity.fightData.hp = 0;
        EngineLoop.Step();
        EngineLoop.Step();
        Assert.Equal(1, (int)tree.GetVariable("dead").GetValue());
    }

    [Fact]
    public void ConditionsReadTheFacingAndAngleTheAlertCheckSets()
    {
        EngineLoop.Reset();
        Program.BuildScene();
        CharacterEntity enemy = FightTests.Unit(2f), hero = FightTests.Unit(0f);
        enemy.isEnemy = true;
        enemy.spriteRenderer = enemy.go.AddComponent<SpriteRenderer>();
        // The hero goes into the self team's list, where the enemy's condition tasks can find it.
        Main.GetSelfTeamManager().teamList.Add(hero);
        BehaviorTree tree = new GameObject("ai").AddComponent<BehaviorTree>();
        tree.mBaseEntity = enemy;

        // The hero is on the enemy's left, so the alert check turned it with flipX: the hero is in front.
        enemy.spriteRenderer.flipX = true;
        // Each task gets OnAwake before its first OnUpdate.
        HasTargetFront front = new HasTargetFront { Owner = tree };
        front.OnAwake();
        Assert.Equal(TaskStatus.Success, front.OnUpdate());
        enemy.spriteRenderer.flipX = false;
        Assert.Equal(TaskStatus.Failure, front.OnUpdate());

        // A target level with the owner lies at 0 degrees.
        enemy.target = FightTests.Unit(4f);
        // The owner is at x 2 and the target at x 4 on the same y, so the angle is 0, inside the
        // range -10 to 10.
        IsTargetInAngle angle = new IsTargetInAngle { Owner = tree, angleMin = new SharedFloat { Value = -10f }, angleMax = new SharedFloat { Value = 10f } };
        angle.OnAwake();
        Assert.Equal(TaskStatus.Success, angle.OnUpdate());
    }
}
