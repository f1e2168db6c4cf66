// Replacement of Ultimate Game Tools' Fracturing & Destruction (FracturedObject, ExplosionSource): child chunks fly apart without a physics engine.
using System.Collections.Generic;
using UnityEngine;

// The object's direct children are its chunks. Explode throws them away from a point; they fall each frame until ResetChunks.
public class FracturedObject : MonoBehaviour
{
	class Chunk { public Transform t; public Vector3 pos, euler, velocity; }
	readonly List<Chunk> chunks = new List<Chunk>();
	bool exploded;

	public void Explode(Vector3 v3ExplosionPosition, float fExplosionForce, float fRadius, bool bPlayExplosionSound, bool bInstantiateDetachPrefab, bool bAlsoExplodeFree, bool bCheckStructureIntegrityAfter)
	{
		if (exploded) ResetChunks();
		chunks.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			Vector3 away = t.position - v3ExplosionPosition;
			float dist = away.magnitude;
			float strength = fRadius > 0f ? fExplosionForce * Mathf.Clamp01(1f - dist / fRadius) : fExplosionForce;
			Vector3 dir = dist > 0.0001f ? away / dist : Vector3.up;
			chunks.Add(new Chunk { t = t, pos = t.localPosition, euler = t.localEulerAngles, velocity = dir * strength });
		}
		exploded = true;
	}

	// Puts every chunk back where it was when Explode was called, and stops them.
	public void ResetChunks()
	{
		foreach (var c in chunks)
		{
			if (c.t == null) continue;
			c.t.localPosition = c.pos;
			c.t.localEulerAngles = c.euler;
		}
		chunks.Clear();
		exploded = false;
	}

	void Update()
	{
		if (!exploded) return;
		float dt = Time.deltaTime;
		foreach (var c in chunks)
		{
			if (c.t == null) continue;
			c.velocity += new Vector3(0f, -9.81f, 0f) * dt;
			c.t.position += c.velocity * dt;
		}
	}
}

public class ExplosionSource : MonoBehaviour
{
}
