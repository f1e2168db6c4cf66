/*
 * Unity component that logs one fixed error-level message when Start runs.
 */
using UnityEngine;
using DG.Tweening;



public class Testfff : MonoBehaviour
{

    void Start()
    {
        Debug.LogError("fdfdfdfdfdfdfdfdfdfdfdf");
    }

    void Update()
    {

    }
}
