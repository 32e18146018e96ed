/*
 * Drives a scripted run of the in-game scene from the command line. BuildScene creates the objects
 * and wires the references that the scene's components read, and one frame is stepped before the
 * first print. Each argument then becomes a button click, an item pickup, an NPC collision or a
 * stretch of frames. After each handled step, Print writes one line with the player's animation,
 * HP, counters, gauge, buffs, game state and UI label text. The static player and label fields are
 * set by BuildScene and read by Print, so BuildScene must run first.
 */
using System;
using System.Collections.Generic;
using Syrorex.Common;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Unity's part for the in-game scene: builds what the scene file would hold, then takes each
	/// argument as one thing the engine delivers and prints the state after it.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// An argument matches here only as a whole, case-sensitive string, and a match is passed
		/// to Engine.Click, so "Run" is a click and never a time.
		/// </summary>
		static readonly string[] Buttons = { "Run", "Shoot", "Attack", "Attack Item", "Pilsal Shoot", "Tumble", "Tumble Critical" };
		/// <summary>
		/// One frame lasts 1/30 s, so a time argument of 1 steps 30 frames.
		/// </summary>
		const float FrameTime = 1f / 30f;

		static SoccerPlayer player;
		static UILabel label;

		public static void Main(string[] args)
		{
			// The start line is printed only after one frame has been stepped.
			BuildScene();
			Engine.Frame(FrameTime);
			Print("start");

			foreach (string arg in args)
			{
				ITEM_TYPE itemType;
				float seconds;
				if (Array.IndexOf(Buttons, arg) >= 0)
				{
					Engine.Click(arg);
					Engine.Frame(FrameTime);
				}
				else if (Enum.TryParse(arg, out itemType) && !char.IsDigit(arg[0]))
				{
					// Only named item types reach here. Enum.TryParse also accepts a numeric
					// string such as "3", but the digit check turns it away, so it falls through
					// and is read as seconds.
					player.gameObject.SendMessage("OnTriggerEnter", NewItem(itemType));
				}
				else if (arg == "NPC")
				{
					// Only the exact string NPC builds an NPC and delivers it to the player as a
					// collision.
					player.gameObject.SendMessage("OnCollisionEnter", new Collision(NewNpc()));
				}
				else if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
				{
					// Steps whole frames until the elapsed total reaches the requested seconds,
					// with 0.0001 of slack so float rounding adds no extra frame. For example, 0.1
					// steps 3 frames, and 0 or a negative value steps none.
					for (float t = 0f; t < seconds - 0.0001f; t += FrameTime)
						Engine.Frame(FrameTime);
				}
				else
				{
					// A skipped step prints no state line, so the output holds the start line plus
					// one line per handled argument.
					Console.WriteLine("Unknown step \"{0}\": skipped", arg);
					continue;
				}
				Print(arg);
			}
		}

		/// <summary>
		/// Builds what the in-game scene file holds and returns its player.
		/// </summary>
		public static SoccerPlayer BuildScene()
		{
			new GameObject("EffectRoot").AddComponent<EffectRoot>();

			GameObject cameraGo = new GameObject("Main Camera");
			cameraGo.tag = "MainCamera";
			Camera camera = cameraGo.AddComponent<Camera>();

			GameObject ui = new GameObject("InGameUI");
			GameObject labelGo = new GameObject("Label");
			labelGo.transform.parent = ui.transform;
			label = labelGo.AddComponent<UILabel>();
			ui.AddComponent<InGameUI>();

			GameObject playerGo = new GameObject("SoccerPlayer");
			// The player stays inactive until tm_head, renderers and the PlayerCollide link are
			// assigned. In Unity, Awake of components added to an inactive object waits for
			// activation, so they see these fields set.
			playerGo.SetActive(false);
			GameObject head = new GameObject("head");
			head.transform.parent = playerGo.transform;
			playerGo.AddComponent<Animation>();
			Renderer renderer = playerGo.AddComponent<Renderer>();
			player = playerGo.AddComponent<SoccerPlayer>();
			player.tm_head = head.transform;
			player.renderers = new[] { renderer };
			playerGo.AddComponent<PlayerCollide>().player = player;
			playerGo.SetActive(true);

			// InGameUI.Refresh reads the player's data through this CurPC.
			new GameObject("InGameMain").AddComponent<InGameMain>().CurPC = player;
			new GameObject("Fx_Test_Main").AddComponent<Fx_Test_Main>().camera_player_follow = camera;
			return player;
		}

		/// <summary>
		/// Returns the Collider of a child object that carries the ItemCollide. That ItemCollide
		/// points back at the parent, whose BaseBehaviour is switched to operating.
		/// </summary>
		public static Collider NewItem(ITEM_TYPE itemType)
		{
			GameObject itemGo = new GameObject("Item_" + itemType);
			BaseBehaviour item = itemGo.AddComponent<BaseBehaviour>();
			item.SetOperation(true);
			GameObject collideGo = new GameObject("Collide");
			collideGo.transform.parent = itemGo.transform;
			ItemCollide collide = collideGo.AddComponent<ItemCollide>();
			collide.itemType = itemType;
			collide.parentBaseBehavior = item;
			return collideGo.AddComponent<Collider>();
		}

		/// <summary>
		/// Puts the Animation, Collider, Npc and NpcCollide on one object, which is where
		/// Npc.SetColliderEnable looks for the Collider.
		/// </summary>
		public static GameObject NewNpc()
		{
			GameObject npcGo = new GameObject("Npc");
			npcGo.AddComponent<Animation>();
			npcGo.AddComponent<Collider>();
			Npc npc = npcGo.AddComponent<Npc>();
			npc.SetOperation(true);
			npcGo.AddComponent<NpcCollide>().npc = npc;
			return npcGo;
		}

		static void Print(string step)
		{
			List<string> buffs = new List<string>();
			// Buffs are listed in BUFF_STATE value order and joined with commas, or shown as
			// "none" when the player holds none.
			foreach (BUFF_STATE buff in Enum.GetValues(typeof(BUFF_STATE)))
			{
				if (player.IsBuff(buff))
					buffs.Add(buff.ToString());
			}
			SoccerPlayerData data = player.GetData();
			Console.WriteLine("[{0}] ani={1} HP={2}/{3} coins={4} stars={5}/{6}/{7} gauge={8:F2} buffs={9} state={10} ui=\"{11}\"",
				step, player.AnimationRef.playing, data.HP, data.MaxHP, InGameCalc.CoinCount,
				InGameCalc.Star_1_Count, InGameCalc.Star_2_Count, InGameCalc.Star_3_Count, InGameCalc.Cur_Pilsal_Gauge,
				buffs.Count > 0 ? string.Join(",", buffs) : "none", InGameMain.Inst.CurState, label.text);
		}
	}
}
