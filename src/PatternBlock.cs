/*
 * Stores a snapshot of a pattern layout as an asset. FillSpawnObjectData empties every spawn list,
 * then gathers SpawnObjectNpc and SpawnObjectItem components under the given GameObject. It stores
 * the data each component builds, sorting NPCs into one list per NPC_TYPE.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;

using Debug = UnityEngine.Debug;

public class PatternBlock : ScriptableObject {
	public List<DataSpawnNpc_Normal> list_npc_normal = new List<DataSpawnNpc_Normal>();
	public List<DataSpawnNpc_Stopped> list_npc_stopped = new List<DataSpawnNpc_Stopped>();
	public List<DataSpawnNpc_OneStepAside> list_npc_one_step_aside = new List<DataSpawnNpc_OneStepAside>();
	public List<DataSpawnNpc_Rush> list_npc_rush = new List<DataSpawnNpc_Rush>();
	public List<DataSpawnNpc_Bunsin> list_npc_bunsin = new List<DataSpawnNpc_Bunsin>();
	public List<DataSpawnItem> list_item = new List<DataSpawnItem>();

	public void FillSpawnObjectData(GameObject go) {
		// Clearing first makes a refill replace the earlier data instead of appending to it.
		list_npc_normal.Clear();
		list_npc_stopped.Clear();
		list_npc_one_step_aside.Clear();
		list_npc_rush.Clear();
		list_npc_bunsin.Clear();
		list_item.Clear();

		Collect_Npc(go);
		Collect_Item(go);
	}

	private void Collect_Item(GameObject go) {
		// By default GetComponentsInChildren includes go itself and skips inactive objects.
		SpawnObjectItem[] arr_item = go.GetComponentsInChildren<SpawnObjectItem>();
		for(int i = 0; i < arr_item.Length; ++i) {
			DataSpawnItem dataSpawn = arr_item[i].GetSpawnData() as DataSpawnItem;
			list_item.Add(dataSpawn);
		}
	}

	private void Collect_Npc(GameObject go) {
		SpawnObjectNpc[] arr_npcs = go.GetComponentsInChildren<SpawnObjectNpc>();
		// Each NPC's type picks its list, and GetSpawnData builds the subclass for that same type,
		// so every cast matches.
		for(int i = 0; i < arr_npcs.Length; ++i) {
			if(arr_npcs[i].npcType == NPC_TYPE.NORMAL) {
				DataSpawnNpc_Normal dataSpawnNpc = arr_npcs[i].GetSpawnData() as DataSpawnNpc_Normal;
				list_npc_normal.Add(dataSpawnNpc);
			} else if(arr_npcs[i].npcType == NPC_TYPE.STOPPED) {
				DataSpawnNpc_Stopped dataSpawnNpc = arr_npcs[i].GetSpawnData() as DataSpawnNpc_Stopped;
				list_npc_stopped.Add(dataSpawnNpc);
			} else if(arr_npcs[i].npcType == NPC_TYPE.ONE_STEP_ASIDE) {
				DataSpawnNpc_OneStepAside dataSpawnNpc = arr_npcs[i].GetSpawnData() as DataSpawnNpc_OneStepAside;
				list_npc_one_step_aside.Add(dataSpawnNpc);
			} else if(arr_npcs[i].npcType == NPC_TYPE.RUSH) {
				DataSpawnNpc_Rush dataSpawnNpc = arr_npcs[i].GetSpawnData() as DataSpawnNpc_Rush;
				list_npc_rush.Add(dataSpawnNpc);
			} else if(arr_npcs[i].npcType == NPC_TYPE.NINJA) {
				DataSpawnNpc_Bunsin dataSpawnNpc = arr_npcs[i].GetSpawnData() as DataSpawnNpc_Bunsin;
				list_npc_bunsin.Add(dataSpawnNpc);
			} else {
				// Any other NPC type is logged and gets no data.
				Debug.LogError("Invalid");
			}
		}
	}

	[Conditional("UNITY_EDITOR")]
	private void CheckIfSamePosObjects(SpawnObject[] arr) {
		for(int i = 0; i < arr.Length; ++i) {
			for(int j = i + 1; j < arr.Length; ++j) {
				Vector3 aPos = arr[i].transform.position;
				Vector3 bPos = arr[j].transform.position;
				if(aPos == bPos) {
				}
			}
		}
	}
}
