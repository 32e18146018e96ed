/*
 * Serializable spawn records built from placed markers. Positions are stored relative to the
 * pattern and moved into game space by adding patternIndex times
 * Constant_Normal.PATTERN_INDEX_OFFSET. Each subclass decides how its spawn and trigger points are
 * derived, and the base returns zero for both.
 */
using UnityEngine;

[System.Serializable]
public class DataSpawnBase {
	public SPAWN_OBJECT_TYPE objectType;
	public bool isOperate;
	public bool isSpawned;
	public int patternIndex = 0;
	public Vector3 spawnPos = Vector3.zero;
	public Vector3 triggerPos = Vector3.zero;
	public Vector3 collisionPos = Vector3.zero;

	public Vector3 GetIngameSpawnPos() {
		return DoGetSpawnPos();
	}

	public Vector3 GetIngameTriggerPos() {
		return DoGetIngameTriggerPos();
	}

	public Vector3 GetIngameCollisionPos() {
		// For example, patternIndex 2 adds the offset twice, while index 0 returns collisionPos as
		// stored.
		return collisionPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}

	protected virtual Vector3 DoGetSpawnPos() {
		return Vector3.zero;
	}

	protected virtual Vector3 DoGetIngameTriggerPos() {
		return Vector3.zero;
	}
}

[System.Serializable]
public class DataSpawnItem : DataSpawnBase {
	public ITEM_TYPE itemType = ITEM_TYPE.COIN;
	public bool isSeed_Attack = false;
	public bool isSeed_Magnet = false;
	public bool isSeed_Heart = false;
	public bool isSeed_Pass = false;
	protected override Vector3 DoGetSpawnPos() {
		return spawnPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}

	protected override Vector3 DoGetIngameTriggerPos() {
		// Items and stopped NPCs subtract another 21 units of z. Their markers already store
		// triggerPos 21 units behind the collision point, so in game the trigger sits 42 units
		// behind it.
		return triggerPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET) - new Vector3(0, 0, 21f);
	}
}

[System.Serializable]
public class DataSpawnNpc : DataSpawnBase {
	public NPC_TYPE npcType = NPC_TYPE.NORMAL;
}

[System.Serializable]
public class DataSpawnNpc_Stopped : DataSpawnNpc {
	public NPC_SIZE sizeType = NPC_SIZE.NARROW;

	protected override Vector3 DoGetSpawnPos() {
		return spawnPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}

	protected override Vector3 DoGetIngameTriggerPos() {
		return triggerPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET) - new Vector3(0, 0, 21f);
	}
}

[System.Serializable]
public class DataSpawnNpc_Normal : DataSpawnNpc {
	public NPC_SIZE sizeType = NPC_SIZE.NARROW;
	public NPC_ATTACK_TYPE attackType = NPC_ATTACK_TYPE.TACKLE_FOOT;
	public float runSpeed = 7f;
	public float spawnDelayTime = 0.0f;

	protected override Vector3 DoGetSpawnPos() {
		return spawnPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}

	protected override Vector3 DoGetIngameTriggerPos() {
		// Normal NPCs, and the OneStepAside and Bunsin types that inherit this, use the stored
		// trigger point with only the pattern shift.
		return triggerPos + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}
}

[System.Serializable]
public class DataSpawnNpc_OneStepAside : DataSpawnNpc_Normal {
	public DIRECTION turn_dir = DIRECTION.LEFT;
}

[System.Serializable]
public class DataSpawnNpc_Rush : DataSpawnNpc_Normal {
	protected override Vector3 DoGetSpawnPos() {
		// Rush ignores the stored spawnPos and spawns 51 units (30 × 1.7) ahead of the collision
		// point.
		return collisionPos + (Vector3.forward * 30f * 1.7f) + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}

	protected override Vector3 DoGetIngameTriggerPos() {
		// Rush triggers PlayerRunSpeed × 1.7 units behind the collision point. At a run speed of
		// 30, this is the same 51 units as the spawn distance.
		return collisionPos + (-Vector3.forward * InGameCalc.PlayerRunSpeed * 1.7f) + (patternIndex * Constant_Normal.PATTERN_INDEX_OFFSET);
	}
}

[System.Serializable]
public class DataSpawnNpc_Bunsin : DataSpawnNpc_Normal {
	public DIRECTION turn_dir = DIRECTION.LEFT;
}

/// <summary>
/// This type has no position overrides, so its spawn and trigger positions come back as
/// Vector3.zero.
/// </summary>
[System.Serializable]
public class DataSpawnNpc_Bunsin_OneStepAside : DataSpawnNpc {
	public float runSpeed = 0;
	public NPC_SIZE sizeType = NPC_SIZE.NARROW;
	public Vector3 curPos = Vector3.zero;
	public DIRECTION turn_dir = DIRECTION.LEFT;
}
