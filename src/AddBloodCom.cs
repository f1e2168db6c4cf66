/*
 * Each frame, stretches a laser from this object to target by setting point 0 of the
 * LaserController on the same object to its own position and point 1 to the target's. Nothing is
 * drawn while either of them is missing.
 */
using UnityEngine;
using Valsania.Components;
using Valsania.Entity;

public class AddBloodCom : MonoBehaviour
{
    public Transform target;
    public float speed = 0;
    private LaserController _laserController;

    float _tick = 0;

    public void OnEnable()
    {
        _laserController = this.GetComponent<LaserController>();
    }

    public void Update()
    {
        if (target != null && _laserController != null)
        {
            _laserController.SetPosition(0, this.transform.position);
            _laserController.SetPosition(1, target.transform.position);
        }
    }
}
