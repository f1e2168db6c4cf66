/*
 * Keeps the registry of spawned entities in a dictionary keyed by id and in a list, and hands out
 * new ids. OnSpawn creates a GameObject, adds the entity component, registers it and initializes
 * it. OnUpdate re-sorts the list by y about five times a second and rewrites sprite sorting orders
 * so lower entities draw on top. The targeting methods gather candidates from the team managers,
 * filter them by range and by whether they can be hit, then rank them with an in-place quickselect
 * over TargetItem lists. OnLeaveScene tears every entity down and empties all three collections.
 */
using System.Collections.Generic;
using UnityEngine;
using Valsania.Entity;

namespace Valsania.Manager
{
	public class EntityManager
	{
		/// <summary>
		/// Last id handed out by CreateID; it is never reset, so ids keep growing across scenes.
		/// </summary>
		public long _currentID;
		public PlayerEntity playerEntity;
		/// <summary>
		/// Holds one entry per id; AddEntity ignores a second entity under an existing id.
		/// </summary>
		public Dictionary<long, BaseEntity> entityDic = new Dictionary<long, BaseEntity>();

		/// <summary>
		/// Every id ever added since the last scene change; RemoveEntity does not take ids out, so
		/// CreateID never reuses them within a scene.
		/// </summary>
		private List<long> _idList = new List<long>();
		/// <summary>
		/// Same entities as entityDic, but reordered by y in OnUpdate so the index gives the draw
		/// order.
		/// </summary>
		private List<BaseEntity> _entitys = new List<BaseEntity>();
		private const float interval = 0.2f;
		/// <summary>
		/// Time gathered toward the next re-sort; reset to zero, not reduced by interval, so
		/// leftover time is dropped.
		/// </summary>
		private float _tick;
		public EntityManager()
		{

		}

		public T OnSpawn<T>(EntityModel model) where T : BaseEntity
		{
            GameObject go = new GameObject();
            T bbb = go.AddComponent<T>();
            // Registered before OnInit runs; if model.id is already taken, the new component is
            // initialized and returned but not tracked.
            AddEntity(model.id, bbb);
            bbb.OnInit(model);
			return bbb;
		}

		public void OnUpdate(float deltaTime)
		{
			_tick += deltaTime;
			// Selection sort: for each slot i, find the smallest y among the remaining entries and
			// swap it into i. The 1000 start value means an entity at y 1000 or above is never
			// picked as the minimum.
			if (_tick > interval) { //升序
				_tick = 0f;
				for (int i = 0; i < _entitys.Count; i++) {
					float tempY = 1000f;
					int index = 0;
					for (int j = i; j < _entitys.Count; j++) {
						if (_entitys[j] == null) {
							continue;
						}
						float y = _entitys[j].GetPosition().y;
						if (tempY > y) {
							tempY = y;
							index = j;
						}
					}
					BaseEntity tempB = _entitys[i];
					_entitys[i] = _entitys[index];
					_entitys[index] = tempB;
				}
				// Lower y means a higher order. Example with 3 entities: index 0 gets 3 + 4 - 0 =
				// 7, index 1 gets 6, index 2 gets 5. Renderers with a negative order or sort
				// turned off keep their value.
				for (int i = 0; i < _entitys.Count; i++) {
					if (_entitys[i].spriteRenderer == null || !_entitys[i].sort) {
						continue;
					}
					if (_entitys[i].spriteRenderer.sortingOrder < 0)
                    {
						continue;
					}
					// A stage with order 0 is pushed above every character with Count + 100, and
					// is left alone on later ticks once its order is no longer 0.
					if (_entitys[i].entityType == Valsania.Entity.EntityType.Stage) {
						if (_entitys[i].spriteRenderer.sortingOrder == 0) {
							_entitys[i].spriteRenderer.sortingOrder = _entitys.Count + 100;
							for (int j = 0; j < _entitys[i].spriteRendererList.Count; j++) {
								if (_entitys[i].spriteRendererList[j].sortingOrder >= 0) {
									_entitys[i].spriteRendererList[j].sortingOrder = _entitys.Count + 100;
								}
							}
						}
					} else {
						_entitys[i].spriteRenderer.sortingOrder = _entitys.Count + 4 - i;
					}
				}
			}
		}

