/*
 * Shakes the main camera either once on enable or in step with this GameObject's particle system.
 * Start reads the particle system's duration, start delay, looping, bursts and constant emission
 * rate into private fields. OnEnable then either shakes at once or runs a coroutine that calls
 * Shake on a timer derived from those fields. Shake writes the public settings onto the main
 * camera's shake controller, adding the needed components first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Valsania;
using Valsania.Components;

public class ShakeController : MonoBehaviour
{
    public bool isParticle;
    public int numberOfShakes;
    public float distance;
    public float speed;
    public Vector3 rotationAmount;

    private float _duration;
    private float _rateOverTimeMultiplier;
    private float _intervel;
    private float _delayTime;
    private bool _loop;
    private bool _bursts;

    private ParticleSystem ps;
                                
    public void Start()
    {
        ps = this.gameObject.GetComponent<ParticleSystem>();
        if (ps != null)
        {
            _duration = ps.main.duration;
            _rateOverTimeMultiplier = ps.emission.rateOverTime.constant;

            _delayTime = ps.main.startDelay.constant;

            _loop = ps.main.loop;
            _bursts = ps.emission.burstCount > 0;

            // The interval is the spacing of one particle, so a rate of 20 per second gives 0.05
            // s. With no rate but with bursts it is one cycle's duration, and with neither it
            // stays 0.
            if (_rateOverTimeMultiplier != 0)
            {
                _intervel = 1 / _rateOverTimeMultiplier;
            }
            else if (_bursts)
            {
                _intervel = _duration;
            }
        }
    }

    public void OnEnable()
    {
        if (isParticle)
        {
            // Unity calls OnEnable before Start, so on the first enable the particle settings are
            // read here.
            if (ps == null)
                Start();
            StartCoroutine(StartParticleSystem());
        }
        else
        {
            Shake();
        }
    }

    IEnumerator StartParticleSystem()
    {
        if (_delayTime != 0)
            yield return new WaitForSeconds(_delayTime);

        if (_loop)
        {
            // _loop never changes inside this loop, so shaking repeats until the coroutine is
            // stopped from outside.
            while (_loop)
            {
                Shake();
                yield return new WaitForSeconds(_intervel);
            }
        }
        else
        {
            if (_bursts)
            {
                Shake();
            }
            // There is one shake per particle the emission would produce: a rate of 10 over a 2 s
            // duration gives 20 shakes, 0.1 s apart.
            int count = (int)(_rateOverTimeMultiplier * _duration);
            while (count > 0)
            {
                count--;
                Shake();
                yield return new WaitForSeconds(_intervel);
            }
        }
    }

    void Shake()
    {
        // Make sure the CameraShakeController exists in the scene
        CameraShakeController camShakeControl = Camera.main.GetComponent<CameraShakeController>();
        if (camShakeControl == null)
        {
            camShakeControl = Camera.main.gameObject.AddComponent<CameraShakeController>();
        }

        // Make sure that the CameraShake script exists
        CameraShake camShake = Camera.main.GetComponent<CameraShake>();
        if (camShake == null)
        {
            camShake = Camera.main.gameObject.AddComponent<CameraShake>();
        }

        // Set the shake values and start the shake
        camShakeControl.Start();
        camShake.OnEnable();
        CameraShakeController.instance.shakeCamera.numberOfShakes = this.numberOfShakes;
        CameraShakeController.instance.shakeCamera.distance = this.distance;
        CameraShakeController.instance.shakeCamera.speed = this.speed;
        CameraShakeController.instance.shakeCamera.rotationAmount = this.rotationAmount;
        CameraShakeController.instance.OnShakeCamera();
    }
}
