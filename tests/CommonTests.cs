/*
 * Covers the shared behaviour toolkit: BaseBehaviour lifecycle hooks, the Blink and ChangeMaterial
 * renderer effects, the DebugText overlay, the three DelayFunCall schedulers, State hooks and the
 * static Broadcaster event table. It also checks smaller helpers: the keeper camera, the sphere
 * gizmo, JSON sprite-atlas UV remapping, the frame-speed timeline and Tuple equality. Components
 * that update themselves are driven with Frames; manual ones get a direct Engine.Frame followed by
 * an explicit Process call. Broadcaster registrations and the TPAtlasMesh conversion cache are
 * static, so tests that touch them undo their entries or clear the cache first.
 */
using System;
using System.Collections.Generic;
using Syrorex.Common;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class CommonTests : EngineTest
	{
		/// <summary>
		/// Records what each hook sees, so the test can check that RendererRef is set before
		/// DoAwake and IsOperation before DoSetOperation.
		/// </summary>
		class Probe : BaseBehaviour
		{
			public Renderer seenRenderer;
			public bool seenOperation;
			public int updates;
			protected override void DoAwake() { seenRenderer = RendererRef; }
			protected override void DoSetOperation(bool isOperation) { seenOperation = IsOperation; }
			protected override void DoUpdate() { updates++; }
		}

		/// <summary>
		/// Counts DoProcess calls to show that a manual behaviour runs only when Process is called,
		/// not from frame updates.
		/// </summary>
		class ManualProbe : BaseBehaviourManual
		{
			public int processed;
			protected override void DoProcess() { processed++; }
		}

		/// <summary>
		/// Logs each hook, with the owner's name on init, so the call order and the passed
		/// GameObject can be checked.
		/// </summary>
		class StateProbe : State
		{
			public List<string> calls = new List<string>();
			protected override void DoInit() { calls.Add("init " + gameObject.name); }
			protected override void DoEnter() { calls.Add("enter"); }
			protected override void DoProcess() { calls.Add("process"); }
			protected override void DoExit() { calls.Add("exit"); }
		}

		[Fact]
		public void BaseBehavioursCacheBeforeAwakeAndProcessAsTheySay()
		{
			GameObject go = new GameObject("probe");
			// Components are added while the object is inactive and activated afterwards; the
			// probe must still find the Renderer that was added before it.
			go.SetActive(false);
			Renderer renderer = go.AddComponent<Renderer>();
			Probe probe = go.AddComponent<Probe>();
			ManualProbe manual = go.AddComponent<ManualProbe>();
			go.SetActive(true);
			Assert.Same(renderer, probe.seenRenderer);

			probe.SetOperation(true);
			Assert.True(probe.seenOperation);

			// Two frames give two DoUpdate calls on the automatic probe and none on the manual
			// one.
			Frames(2);
			Assert.Equal(2, probe.updates);
			Assert.Equal(0, manual.processed);
			manual.Process();
			Assert.Equal(1, manual.processed);
		}

		[Fact]
		public void BlinkTogglesItsRendererAtItsInterval()
		{
			GameObject go = new GameObject("blink");
			Renderer renderer = go.AddComponent<Renderer>();
			Blink blink = go.AddComponent<Blink>();
			blink.SetOperation(true);
			Assert.True(renderer.enabled);

			int toggles = 0;
			bool last = renderer.enabled;
			// Twenty 0.06 s frames (1.2 s in all) produce 10 toggles, one every second frame.
			for (int i = 0; i < 20; ++i)
			{
				Engine.Frame(0.06f);
				blink.Process();
				if (renderer.enabled != last)
					toggles++;
				last = renderer.enabled;
			}
			Assert.Equal(10, toggles);

			// Turning operation off leaves the renderer disabled, even after more time passes.
			blink.SetOperation(false);
			Engine.Frame(0.5f);
			blink.Process();
			Assert.False(renderer.enabled);
		}

		[Fact]
		public void ChangeMaterialCyclesEveryChangeTime()
		{
			GameObject go = new GameObject("change");
			Renderer renderer = go.AddComponent<Renderer>();
			ChangeMaterial change = go.AddComponent<ChangeMaterial>();
			Material m0 = new Material();
			Material m1 = new Material();
			change.materials = new[] { m0, m1 };

			List<Material> seen = new List<Material>();
			// Sampled every 0.2 s (two 0.1 s frames), the material goes m0, m1, then wraps back to
			// m0.
			for (int i = 0; i < 3; ++i)
			{
				Frames(2, 0.1f);
				seen.Add(renderer.material);
			}
			Assert.Equal(new[] { m0, m1, m0 }, seen);
		}

		[Fact]
		public void DebugTextShowsFpsAndItsLines()
		{
			GameObject go = new GameObject("debug");
			UILabel label = ChildLabel(go);
			DebugText debug = go.AddComponent<DebugText>();
			debug.SetText(1, "first");
			debug.SetText(29, "last");

			// Two 0.1 s frames give 10.00 FPS with the MB figure still blank. SetText index n
			// lands on line n, and each line carries a trailing space.
			Frames(2, 0.1f);
			string[] lines = label.text.Split('\n');
			Assert.Equal("10.00:FPS : MB ", lines[0]);
			Assert.Equal("first ", lines[1]);
			Assert.Equal("last ", lines[29]);

			// After more frames, the memory figure fills with digits.
			Frames(50, 0.1f);
			Assert.Matches(@"^10\.00:FPS : \d+MB", label.text);

			// Index 0 is reserved for the frame line, so writing to it only logs an error.
			debug.SetText(0, "frame");
			Assert.Contains("Error: 0 index is for frameCount ", Engine.Logs);
			debug.Reset();
			Frames(2, 0.1f);
			Assert.DoesNotContain("first", label.text);

			// The FPS figure reads 0.00 while timeScale is 0. Back at 1, with 0.05 s frames, it
			// reads 20.00.
			Time.timeScale = 0f;
			Frames(10, 0.05f);
			Assert.StartsWith("0.00:FPS", label.text);
			Time.timeScale = 1f;
			Frames(10, 0.05f);
			Assert.StartsWith("20.00:FPS", label.text);
		}

		[Fact]
		public void DelayFunCallsFireOnTheirClocks()
		{
			GameObject go = new GameObject("delay");
			DelayFunCallNoScale noScale = go.AddComponent<DelayFunCallNoScale>();
			DelayFunCallScale scale = go.AddComponent<DelayFunCallScale>();
			DelayFunCallScaleResetable resetable = go.AddComponent<DelayFunCallScaleResetable>();
			List<string> fired = new List<string>();
			Action<DelayParam> a = p => fired.Add("noScale");
			Action<DelayParam> b = p => fired.Add("scale");
			Action<DelayParam> c = p => fired.Add("resetable");
			noScale.CallBack(a, 0.5f, new DelayParam());
			scale.CallBack(b, 0.5f, new DelayParam());
			resetable.CallBack(c, 0.5f, new DelayParam());

			// With time frozen, 0.6 s of real time fires only the unscaled caller. The scaled ones
			// fire once 0.6 s passes at timeScale 1.
			Time.timeScale = 0f;
			Frames(2, 0.3f);
			Assert.Equal(new[] { "noScale" }, fired);

			Time.timeScale = 1f;
			Frames(2, 0.3f);
			Assert.Equal(new[] { "noScale", "scale", "resetable" }, fired);
		}

		[Fact]
		public void DelayFunCallsCancelRepeatsReportFullPoolsAndClear()
		{
			GameObject go = new GameObject("delay");
			DelayFunCallNoScale noScale = go.AddComponent<DelayFunCallNoScale>();
			DelayFunCallScale scale = go.AddComponent<DelayFunCallScale>();
			DelayFunCallScaleResetable resetable = go.AddComponent<DelayFunCallScaleResetable>();
			int count = 0;
			Action<DelayParam> a = p => count++;

			// Clear leaves a call that has already fired alone.
			noScale.CallBack(a, 0.5f, null);
			Frames(1, 0.5f);
			noScale.Clear(a);
			Assert.Equal(1, count);
			count = 0;

			// A repeat without overlap replaces the pending call.
			scale.CallBack(a, 1f, null);
			scale.CallBack(a, 2f, null);
			Frames(3, 0.5f);
			Assert.Equal(0, count);
			Frames(2, 0.5f);
			Assert.Equal(1, count);

			// 51 overlapping calls overflow the no-scale pool, which logs an error.
			for (int i = 0; i <= 50; ++i)
				noScale.CallBack(a, 10f, null, true);
			Assert.Contains("Error: DelayFunCallNoScale is Full", Engine.Logs);
			noScale.Clear(a);
			Assert.Equal(2, count);

			scale.CallBack(a, 1f, null);
			// ClearAll drops the pending scaled call and Reset drops every resetable call. Two
			// more seconds then fire nothing, and count stays 2.
			scale.ClearAll();
			// 101 overlapping calls overflow the resetable pool.
			for (int i = 0; i <= 100; ++i)
				resetable.CallBack(a, 1f, null, true);
			Assert.Contains("Error: DelayFunCallScaleResetable is Full", Engine.Logs);
			resetable.Reset();
			Frames(2, 1f);
			Assert.Equal(2, count);
		}

		[Fact]
		public void StateForwardsToItsHooks()
		{
			StateProbe state = new StateProbe();
			// Init receives the owner, whose name DoInit reads.
			state.Init(new GameObject("owner"));
			state.Enter();
			state.Process();
			state.Exit();
			Assert.Equal(new[] { "init owner", "enter", "process", "exit" }, state.calls);
		}

		[Fact]
		public void BroadcasterCallsListenersInOrderUntilDisabled()
		{
			List<string> calls = new List<string>();
			Call first = () => calls.Add("first");
			Call second = () => calls.Add("second");
			Call<int> typed = v => calls.Add("typed " + v);
			// Listeners on one name run in the order they were enabled. Broadcaster<int> keeps its
			// own entry under a separate name.
			Broadcaster.EnableListener("test.event", first);
			Broadcaster.EnableListener("test.event", second);
			Broadcaster<int>.EnableListener("test.int", typed);

			Broadcaster.SendEvent("test.event");
			Broadcaster<int>.SendEvent("test.int", 7);
			Assert.Equal(new[] { "first", "second", "typed 7" }, calls);
			Assert.True(Broadcaster.IsRegistered("test.event"));
			// A name already registered with the parameterless signature refuses a listener of
			// another signature.
			Assert.Throws<Exception>(() => Broadcaster<int>.EnableListener("test.event", typed));

			Broadcaster.DisableListener("test.event", first);
			Broadcaster.DisableListener("test.event", second);
			Broadcaster<int>.DisableListener("test.int", typed);
			// Removing the last listener unregisters the name; sending to it afterwards neither
			// throws nor calls anything.
			Assert.False(Broadcaster.IsRegistered("test.event"));
			Assert.False(Broadcaster<int>.IsRegistered("test.int"));
			Broadcaster.SendEvent("test.event");
			Assert.Equal(3, calls.Count);
		}

		[Fact]
		public void BroadcasterRefusesWhatItCannotDeliver()
		{
			// Disabling on an unknown name throws, and so does sending with requireReceiver when
			// nobody listens.
			Assert.Throws<Exception>(() => Broadcaster.DisableListener("test.none", () => { }));
			Assert.Throws<Exception>(() => Broadcaster.SendEvent("test.none", TypeOfMessage.requireReceiver));
			Broadcaster<string>.EnableListener("test.string", s => { });
			// Sending or disabling with the parameterless signature on a name held by a string
			// listener throws.
			Assert.Throws<Exception>(() => Broadcaster.SendEvent("test.string"));
			Assert.Throws<Exception>(() => Broadcaster.DisableListener("test.string", () => { }));
			// The string listener is an anonymous lambda that cannot be passed to DisableListener,
			// so its entry is removed from the static table by hand to keep it out of later tests.
			BroadcasterInner.tableName.Remove("test.string");
		}

		[Fact]
		public void KeeperCameraSendsCameraPreRender()
		{
			int calls = 0;
			Call listener = () => calls++;
			// Each of the two frames fires one CameraPreRender event.
			Broadcaster.EnableListener("CameraPreRender", listener);
			GameObject go = new GameObject("camera");
			go.AddComponent<Camera>();
			go.AddComponent<Test_Keeper_Camera>();
			Frames(2);
			Broadcaster.DisableListener("CameraPreRender", listener);
			Assert.Equal(2, calls);
		}

		[Fact]
		public void SphereGizmoDrawsItsSphere()
		{
			GameObject go = new GameObject("gizmo");
			go.transform.position = new Vector3(1f, 2f, 3f);
			SphereGizmo gizmo = go.AddComponent<SphereGizmo>();
			// The defaults draw a solid sphere of radius 0.5. The second draw reflects the wire
			// flag and radius 2.
			Engine.DrawGizmos();
			gizmo.isWireSphere = true;
			gizmo.sphereRadius = 2f;
			Engine.DrawGizmos();
			Assert.Equal(new[] { "Gizmo sphere at (1.00, 2.00, 3.00) radius 0.5", "Gizmo wire sphere at (1.00, 2.00, 3.00) radius 2" }, Engine.Logs);
		}

		/// <summary>
		/// Atlas JSON on a 512×512 sheet: "rock" sits at x 256, y 0, size 128×64; "leaf" sits at x
		/// 0, y 256, size 256×256.
		/// </summary>
		const string Atlas = @"{ ""frames"": { ""rock"": { ""frame"": { ""x"": 256, ""y"": 0, ""w"": 128, ""h"": 64 } },
			""leaf"": { ""frame"": { ""x"": 0, ""y"": 256, ""w"": 256, ""h"": 256 } } },
			""meta"": { ""size"": { ""w"": 512, ""h"": 512 } } }";

		/// <summary>
		/// Builds a quad that uses the given shared mesh. Every field is set while the object is
		/// inactive, so all are in place when it is activated.
		/// </summary>
		static TPAtlasMesh AtlasQuad(Mesh shared)
		{
			GameObject go = new GameObject("quad");
			go.SetActive(false);
			go.AddComponent<MeshFilter>().sharedMesh = shared;
			go.AddComponent<Renderer>();
			TPAtlasMesh atlas = go.AddComponent<TPAtlasMesh>();
			atlas.originTextureName = "rock";
			atlas.tpTxt = new TextAsset(Atlas);
			atlas.vertexColor = new Color(1f, 0f, 0f, 1f);
			go.SetActive(true);
			return atlas;
		}

		[Fact]
		public void TPAtlasMeshRemapsUVsOncePerConvertedID()
		{
			// Conversion results are held in static state, so that state is cleared first.
			TPAtlasMeshConverted.Clear();
			Mesh shared = new Mesh();
			shared.name = "Quad";
			shared.vertices = new Vector3[2];
			shared.uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 1f) };

			TPAtlasMesh first = AtlasQuad(shared);
			Mesh mesh = first.GetComponent<MeshFilter>().mesh;
			// UVs map into the rock frame with v flipped: u' = (256 + 128·u)/512 and v' = 1 −
			// 64·(1 − v)/512. So (0,0) becomes (0.5, 0.875) and (1,1) becomes (0.75, 1).
			Assert.Equal(new[] { new Vector2(0.5f, 0.875f), new Vector2(0.75f, 1f) }, mesh.uv);
			Assert.Equal(new Color32(255, 0, 0, 255), mesh.colors32[1]);

			TPAtlasMesh second = AtlasQuad(shared);
			// The second quad shares the mesh and skips its own conversion, yet ends up with the
			// same UVs.
			Assert.False(second.debug_isConverted);
			Assert.Equal(mesh.uv, second.GetComponent<MeshFilter>().mesh.uv);

			first.ChangeTexture("leaf");
			// Leaf uses the same formula: (0,0) becomes (0, 1 − 512/512) = (0, 0), and (1,1)
			// becomes (256/512, 1 − 256/512) = (0.5, 0.5). The second quad keeps the rock UVs.
			Assert.Equal(new[] { new Vector2(0f, 0f), new Vector2(0.5f, 0.5f) }, first.GetComponent<MeshFilter>().mesh.uv);
			Assert.Equal(new Vector2(0.5f, 0.875f), second.GetComponent<MeshFilter>().mesh.uv[0]);
			first.SetVisible(false);
			Assert.False(first.GetComponent<Renderer>().enabled);
		}

		[Fact]
		public void FrameSpeedCallsBackOnListedFrames()
		{
			FrameSpeedScriptableObject timeline = ScriptableObject.CreateInstance<FrameSpeedScriptableObject>();
			timeline.AddData(new FrameSpeedData { name = "slow", frame = 3, frameSpeed = 0.5f });
			timeline.AddData(new FrameSpeedData { name = "fast", frame = 6, frameSpeed = 2f });
			timeline.AddData(new FrameSpeedData { name = "gone", frame = 7, frameSpeed = 9f });
			timeline.RemoveData("gone");
			List<float> speeds = new List<float>();
			// The callback sets timeScale itself. Each frame is 0.05/timeScale long, so every step
			// advances 0.05 s of scaled time. Only the two remaining entries report, in frame
			// order.
			timeline.SetOperation(true, s => { speeds.Add(s); Time.timeScale = s; });

			for (int i = 0; i < 6; ++i)
			{
				Engine.Frame(0.05f / Time.timeScale);
				timeline.Process();
			}
			Assert.Equal(new[] { 0.5f, 2f }, speeds);

			timeline.SetOperation(false);
			// Turning the timeline off puts timeScale back to 1, after the callback left it at 2.
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void TupleEqualsComparesBothFields()
		{
			Assert.True(new Tuple<int, string>(1, "a").Equals(new Tuple<int, string>(1, "a")));
			Assert.False(new Tuple<int, string>(1, "a").Equals(new Tuple<int, string>(1, "b")));
			// Equals also accepts an object argument; a mismatch in either field gives false.
			Assert.False(new Tuple<int, string>(1, "a").Equals((object)new Tuple<int, string>(2, "a")));
		}
	}
}
