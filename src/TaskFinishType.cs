using UnityEngine;
using Horizon.Model;
using Valsania.Manager;

/// <summary>
/// Values 0 to 2 are implied by the order; keep it to match stored data.
/// </summary>
public enum TaskFinishType
{
    UnFinish,//0,未完成
    Finish,//1完成
    Collect,//2已领取
}
