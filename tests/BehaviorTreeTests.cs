using System.IO;
using BehaviorDesigner.Runtime;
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
        // Resources reads only from the test assets while the prefab loads; the finally block
        // restores the shipped path even if the load throws.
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
        // With hp at 0 the failed condition now passes, so further steps must set dead to 1.
        entity.fightData.hp = 0;
        EngineLoop.Step();
        EngineLoop.Step();
        Assert.Equal(1, (int)tree.GetVariable("dead").GetValue());
    }
}
