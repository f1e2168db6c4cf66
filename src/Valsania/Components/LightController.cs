/*
 * Draws flickering lightning bolts from one source transform to a list of target transforms, using
 * a fixed pool of LineRenderer objects. CreateLightningPool must run before Update, since the
 * per-frame code walks the pool array it builds. Each frame, UpdateLightningStrikes waits out a
 * random cooldown and then claims one free pool slot per target through InitBolt.
 * UpdateLineRenderers rebuilds flagged bolts with BuildBolt, fades their tint and hides them,
 * flagging a bolt again while its flash count lasts. GetBoltsPositions supplies the jagged vertex
 * path, and the remaining public methods read or replace the settings and targets.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Lightning.data;
using Assets.Scripts.Utility;
using UnityEngine;
using System;


namespace Valsania.Components
{
	public class LightController : MonoBehaviour
	{
		public bool isStop = false;
        [SerializeField] private AnimationCurve _widthCurve;

        [SerializeField] private List<Transform> _strikeTargets = new List<Transform>();

		[SerializeField] GameObject _lightningBoltPrefab;

		[SerializeField] Material _lightningBoltMaterial;

		[SerializeField] int _maxBoltsCount = 32;

		[SerializeField] MinMaxPairInt _boltsOnTargetPair = new MinMaxPairInt {Min = 1, Max = 1};
        
		[SerializeField] Color _lightningTintColor = new Color(0.5f, 0.75f, 1f);

		[SerializeField] float _stepLength = 1f;

		[SerializeField] float _zigZagValue = 3f;

		[SerializeField] float _segmentSpreadCoeff = .65f;

		[SerializeField] MinMaxPairFloat _strikeCooldownPair = new MinMaxPairFloat {Min = 0f, Max = 0.5f};

		[SerializeField] float _rendererUpdateInterval = 0.02f;

		[SerializeField] Transform _from;

		GameObject _boltsPool;

		float _strikeCooldown;

		float _strikeElapsedTime;

		float _updateCooldown;

		float _updateElapsedTime;

		LightningBolt[] _bolts;

		Vector3[] _segments;

		int _segmentCount;

		DateTime _lastTime;

		float _deltaTime;

		/// <summary>
		/// One pooled bolt. Count is how many more flashes remain, and RebuildCoeff is the random
		/// fade threshold for the current flash.
		/// </summary>
		private class LightningBolt
		{
			public Transform BoltTransform;
			public Vector3 From;
			public Vector3 To;
			public int Count;
			public LineRenderer LineRenderer;
			public Vector2 Width;
			public Color Tint;
			public float RebuildCoeff;
			public bool IsRebuild;
			public bool IsActive;
		}

		public void Awake()
		{
			RefreshStrikeCooldown();
		}

		public void Start()
		{
			if (_lightningBoltPrefab == null)
			{
				Debug.LogError("Lightning bolt prefab is not assigned");
				return;
			}
			if (_lightningBoltMaterial == null)
			{
				Debug.LogError("Lightning bolt material is not assigned");
				return;
			}
			_lastTime = DateTime.Now;
		}

		public void Update()
		{
			if(isStop)
				return;
			if (_from == null)
			{
				return;
			}
			if (_lightningBoltPrefab == null)
			{
				return;
			}
			if (_lightningBoltMaterial == null)
			{
				return;
			}
			UpdateLightningStrikes();
			UpdateLineRenderers();
		}

		void UpdateLightningStrikes()
		{
			_strikeElapsedTime += Time.deltaTime;
			// When the random cooldown runs out, a new one is drawn and every non-null target gets
			// a strike. Unity's integer Random.Range excludes its maximum unless both bounds are
			// equal, so the default 1..1 always gives one flash and 2..4 gives two or three.
			if (_strikeElapsedTime >= _strikeCooldown)
			{
				RefreshStrikeCooldown();
				foreach (Transform strikeTarget in _strikeTargets)
				{
						if (strikeTarget != null)
						{
							InitBolt(_from.position, strikeTarget.position, UnityEngine.Random.Range(_boltsOnTargetPair.Min, _boltsOnTargetPair.Max));
						}
					
				}
			}
		}

		void UpdateLineRenderers()
		{
			foreach (LightningBolt bolt in _bolts)
			{
				if (bolt.IsRebuild)
				{
					BuildBolt(bolt);
				}
				if (bolt.IsActive)
				{
					// Each frame the tint closes a fixed fraction of the gap to the dark target, 6
					// times the frame time. At 60 fps that is about a tenth of the gap per frame.
					bolt.Tint = Vector4.Lerp(bolt.Tint, Color.black.WithA(_lightningTintColor.a), 6 * Time.deltaTime);
					bolt.LineRenderer.material.SetColor("_TintColor", bolt.Tint);
					// The threshold is half of a random value drawn for each flash, so every flash
					// lasts a different time. A bolt with flashes left is hidden for a frame and
					// rebuilt along a new path on the next pass.
					if (bolt.Tint.GetVector3().magnitude < bolt.RebuildCoeff / 2)
					{
						if (bolt.Count > 0)
						{
							bolt.IsRebuild = true;
						}
						bolt.IsActive = false;
						bolt.LineRenderer.enabled = false;
					}
				}
			}
		}

		public void CreateLightningPool()
		{

			_boltsPool = new GameObject("Lightning bolts pool " + this.name);
			_bolts = new LightningBolt[_maxBoltsCount];
			for (int i = 0; i < _maxBoltsCount; i++)
			{
				var boltObj  = Instantiate(_lightningBoltPrefab, Vector3.zero, Quaternion.identity);
				LightningBolt bolt = new LightningBolt();
				bolt.BoltTransform = boltObj.transform;
				bolt.BoltTransform.name = "bolt_" + i + "_" + this.name; 
				bolt.BoltTransform.parent = _boltsPool.transform;
				bolt.IsRebuild = false;
				bolt.IsActive = false;
				bolt.LineRenderer = bolt.BoltTransform.GetComponent<LineRenderer>();
				if (bolt.LineRenderer == null)
				{
					Debug.LogError("Lightning bolt prefab doesn't contains LineRenderer");
					break;
				}
				bolt.LineRenderer.enabled = false;
                bolt.LineRenderer.widthCurve = _widthCurve;
				if (_lightningBoltMaterial == null)
				{
					Debug.LogError("Lightning bolt material is not assigned");
					break;
				}
				bolt.LineRenderer.material = _lightningBoltMaterial;
				_bolts[i] = bolt;
			}
			// Every non-null target gets its first strike right away instead of waiting for the
			// cooldown.
			foreach (Transform strikeTarget in _strikeTargets)
			{
				if (strikeTarget != null)
				{
					InitBolt(_from.position, strikeTarget.position, UnityEngine.Random.Range(_boltsOnTargetPair.Min, _boltsOnTargetPair.Max));
				}
			}
		}

		void InitBolt(Vector3 vFrom, Vector3 vTo, int count)
		{
			// Takes the first slot not marked active; if every slot is active, the strike is
			// dropped. A bolt that is hidden between flashes counts as free and can be taken over.
			foreach (LightningBolt bolt in _bolts)
			{
				if (bolt.IsActive)
				{
					continue;
				}
				bolt.From = vFrom;
				bolt.To = vTo;
				bolt.Count = count;
				bolt.IsActive = true;
				bolt.IsRebuild = true;
				break;
			}
		}

		void BuildBolt(LightningBolt bolt)
		{
			bolt.IsRebuild = false;
			bolt.Count--;
			bolt.RebuildCoeff = UnityEngine.Random.value;
			bolt.LineRenderer.material.mainTextureOffset = new Vector2(UnityEngine.Random.value, 0);
			bolt.LineRenderer.material.mainTextureScale = new Vector2(_segmentCount * 0.25f, 1);
			// There is one vertex per step length plus one, clamped to 3..32. With step 1, a
			// 10-unit bolt gets 11 vertices, and a very short bolt still gets 3.
			_segmentCount = (int) Mathf.Clamp(Vector3.Distance(bolt.From, bolt.To) / _stepLength + 1f, 3f, 32f);
			_segments = new Vector3[_segmentCount];
			GetBoltsPositions(_segments, bolt.From, bolt.To, _zigZagValue);
			bolt.LineRenderer.SetVertexCount(_segments.Length);
			for (int i = 0; i < _segments.Length; i++)
			{
				bolt.LineRenderer.SetPosition(i, _segments[i]);
			}
			bolt.Tint = _lightningTintColor;
			bolt.IsActive = true;
			bolt.LineRenderer.enabled = true;
		}

		void GetBoltsPositions(Vector3[] segments, Vector3 from, Vector3 to, float zigzag)
		{
			float halfCount = segments.Length / 2f;
			Vector3 fromToDelta = (to - from) / (segments.Length - 1);
			Vector3 randomCached;
			Vector3 randomSum = Vector3.zero;
			segments[segments.Length - 1] = to;
			Vector3 randomInCircle;
			// The rotation maps the XY plane of the random circle onto the plane perpendicular to
			// the bolt, so offsets push sideways from the straight line.
			Quaternion rotationCached = Quaternion.FromToRotation(Vector3.forward, fromToDelta);
			for (int i = 0; i < segments.Length; ++i)
			{
				if (i == 0 || i == segments.Length - 1)
				{
					randomCached = Vector3.zero;
				}
				else
				{
					// The coefficient rises toward the middle. With 11 vertices halfCount is 5.5,
					// which gives about 0.18 at vertex 1 and 0.91 at vertex 5.
					float zigZagCoeff = (halfCount - Mathf.Abs(halfCount - i)) / halfCount;
					// The random radius is a tenth of the bolt length or of zigzag, whichever is
					// smaller. With the default of 3, a long bolt adds up to 0.3 of fresh offset
					// per vertex.
					randomInCircle = UnityEngine.Random.insideUnitCircle * .1f * Mathf.Min((to - from).magnitude, zigzag);
					// The previous offset's direction is carried over and added, so neighbouring
					// vertices drift the same way instead of jittering on their own. The endpoints
					// stay exactly on from and to.
					randomSum = randomSum.normalized * zigZagCoeff * _segmentSpreadCoeff;
					randomInCircle += randomSum;
					randomSum = randomInCircle;
					randomCached = rotationCached * randomInCircle;
				}
				segments[i] = from + (fromToDelta * i) + randomCached;
			}
		}

		void RefreshStrikeCooldown()
		{
			_strikeElapsedTime = 0;
			_strikeCooldown = UnityEngine.Random.Range(_strikeCooldownPair.Min, _strikeCooldownPair.Max);
		}

		public void AddTarget(Transform targetTransform)
		{
			_strikeTargets.Add(targetTransform);
		}

		public void RemoveTarget(int id)
		{
			// Ids at or past the list count are ignored.
			if (id < _strikeTargets.Count)
				_strikeTargets.RemoveAt(id);
		}

		public void RemoveTarget(Transform targetTransform)
		{
			if (_strikeTargets.Any())
			{
				_strikeTargets.Remove(targetTransform);
			}
		}

		/// <summary>
		/// Returns the live list, so any change the caller makes alters which targets are struck.
		/// </summary>
		public List<Transform> GetTargets()
		{
			return _strikeTargets;
		}

		public void SetBoltsOnTarget(int min, int max)
		{
			_boltsOnTargetPair.Min = min;
			_boltsOnTargetPair.Max = max;
		}

		public MinMaxPairInt GetBoltsOnTarget()
		{
			return _boltsOnTargetPair;
		}

		public Color GetColor()
		{
			return _lightningTintColor;
		}

		public void SetColor(Color color)
		{
			_lightningTintColor = color;
		}

		public float GetBoltStepLenght()
		{
			return _stepLength;
		}

		public void SetBoltStepLenght(float newLenght)
		{
			_stepLength = newLenght;
		}

		public float GetZigZagValue()
		{
			return _zigZagValue;
		}

		public void SetZigZagValue(float newValue)
		{
			_zigZagValue = newValue;
		}

		public float GetSegmentSpreadCoeff()
		{
			return _segmentSpreadCoeff;
		}

		public void SetSegmentSpreadCoeff(float newValue)
		{
			_segmentSpreadCoeff = newValue;
		}

		public void SetStrikeCooldownPair(float min, float max)
		{
			_strikeCooldownPair.Min = min;
			_strikeCooldownPair.Max = max;
		}

		public MinMaxPairFloat GetStrikeCooldownPair()
		{
			return _strikeCooldownPair;
		}

		public void Clear()
		{
			// Destroying the pool object also destroys every bolt object parented under it.
			Destroy(_boltsPool);
		}

		public void SetLightningBoltPrefab(GameObject lightningBoltPrefab)
		{
			this._lightningBoltPrefab = lightningBoltPrefab;
		}

		public void SetLightningBoltMaterial(Material lightningBoltMaterial)
		{
			this._lightningBoltMaterial = lightningBoltMaterial;
		}

		public void SetFrom(Transform fromT)
		{
			_from = fromT;
		}

		public void ClearTargets()
		{
			this._strikeTargets.Clear();
		}

		public void SetWidthCurve(AnimationCurve curve)
		{
			_widthCurve = curve;
		}
		
		
	}
}
