/*
 * Test action that reports Success on every update and declares a shared waitTime defaulting to 1.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using Valsania.Entity;


public class TestAIAction : BehaviorDesigner.Runtime.Tasks.Action

{
    public SharedFloat waitTime = 1;

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
