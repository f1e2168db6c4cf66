using UnityEngine;
using Valsania.Entity;

/// <summary>
/// Global-namespace MonoBehaviour, separate from the MoveToTarget task in
/// BehaviorDesigner.Runtime.Tasks.Actions.Monster.
/// </summary>
public class MoveToTarget : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}
