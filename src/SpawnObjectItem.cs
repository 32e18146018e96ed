/*
 * Item marker that turns its placed transform into a DataSpawnItem. Both spawn and collision use
 * GuUtil.GetXZVector of its position.
 */
using UnityEngine;
using Syrorex.Common;

public class SpawnObjectItem : SpawnObject {
	public ITEM_TYPE itemType = ITEM_TYPE.COIN;

	public bool isSeed_Attack = false;
	public bool isSeed_Magnet = false;
	public bool isSeed_Heart = false;
	public bool isSeed_Pass = false;

	public DataSpawnBase GetSpawnData() {
		DataSpawnItem data = new DataSpawnItem();
		data.itemType = itemType;
		data.isOperate = false;
		data.isSpawned = false;
		data.spawnPos = GetCollisionPos();
		data.collisionPos = GetCollisionPos();
		data.triggerPos = GetTriggerPos();
		data.isSeed_Attack = isSeed_Attack;
		data.isSeed_Magnet = isSeed_Magnet;
		data.isSeed_Heart = isSeed_Heart;
		data.isSeed_Pass = isSeed_Pass;
		return data;
	}
	
	// calc
	public Vector3 GetCollisionPos() {
		return GuUtil.GetXZVector(transform.position);
	}

	// calc
	public Vector3 GetTriggerPos() {
		// The trigger is 21 units back along z. For example, an item at z 100 triggers at z 79.
		return GetCollisionPos() - Vector3.forward * 21f;
	}
}
