/*
 * Builds GameObjects by hand, sets component fields before the first frame, and then steps frames
 * with chosen time deltas. Keys are pressed and named GUI buttons clicked through Engine. Each
 * test then checks meshes, transforms, animation states or logged calls.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SceneTests : EngineTest
	{
		[Fact]
		public void EffectPosFindsPairsByExactNameAndNamesThem()
		{
			EffectPos effectPos = new GameObject("fx").AddComponent<EffectPos>();
			effectPos.effectPosPairs = new[] { new EffectPosPair { effectTypeStr = "shoot" }, new EffectPosPair { effectTypeStr = "attack" } };
			// The lookup returns the same pair instance and matches case-sensitively, so "Attack"
			// finds nothing.
			Assert.Same(effectPos.effectPosPairs[1], effectPos.GetEffectPosPair("attack"));
			Assert.Null(effectPos.GetEffectPosPair("Attack"));
			// After one frame, each pair's name takes its effectTypeStr.
			Frames(1);
			Assert.Equal("shoot", effectPos.effectPosPairs[0].name);
		}

		[Fact]
		public void RibbonTrailFollowsItsHeadCyclesCellsAndFadesOut()
		{
			new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
			Transform head = new GameObject("head").transform;
			GameObject go = new GameObject("trail");
			MeshFilter filter = go.AddComponent<MeshFilter>();
			Renderer renderer = go.AddComponent<Renderer>();
			RibbonTrailObject trail = go.AddComponent<RibbonTrailObject>();
			trail.headObj = head;
			// Two texture cells, with each shown for 0.1 s.
			trail.xCellCount = 2;
			trail.changeCellSec = 0.1f;
			Frames(1);
			trail.SetVisible(true);

			// Five frames of 0.05 s move the head from z 1 to z 5.
			for (int i = 1; i <= 5; ++i)
			{
				head.position = new Vector3(0f, 0f, i);
				Frames(1, 0.05f);
			}
			Mesh mesh = filter.sharedMesh;
			// The ribbon is one unit wide around its points: vertex 0 is 0.5 left of the newest
			// point at z 5, and vertex 3 is 0.5 right of the previous one at z 4.
			Assert.Equal(new Vector3(-0.5f, 0f, 5f), mesh.vertices[0]);
			Assert.Equal(new Vector3(0.5f, 0f, 4f), mesh.vertices[3]);
			Assert.Equal(0f, mesh.uv[0].x);
			Assert.Equal(255, mesh.colors32[0].a);
			Frames(2, 0.05f);
			// Two more frames switch to the second of the two cells, which starts at u 0.5.
			Assert.Equal(0.5f, filter.sharedMesh.uv[0].x);

			// Frames of 1/16 s end the fade and the lifetime exactly.
			trail.SetVisible(false, 0.25f);
			Frames(2, 0.0625f);
			// Two frames of 0.0625 s are half of the 0.25 s fade, so alpha sits about midway, near
			// 127.
			Assert.InRange(filter.sharedMesh.colors32[0].a, 100, 150);
			Frames(2, 0.0625f);
			Assert.False(renderer.enabled);
			Assert.False(trail.isVisible);

			trail.SetVisible(true);
			trail.SetLifeTime(0.5f);
			// With a 0.5 s lifetime, the trail is still drawn after nine frames (0.5625 s) and
			// hidden after the tenth.
			Frames(9, 0.0625f);
			Assert.True(renderer.enabled);
			Frames(1, 0.0625f);
			Assert.False(renderer.enabled);

			// Made visible in the frame it is added, before its Start: the trail begins at the head.
			GameObject late = new GameObject("late trail");
			MeshFilter lateFilter = late.AddComponent<MeshFilter>();
			late.AddComponent<Renderer>();
			RibbonTrailObject lateTrail = late.AddComponent<RibbonTrailObject>();
			lateTrail.headObj = head;
			lateTrail.SetVisible(true);
			Frames(1);
			// Every vertex starts at the head's current z of 5.
			Assert.All(lateFilter.sharedMesh.vertices, v => Assert.Equal(5f, v.z));
		}

		[Fact]
		public void KeeperTestCatchesAtTheBarAndStopsIt()
		{
			GameObject keeperGo = new GameObject("keeper");
			Animation animation = keeperGo.AddComponent<Animation>();
			Test_Keeper test = new GameObject("test").AddComponent<Test_Keeper>();
			test.keeper = keeperGo.AddComponent<Keeper>();
			test.target_bar = new GameObject("bar").transform;

			// For the first 0.5 s the bar stays at x 0, then it moves 2.5 in 0.25 s, which is 10
			// units per second.
			Frames(10, 0.05f);
			Assert.Equal(0f, test.target_bar.position.x, 4);
			Frames(5, 0.05f);
			Assert.Equal(2.5f, test.target_bar.position.x, 4);
			// Pressing A moves the keeper to x 3 and plays catch, and the bar then holds at 3.
			Engine.Press(KeyCode.A);
			Frames(1, 0.05f);
			Assert.Equal(3f, keeperGo.transform.position.x, 4);
			Assert.True(animation.IsPlaying("catch"));
			Frames(2, 0.05f);
			Assert.Equal(3f, test.target_bar.position.x, 4);

			// Z sets the bar moving again, and two frames later it reaches x 5.
			Engine.Press(KeyCode.Z);
			Frames(2, 0.05f);
			Assert.Equal(5f, test.target_bar.position.x, 4);
			// With isGoal set, A plays miss, but the keeper still moves to x 3.
			test.isGoal = true;
			Engine.Press(KeyCode.A);
			Frames(1, 0.05f);
			Assert.True(animation.IsPlaying("miss"));
			Assert.Equal(3f, keeperGo.transform.position.x, 4);
		}

		[Fact]
		public void SoundTestPlaysEachButtonThroughTheAudioController()
		{
			new GameObject("sound").AddComponent<Test_Sound>();
			Engine.Click("game_bgm");
			Engine.Click("short_pass");
			Frames(1);
			// The logs list the calls in click order.
			Assert.Equal(new[] { "AudioController.PlayMusic game_bgm", "AudioController.Play short_pass" }, Engine.Logs);
		}

		[Fact]
		public void JsonTestFillsUserInfoAndShowsItAsJson()
		{
			GameObject go = new GameObject("json");
			UserInfoObj info = go.AddComponent<UserInfoObj>();
			go.AddComponent<Test_Json>();
			Engine.Click("Json string to UserInfo");
			Frames(1);
			Assert.Equal("player01@mail.example", info.google_email);
			Assert.Equal(120, info.gold);
			Assert.Equal(300, info.cash);

			Engine.Click("Get UserInfo to json string");
			Frames(1);
			// Serializing writes the same three fields, in field order, as one compact JSON
			// string.
			Assert.Equal(new[] { "{\"google_email\":\"player01@mail.example\",\"gold\":120,\"cash\":300}" }, Engine.Logs);
		}
	}
}
