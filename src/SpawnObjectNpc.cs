/*
 * NPC marker that turns its inspector settings and placement into the DataSpawnNpc subclass that
 * matches npcType, ready for PatternBlock to collect. The collision point is at the marker and the
 * trigger is 21 units back along z. The spawn point is 21 units out along degreeAngle, scaled by
 * runSpeed/7. Stopped NPCs instead spawn at the collision point and copy only their size and type.
 */
using UnityEngine;
using Syrorex.Common;

public class SpawnObjectNpc : SpawnObject {
	public SPAWN_OBJECT_TYPE objectType = SPAWN_OBJECT_TYPE.NPC;
	public NPC_TYPE npcType = NPC_TYPE.NORMAL;
	public NPC_SIZE sizeType = NPC_SIZE.NARROW;
	public NPC_ATTACK_TYPE attackType = NPC_ATTACK_TYPE.TACKLE_FOOT;
	public float runSpeed = 7f;
	public float spawnDelayTime = 0f;
	public float degreeAngle = 90f;
	public DIRECTION turn_dir = DIRECTION.LEFT;

	public DataSpawnBase GetSpawnData() {
		if(npcType == NPC_TYPE.NORMAL) {
			DataSpawnNpc_Normal data = new DataSpawnNpc_Normal();
			data.objectType = objectType;
			data.isOperate = false;
			data.isSpawned = false;
			data.spawnPos = GetSpawnPos();
			data.npcType = npcType;
			data.sizeType = sizeType;
			data.attackType = attackType;
			data.runSpeed = runSpeed;
			data.spawnDelayTime = spawnDelayTime;
			data.triggerPos = GetTriggerPos();
			data.collisionPos = GetCollisionPos();
			return data;
		} else if(npcType == NPC_TYPE.RUSH) {
			DataSpawnNpc_Rush data = new DataSpawnNpc_Rush();
			data.objectType = objectType;
			data.isOperate = false;
			data.isSpawned = false;
			data.spawnPos = GetSpawnPos();
			data.npcType = npcType;
			data.sizeType = sizeType;
			data.attackType = attackType;
			data.runSpeed = runSpeed;
			data.spawnDelayTime = spawnDelayTime;
			data.triggerPos = GetTriggerPos();
			data.collisionPos = GetCollisionPos();
			return data;
		} else if(npcType == NPC_TYPE.NINJA) {
			DataSpawnNpc_Bunsin data = new DataSpawnNpc_Bunsin();
			data.objectType = objectType;
			data.isOperate = false;
			data.isSpawned = false;
			data.spawnPos = GetSpawnPos();
			data.npcType = npcType;
			data.sizeType = sizeType;
			data.attackType = attackType;
			data.runSpeed = runSpeed;
			data.spawnDelayTime = spawnDelayTime;
			data.triggerPos = GetTriggerPos();
			data.collisionPos = GetCollisionPos();
			data.turn_dir = turn_dir;
			return data;
		} else if(npcType == NPC_TYPE.ONE_STEP_ASIDE) {
			DataSpawnNpc_OneStepAside data = new DataSpawnNpc_OneStepAside();
			data.objectType = objectType;
			data.isOperate = false;
			data.isSpawned = false;
			data.spawnPos = GetSpawnPos();
			data.npcType = npcType;
			data.sizeType = sizeType;
			data.attackType = attackType;
			data.runSpeed = runSpeed;
			data.spawnDelayTime = spawnDelayTime;
			data.triggerPos = GetTriggerPos();
			data.collisionPos = GetCollisionPos();
			data.turn_dir = turn_dir;
			// This flags ONE_STEP_ASIDE markers whose spawn and trigger x differ by more than 0.1.
			// At the default 90° angle the cosine is almost zero, so the two x values match.
			if(Mathf.Abs(data.spawnPos.x - data.triggerPos.x) > 0.1f
			&& data.spawnPos.x != data.triggerPos.x) {
				Debug.LogError("ONE_STEP_ASIDE : [" + name + "] : invalid pos");
			}
			if(data.turn_dir != DIRECTION.LEFT && data.turn_dir != DIRECTION.RIGHT 
			&& data.turn_dir != DIRECTION.RANDOM) {
				Debug.LogError("ONE_STEP_ASIDE : [" + name + "] : invalid turn dir");
			}
			return data;
		} else if(npcType == NPC_TYPE.STOPPED) {
			DataSpawnNpc_Stopped data = new DataSpawnNpc_Stopped();
			data.objectType = objectType;
			data.isOperate = false;
			data.isSpawned = false;
			// The spawn point ignores angle and speed here. collisionPos is left at zero.
			data.spawnPos = GetCollisionPos();
			data.triggerPos = GetTriggerPos();
			data.npcType = npcType;
			data.sizeType = sizeType;
			return data;
		}
		
		// Any other npcType returns null. PatternBlock logs such types without calling this
		// method.
		return null;
	}

	public void ChangeAngle(float degreeAngle) {
		this.degreeAngle = degreeAngle;
	}

	public Vector3 GetSpawnPos() {
		// At the default 90° and runSpeed 7, dirVec is about (0, 0, 21), so the NPC spawns 21
		// units ahead in z. A runSpeed of 14 doubles that distance to 42.
		Vector3 dirVec = new Vector3(21f * Mathf.Cos(degreeAngle * Mathf.Deg2Rad), 
									 0, 
									 21f * Mathf.Sin(degreeAngle * Mathf.Deg2Rad));
		Vector3 spawnPos = GuUtil.GetXZVector(transform.position) + dirVec * runSpeed / 7f;
		return spawnPos;
	}

	public Vector3 GetCollisionPos() {
		return GuUtil.GetXZVector(transform.position);
	}

	public Vector3 GetTriggerPos() {
		return GetCollisionPos() - Vector3.forward * 21f;
	}

	public float GetSpawnDelayTime() {
		// This clamps runSpeed itself to at least 7, then returns the extra speed as a fraction of
		// 7. For example, 14 gives 1, and 7 or less gives 0.
		if(runSpeed < 7f) {
			runSpeed = 7f;
		}

		return ((runSpeed - 7f) / 7f);
	}
}