		/// <summary>
		/// With isEnemy false, the self team plus the player (when alive) is searched; otherwise
		/// the enemy list. The range test is a square, not a circle: with radius 2, an offset of
		/// (1.5, 2.5) fails on y.
		/// </summary>
		public List<CharacterEntity> GetTargets (BaseEntity owner, bool isEnemy, float radius)
        {
			List<CharacterEntity> targetList = new List<CharacterEntity>();
			List<CharacterEntity> result = new List<CharacterEntity>();
			if (!isEnemy)
            {
				targetList.AddRange(Main.GetSelfTeamManager().teamList);
				if (playerEntity != null && playerEntity.fightData.hp > 0) {
					targetList.Add(playerEntity);
				}
			}
            else
            {
				targetList.AddRange(Main.GetEnemyTeamManager().enemyList);
			}
			for (int i = 0; i < targetList.Count; i++) {
				CharacterEntity tempEntity = targetList[i];
				if (!tempEntity.CanBeAttack()) {
					continue;
				}

				Vector3 targetPos = tempEntity.GetPosition();
				Vector3 ownerPos = owner.GetPosition();
				Vector3 dis = targetPos - ownerPos;
				if (Mathf.Abs(dis.x) < radius && Mathf.Abs(dis.y) < radius) {
					result.Add(tempEntity);
				}
			}
			return result;
		}

		/// <summary>
		/// Same candidate sets as the other overloads, with the living player first, filtered only
		/// by CanBeAttack with no range limit.
		/// </summary>
		public List<CharacterEntity> GetTargets(bool isEnemy) {
			List<CharacterEntity> targetList = new List<CharacterEntity>();
			if (!isEnemy) {
				if (playerEntity != null && playerEntity.fightData.hp > 0){
					targetList.Add(playerEntity);
				}
				targetList.AddRange(Main.GetSelfTeamManager().teamList);
			} else {
				targetList.AddRange(Main.GetEnemyTeamManager().enemyList);
			}

            List<CharacterEntity> result = new List<CharacterEntity>();
            for (int i = 0; i < targetList.Count; i++)
            {
                CharacterEntity tempEntity = targetList[i];
                if (!tempEntity.CanBeAttack())
                {
                    continue;
                }
                result.Add(tempEntity);
            }
            return result;
        }

		/// <summary>
		/// Always searches the side opposite the owner. With isMoveTo the CanMoveTo check replaces
		/// CanBeAttack, so a target that can be reached but not hit still qualifies.
		/// </summary>
		public List<CharacterEntity> GetTargets(BaseEntity owner, float radius, bool isMoveTo = false)
        {
			List<CharacterEntity> targetList = new List<CharacterEntity>();
			List<CharacterEntity> result = new List<CharacterEntity>();

			if (owner.isEnemy) 
            {
				targetList.AddRange(Main.GetSelfTeamManager().teamList);
				if (playerEntity != null && playerEntity.fightData.hp > 0) {
					targetList.Add(playerEntity);
				}
			}
            else
            {
                targetList.AddRange(Main.GetEnemyTeamManager().enemyList);
			}
			for (int i = 0; i < targetList.Count; i++) {
				CharacterEntity tempEntity = targetList[i];
				if (isMoveTo) {
					if (!tempEntity.CanMoveTo()) {
						continue;
					}
				}
				else if (!tempEntity.CanBeAttack()) {
					continue;
				}

				Vector3 targetPos = tempEntity.GetPosition();
				Vector3 ownerPos = owner.GetPosition();
				Vector3 dis = targetPos - ownerPos;
				if (Mathf.Abs(dis.x) < radius && Mathf.Abs(dis.y) < radius) {
					result.Add(tempEntity);
				}
			}
			return result;
		}

		/// <summary>
		/// Keeps targets within a circle of radius fieldOfView, compared as squared distances, then
		/// picks the one whose own y rotation is closest to forword. Example: forword 90 against
		/// rotations 100 and 60 gives differences 10 and 30, so the first wins. The difference is
		/// not wrapped around 360.
		/// </summary>
		public CharacterEntity GetMinAngleTarget(Vector3 position, float fieldOfView, float forword, List<CharacterEntity> targetList)
        {
			CharacterEntity result = null;
			if (targetList.Count == 0) {
				return null;
			}

			float tempAngle = 1000;
			for (int i = 0; i < targetList.Count; i++) {
				CharacterEntity tempEntity = targetList[i];
				if (!tempEntity.gameObject.activeSelf || !tempEntity.CanBeAttack()) {
					continue;
				}

				float tempForword = forword - tempEntity.go.transform.eulerAngles.y;
                float dis = (position - tempEntity.GetPosition()).sqrMagnitude;
				if (dis > fieldOfView * fieldOfView) {
					continue;
				}
				if (Mathf.Abs(tempForword) < tempAngle) {
					tempAngle = Mathf.Abs(tempForword);
					result = tempEntity;
				}
			}
			return result;
		}

