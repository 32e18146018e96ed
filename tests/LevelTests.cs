/*
 * Checks how level markers become spawn data. SpawnObjectNpc and SpawnObjectItem produce the data
 * class their settings select, with positions flattened to y = 0 and placed around the marker.
 * PatternBlock gathers the active markers under a root into per-type lists. The last test checks
 * the in-game positions once the pattern index shifts the data along z.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class LevelTests : EngineTest
	{
		/// <summary>
		/// Places a marker component of type T at pos, under parent when one is given.
		/// </summary>
		static T Marker<T>(GameObject parent, Vector3 pos) where T : SpawnObject, new()
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.parent = parent != null ? parent.transform : null;
			go.transform.position = pos;
			return go.AddComponent<T>();
		}

		/// <summary>
		/// Compares with Vector3 equality and prints both values on failure.
		/// </summary>
		static void Near(Vector3 expected, Vector3 actual)
		{
			Assert.True(expected == actual, "expected " + expected + ", got " + actual);
		}

		[Fact]
		public void NpcMarkersBuildTheDataOfTheirType()
		{
			SpawnObjectNpc marker = Marker<SpawnObjectNpc>(null, new Vector3(2f, 5f, 100f));
			marker.runSpeed = 14f;
			marker.spawnDelayTime = 0.5f;
			DataSpawnNpc_Normal normal = (DataSpawnNpc_Normal)marker.GetSpawnData();
			// With run speed 14, the marker at z 100 becomes the collision point, the spawn sits
			// 42 ahead and the trigger 21 behind, all at y 0.
			Near(new Vector3(2f, 0f, 142f), normal.spawnPos);
			Near(new Vector3(2f, 0f, 79f), normal.triggerPos);
			Near(new Vector3(2f, 0f, 100f), normal.collisionPos);
			Assert.Equal(14f, normal.runSpeed);
			Assert.Equal(0.5f, normal.spawnDelayTime);
			// A spawn delay of 0.5 reads back as 1 from GetSpawnDelayTime.
			Assert.Equal(1f, marker.GetSpawnDelayTime());

			// The NPC type picks the data class: RUSH, NINJA with its turn direction, and STOPPED,
			// whose spawn lies 21 past its trigger.
			marker.npcType = NPC_TYPE.RUSH;
			Assert.IsType<DataSpawnNpc_Rush>(marker.GetSpawnData());
			marker.npcType = NPC_TYPE.NINJA;
			marker.turn_dir = DIRECTION.RIGHT;
			Assert.Equal(DIRECTION.RIGHT, ((DataSpawnNpc_Bunsin)marker.GetSpawnData()).turn_dir);

			marker.npcType = NPC_TYPE.STOPPED;
			DataSpawnNpc_Stopped stopped = (DataSpawnNpc_Stopped)marker.GetSpawnData();
			Near(stopped.triggerPos + new Vector3(0f, 0f, 21f), stopped.spawnPos);

			// A run speed of 3 gives no spawn delay, and runSpeed then reads back as 7.
			marker.runSpeed = 3f;
			Assert.Equal(0f, marker.GetSpawnDelayTime());
			Assert.Equal(7f, marker.runSpeed);
		}

		[Fact]
		public void OneStepAsideMarkersLogALaneChange()
		{
			SpawnObjectNpc marker = Marker<SpawnObjectNpc>(null, new Vector3(0f, 0f, 50f));
			marker.npcType = NPC_TYPE.ONE_STEP_ASIDE;
			Assert.IsType<DataSpawnNpc_OneStepAside>(marker.GetSpawnData());
			Assert.Empty(Engine.Logs);

			// An angle of 0 makes this marker log an invalid position when its data is built.
			marker.ChangeAngle(0f);
			marker.GetSpawnData();
			Assert.Equal(new[] { "Error: ONE_STEP_ASIDE : [SpawnObjectNpc] : invalid pos" }, Engine.Logs);
		}

		[Fact]
		public void ItemMarkersBuildItemData()
		{
			SpawnObjectItem marker = Marker<SpawnObjectItem>(null, new Vector3(1f, 3f, 100f));
			marker.itemType = ITEM_TYPE.HEART;
			marker.isSeed_Heart = true;
			DataSpawnItem data = (DataSpawnItem)marker.GetSpawnData();
			Assert.Equal(ITEM_TYPE.HEART, data.itemType);
			Assert.True(data.isSeed_Heart);
			Assert.False(data.isSeed_Pass);
			// Item data spawns at the marker's flattened position, with the trigger 21 before it.
			Near(new Vector3(1f, 0f, 100f), data.spawnPos);
			Near(new Vector3(1f, 0f, 79f), data.triggerPos);
		}

		[Fact]
		public void PatternBlockBakesTheActiveMarkersByType()
		{
			GameObject root = new GameObject("pattern");
			NPC_TYPE[] types = { NPC_TYPE.NORMAL, NPC_TYPE.NORMAL, NPC_TYPE.STOPPED, NPC_TYPE.ONE_STEP_ASIDE, NPC_TYPE.RUSH, NPC_TYPE.NINJA };
			foreach (NPC_TYPE type in types)
				Marker<SpawnObjectNpc>(root, new Vector3(0f, 0f, 40f)).npcType = type;
			Marker<SpawnObjectItem>(root, new Vector3(0f, 0f, 60f));
			// This marker is inactive, so it is left out.
			Marker<SpawnObjectItem>(root, new Vector3(0f, 0f, 70f)).gameObject.SetActive(false);

			PatternBlock block = ScriptableObject.CreateInstance<PatternBlock>();
			block.FillSpawnObjectData(root);
			// Filling twice still gives one entry per active marker, with no null entries.
			block.FillSpawnObjectData(root);
			Assert.Equal(new[] { 2, 1, 1, 1, 1, 1 }, new[] { block.list_npc_normal.Count, block.list_npc_stopped.Count,
				block.list_npc_one_step_aside.Count, block.list_npc_rush.Count, block.list_npc_bunsin.Count, block.list_item.Count });
			Assert.DoesNotContain(null, block.list_npc_normal);
		}

		[Fact]
		public void SpawnDataGivesInGamePositionsShiftedByPattern()
		{
			DataSpawnItem item = new DataSpawnItem { patternIndex = 2, spawnPos = new Vector3(1f, 0f, 10f), triggerPos = new Vector3(1f, 0f, -11f), collisionPos = new Vector3(1f, 0f, 10f) };
			// Pattern 2 adds 200 along z, so spawn and collision go to 210. The item trigger goes
			// to 168, which is 21 further back than −11 + 200.
			Near(new Vector3(1f, 0f, 210f), item.GetIngameSpawnPos());
			Near(new Vector3(1f, 0f, 168f), item.GetIngameTriggerPos());
			Near(new Vector3(1f, 0f, 210f), item.GetIngameCollisionPos());

			DataSpawnNpc_Normal normal = new DataSpawnNpc_Normal { patternIndex = 1, triggerPos = new Vector3(0f, 0f, 5f) };
			// Pattern 1 adds 100 to a normal NPC's trigger, with no extra shift.
			Near(new Vector3(0f, 0f, 105f), normal.GetIngameTriggerPos());

			InGameCalc.PlayerRunSpeed = 30f;
			DataSpawnNpc_Rush rush = new DataSpawnNpc_Rush { patternIndex = 1, collisionPos = new Vector3(0f, 0f, 60f) };
			// With PlayerRunSpeed 30, spawn and trigger lie 51 either side of the shifted
			// collision point at 160.
			Near(new Vector3(0f, 0f, 211f), rush.GetIngameSpawnPos());
			Near(new Vector3(0f, 0f, 109f), rush.GetIngameTriggerPos());

			// This data type reports a zero spawn position.
			Near(Vector3.zero, new DataSpawnNpc_Bunsin_OneStepAside { patternIndex = 1 }.GetIngameSpawnPos());
		}
	}
}
