/*
 * Empty MonoBehaviour component: it declares only a parameterless constructor and has no
 * behaviour.
 */
using UnityEngine;

public class EnemyCallEntity : MonoBehaviour
{
    public EnemyCallEntity()
    {
    }

}