		/// <summary>
		/// Collects living, active targets inside the circle, scored by squared distance, and lets
		/// the quickselect pick the single smallest.
		/// </summary>
		public CharacterEntity GetNearestTarget(Vector3 position, float fieldOfView, List<CharacterEntity> targetList)
        {
			List<TargetItem> targetItemList = new List<TargetItem>();
			if (targetList.Count == 0)
            {
				return null;
			}

			for (int i = 0;i < targetList.Count; i++)
            {
				CharacterEntity tempEntity = targetList[i];

                if (tempEntity == null)
					continue;

				if (!tempEntity.gameObject.activeSelf || !tempEntity.CanBeAttack()) {
					continue;
				}

                float mag = (position - tempEntity.GetPosition()).sqrMagnitude;

                if (mag < fieldOfView * fieldOfView)
                {
					TargetItem tempItem = new TargetItem ();
					tempItem.target = tempEntity;
					tempItem.distance = mag;

					targetItemList.Add (tempItem);
				}
			}
			if (targetItemList.Count == 0) {
				return null;
			}

			return GetNearestTargets(targetItemList, 1) [0];
		}

		/// <summary>
		/// Scores each target by how far its facing differs from the entity's, folded into 0 to
		/// 180. Example: 350 and 10 give 340, folded to 20. Returns null rather than an empty list
		/// when nothing qualifies.
		/// </summary>
		public List<CharacterEntity> GetMinAngleTargets(BaseEntity entity, float fieldOfView, int number) {
			List<CharacterEntity> targetList = GetTargets(entity, fieldOfView, false);
			List<TargetItem> targetItemList = new List<TargetItem>();
			if (targetList.Count == 0) {
				return null;
			}
			for (int i = 0; i < targetList.Count; i++) {
				CharacterEntity tempEntity = targetList[i];
				if (tempEntity == null)
					continue;
				if (!tempEntity.gameObject.activeSelf || !tempEntity.CanBeAttack()) {
					continue;
				}
				float tempForword = Mathf.Abs(entity.go.transform.eulerAngles.y - tempEntity.go.transform.eulerAngles.y);
				if (tempForword > 180 && tempForword < 360) {
					tempForword = 360 - tempForword;
				}
				TargetItem tempItem = new TargetItem ();
				tempItem.target = tempEntity;
				tempItem.distance = tempForword;

				targetItemList.Add (tempItem);
			}
			if (targetItemList.Count == 0) {
				return null;
			}
			return GetNearestTargets(targetItemList, number);
		}

		/// <summary>
		/// Draws without replacement from the list GetTargets built for this call, so removing from
		/// it touches nothing shared. Returns an empty list, not null, when nothing is in range.
		/// </summary>
		public List<CharacterEntity> GetRandomTargets(BaseEntity entity, float fieldOfView, int number)
        {
			List<CharacterEntity> targetList = GetTargets(entity, fieldOfView, false);
			List<CharacterEntity> result = new List<CharacterEntity>();
			while (targetList.Count > 0 && number > 0) {
				int r = Random.Range (0, targetList.Count);
				result.Add (targetList [r]);
				targetList.RemoveAt (r);
				number--;
			}

			return result;
		}

		/// <summary>
		/// The square test in GetTargets runs first, then the circle test, so the result lies in
		/// the circle. CanBeAttack is not checked again here, which keeps targets that only passed
		/// CanMoveTo when isMoveTo is set.
		/// </summary>
		public List<CharacterEntity> GetNearestTargets(BaseEntity entity, float fieldOfView, int number, bool isMoveTo = false) {
			List<CharacterEntity> targetList = GetTargets(entity, fieldOfView, isMoveTo);
			List<TargetItem> targetItemList = new List<TargetItem>();
			if (targetList.Count == 0) {
				return null;
			}
			for (int i = 0; i < targetList.Count; i++) {
				CharacterEntity tempEntity = targetList[i];
				if (tempEntity == null)
					continue;
				if (!tempEntity.gameObject.activeSelf) {
					continue;
				}

                float mag = (entity.GetPosition() - tempEntity.GetPosition()).sqrMagnitude;

                if (mag < fieldOfView * fieldOfView)
                {
					TargetItem tempItem = new TargetItem ();
					tempItem.target = tempEntity;
					tempItem.distance = mag;

					targetItemList.Add (tempItem);
				}
			}
			if (targetItemList.Count == 0) {
				return null;
			}
			return GetNearestTargets(targetItemList, number);
		}
		/// <summary>
		/// Targets with x above 8.8 are skipped before ranking.
		/// </summary>
		public List<CharacterEntity> GetFarestTargets(BaseEntity entity, float fieldOfView, int number) {
			List<CharacterEntity> targetList = GetTargets(entity, fieldOfView, false);
			List<TargetItem> targetItemList = new List<TargetItem>();
			if (targetList.Count == 0) {
				return null;
			}
			for (int i = 0; i < targetList.Count; i++) {
				CharacterEntity tempEntity = targetList[i];
				if (tempEntity == null)
					continue;
				if (!tempEntity.gameObject.activeSelf || !tempEntity.CanBeAttack()) {
					continue;
				}
                if (tempEntity.GetPosition().x > 8.8f)
                {
					continue;
				}
				float mag = (entity.GetPosition() - tempEntity.GetPosition()).sqrMagnitude;
				if (mag < fieldOfView * fieldOfView) {
					TargetItem tempItem = new TargetItem ();
					tempItem.target = tempEntity;
					tempItem.distance = mag;

					targetItemList.Add (tempItem);
				}
			}
			if (targetItemList.Count == 0) {
				return null;
			}
			return GetFarestTargets(targetItemList, number);
		}

