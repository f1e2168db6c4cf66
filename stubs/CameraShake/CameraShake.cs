// Replacement of the camera-shake package's CameraShake: shakes its object's local position and rotation, then puts them back.
using System.Collections;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	public int numberOfShakes = 2;
	public Vector3 rotationAmount = new Vector3(0.25f, 0.25f, 0.25f);
	public float distance = 0.1f;
	public float speed = 50f;

	Vector3 restPos;
	Quaternion restRot;
	Coroutine shaking;

	public void OnEnable()
	{
	}

	// numberOfShakes swings, each lasting 1/speed seconds, growing weaker towards the end.
	public void Shake()
	{
		if (shaking != null) { StopCoroutine(shaking); Restore(); }
		restPos = transform.localPosition;
		restRot = transform.localRotation;
		shaking = StartCoroutine(DoShake());
	}

	IEnumerator DoShake()
	{
		float swing = speed > 0f ? 1f / speed : 0f;
		for (int i = 0; i < numberOfShakes; i++)
		{
			float amp = 1f - (float)i / numberOfShakes;
			Vector3 dir = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f).normalized;
			float t = 0f;
			do
			{
				t += Time.deltaTime;
				float k = amp * Mathf.Sin(Mathf.PI * Mathf.Clamp01(swing > 0f ? t / swing : 1f));
				transform.localPosition = restPos + dir * (distance * k);
				transform.localRotation = restRot * Quaternion.Euler(rotationAmount * k);
				yield return null;
			} while (t < swing);
		}
		Restore();
		shaking = null;
	}

	void Restore()
	{
		transform.localPosition = restPos;
		transform.localRotation = restRot;
	}
}
