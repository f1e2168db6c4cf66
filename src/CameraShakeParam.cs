/*
 * Starts one camera shake whenever this component is enabled, copying its shake settings onto the
 * main camera's shake controller. It adds CameraShakeController and CameraShake to the main camera
 * when they are absent, so placing this component is enough to trigger a shake.
 */
using UnityEngine;
using Valsania;
using Valsania.Components;

public class CameraShakeParam : MonoBehaviour
{
    public int numberOfShakes;
    public float distance;
    public float speed;
    public Vector3 rotationAmount = new Vector3(0.5f, 0.5f, 0.5f);

    public void OnEnable()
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

        // A zero vector is replaced by 0.5 on each axis and stored back into the field, so a shake
        // with no rotation can't be requested.
        if(rotationAmount == new Vector3(0f,0f,0f))
        {
            rotationAmount = new Vector3(0.5f, 0.5f, 0.5f);
        }


        CameraShakeController.instance.shakeCamera.rotationAmount = rotationAmount;
        CameraShakeController.instance.shakeCamera.distance = this.distance;
        CameraShakeController.instance.shakeCamera.speed = this.speed;
        CameraShakeController.instance.OnShakeCamera();
    }

    public void OnDisable()
    {

    }
    

}