		/// <summary>
		/// Quickselect: partition repeatedly, narrowing to the side holding slot k - 1, until the
		/// pivot lands there; then slots 0 to k - 1 hold the k smallest, in no set order. It
		/// reorders the caller's list. Example, distances [5,1,9,3], k 2: the first partition gives
		/// [3,1,5,9] with pivot at 2; partitioning 0..1 puts the pivot at 1, so 1 and 3 are
		/// returned. With fewer than k items, all are returned unranked.
		/// </summary>
		public List<CharacterEntity> GetNearestTargets(List<TargetItem> targetList, int k)
        {
			List<CharacterEntity> targets = new List<CharacterEntity> ();
			if (targetList == null || targetList.Count == 0 || k <= 0) {
				return targets;
			}	
			if (targetList.Count < k) {		
				for (int i = 0; i < targetList.Count; ++i) {
					targets.Add (targetList [i].target);
				}
				return targets;
			}

			int index1 = 0;
			int index2 = targetList.Count - 1;
			int index = Partition (targetList, index1, index2);

			while (index != k - 1) {
				if (index > k - 1) {
					index2 = index - 1;
					index = Partition (targetList, index1, index2);
				} else {
					index1 = index + 1;
					index = Partition (targetList, index1, index2);
				}
			}

			for (int i = 0; i < k; ++i) {
				targets.Add (targetList [i].target);
			}

			return targets;
		}
		/// <summary>
		/// Same selection aimed at slot Count - k, so the k largest end up at the tail. Example: 5
		/// items, k 2, farIndex 3, and the items at 4 then 3 are returned.
		/// </summary>
		public List<CharacterEntity> GetFarestTargets(List<TargetItem> targetList, int k)
		{
			List<CharacterEntity> targets = new List<CharacterEntity> ();
			if (targetList == null || targetList.Count == 0 || k <= 0) {
				return targets;
			}	
			if (targetList.Count < k) {		
				for (int i = 0; i < targetList.Count; ++i) {
					targets.Add (targetList [i].target);
				}
				return targets;
			}

			int farIndex = targetList.Count - k;
			int index1 = 0;
			int index2 = targetList.Count - 1;
			int index = Partition (targetList, index1, index2);

			while (index != farIndex) {
				if (index > farIndex) {
					index2 = index - 1;
					index = Partition (targetList, index1, index2);
				} else {
					index1 = index + 1;
					index = Partition (targetList, index1, index2);
				}
			}

			for (int i = 0; i < k; ++i) {
				targets.Add (targetList [targetList.Count - 1 - i].target);
			}

			return targets;
		}

		/// <summary>
		/// Hole-style partition using the first element as pivot: entries smaller than it are moved
		/// to the front hole, larger ones to the back hole. When done, everything left of the
		/// returned index is no greater than the pivot and everything right is no smaller.
		/// </summary>
		private int Partition(List<TargetItem> targets, int start, int end)
		{
			TargetItem pivot = targets[start];
			while (start < end)
			{
				// 从后面向前查找第一个小于pivot的元素
				while (start < end && targets[end].distance >= pivot.distance)
				{
					end--;
				}
				// 交换这两个元素
				targets[start] = targets[end];
				// 从前面向后查找第一个大于pivot的元素
				while (start < end && pivot.distance >= targets[start].distance)
				{
					start++;
				}
				// 交换这两个元素
				targets[end] = targets[start];
			}
			// pivot放到了它的“自己”的位置
			targets[start] = pivot;
			// 返回自己的位置
			return start;
		}

		private bool IsTypeEqual(EntityType type1, EntityType type2) {
			return type1 == type2;
		}

        /// <summary>
        /// Walks backward so that entities removing themselves while leaving do not shift entries
        /// not yet visited. The inner loop pulls i back if such a call shrank the list by more than
        /// one.
        /// </summary>
        public void OnLeaveScene()
        {
            for (int i = _entitys.Count - 1; i >= 0; i--)
            {
                while (i >= _entitys.Count)
                {
                    --i;
                }
                if (i < 0)
                {
                    break;
                }
                _entitys[i].OnLeaveScene();
            }
            // Clearing _idList lets CreateID reuse ids in the next scene, but _currentID keeps
            // counting from where it was.
            _entitys.Clear();
            entityDic.Clear();
            _idList.Clear();
            //自己阵营管理
            Main.GetSelfTeamManager().Clear();
        }

		/// <summary>
		/// The id goes into _idList even when the dictionary already held it, so it is reserved
		/// either way.
		/// </summary>
		public void AddEntity(long id, BaseEntity entity) {
			if (!entityDic.ContainsKey(id)) {
				entityDic.Add(id, entity);
				_entitys.Add(entity);
			}
			if (!_idList.Contains(id)) {
				_idList.Add(id);
			}
		}

		/// <summary>
		/// Deactivates, drops from the sorted list, then destroys the GameObject. A null entry is
		/// left in the dictionary, and an unknown id only logs an error.
		/// </summary>
		public void RemoveEntity(long id) {
			if (entityDic.ContainsKey(id)) {
				if (entityDic[id] == null) {
					return;
				}
				entityDic[id].gameObject.SetActive (false);
                _entitys.Remove(entityDic[id]);
                GameObject.Destroy(entityDic[id].gameObject);
				entityDic.Remove(id);
			} else {
				Debug.LogError("entityDic doesnt contains id : " + id);
			}
		}

		/// <summary>
		/// Steps past ids already in use. Example: _currentID 4 with 5 and 6 taken returns 7.
		/// </summary>
		public long CreateID() {
			_currentID++;
			while (_idList.Contains(_currentID)) {
				_currentID++;
			}
			return _currentID;
		}

		/// <summary>
		/// Entities whose name contains the marker string are left unchanged. The given entity is
		/// enlarged and every other one is dimmed; SetBrightWithoutEntity reverses both.
		/// </summary>
		public void SetDarkWithoutEntity(BaseEntity entity) {
			for (int i = 0; i < _entitys.Count; i++) {
				if (_entitys[i] == null) {
					continue;
				}
				if (_entitys[i].name.Contains("shoudong_effect"))
				{
					continue;
				}
				if (_entitys[i] != entity) {
					_entitys[i].SetDark();
				} else {
					_entitys[i].SetLarge();
				}
			}
		}

		public void SetBrightWithoutEntity(BaseEntity entity) {
			for (int i = 0; i < _entitys.Count; i++) {
				if (_entitys[i] == null) {
					continue;
				}
				if (_entitys[i].name.Contains("shoudong_effect"))
				{
					continue;
				}
				if (_entitys[i] != entity) {
					_entitys[i].SetBright();
				} else {
					_entitys[i].SetSmall();
				}
			}
		}

		/// <summary>
		/// With the default null every listed entity is stopped, since no listed entity equals null
		/// once null entries are skipped; a given entity is enlarged instead.
		/// </summary>
		public void StopOthersAnimationWithoutEntity(BaseEntity entity = null) {
			for (int i = 0; i < _entitys.Count; i++) {
				if (_entitys[i] == null) {
					continue;
				}
				if (_entitys[i].name.Contains("shoudong_effect"))
				{
					continue;
				}
				if (_entitys[i] != entity) {
					_entitys[i].StopAnimation();
				} else {
					_entitys[i].SetLarge();
				}
			}
		}

		/// <summary>
		/// Mirror of StopOthersAnimationWithoutEntity: restarts the others and shrinks the given
		/// entity back.
		/// </summary>
		public void StartOthersAnimationWithoutEntity(BaseEntity entity = null) {
			for (int i = 0; i < _entitys.Count; i++) {
				if (_entitys[i] == null) {
					continue;
				}
				if (_entitys[i].name.Contains("shoudong_effect"))
				{
					continue;
				}
				if (_entitys[i] != entity) {
					_entitys[i].StartAnimation();
				} else {
					_entitys[i].SetSmall();
				}
			}
		}
	}
}
