/*
 * Plays a soccer player through a scene built by Program.BuildScene. Contacts are driven by
 * sending OnCollisionEnter and OnTriggerEnter messages, and buffs are timed with 1/30 s frames.
 * The constructor resets the static InGameCalc counters and settings, which outlive each test
 * instance, then runs one frame so the scene starts. Tests cover buff timing and reapply rules,
 * invincibility flashing, when contacts are ignored, shields, NPC and item contacts, gauge
 * filling, the Fx test scenes and the console entry point.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class InGameTests : EngineTest
	{
		readonly SoccerPlayer player;

		public InGameTests()
		{
			// Static counters and modes carry over between tests, so each test starts from zero
			// with no trainer or doctor.
			InGameCalc.PlayerRunSpeed = 0f;
			InGameCalc.Trainer_Type = TRAINER_TYPE.NONE;
			InGameCalc.Doctor_Type = DOCTOR_TYPE.NONE;
			InGameCalc.Star_1_Count = InGameCalc.Star_2_Count = InGameCalc.Star_3_Count = InGameCalc.CoinCount = 0;
			InGameCalc.Cur_Pilsal_Gauge = InGameCalc.Cur_Rush_Gauge = 0f;
			InGameCalc.WinningPoint = InGameCalc.TutorialStage = 0;
			player = Program.BuildScene();
			Frames(1);
		}

		/// <summary>
		/// Delivers a collision with the NPC to the player by message.
		/// </summary>
		void Hit(GameObject npc)
		{
			player.gameObject.SendMessage("OnCollisionEnter", new Collision(npc));
		}

		/// <summary>
		/// Creates an item of the given type and reports it to the player as a trigger contact. The
		/// collider is returned so the test can check the item.
		/// </summary>
		Collider Pick(ITEM_TYPE itemType)
		{
			Collider item = Program.NewItem(itemType);
			player.gameObject.SendMessage("OnTriggerEnter", item);
			return item;
		}

		[Fact]
		public void MagnetBuffLastsItsTimeThenStopsItsParticle()
		{
			player.AddBuff(BUFF_STATE.MAGNET, 1f);
			ParticleElement fx = player.tm_head.GetComponentInChildren<ParticleElement>();
			Assert.Equal("fx_item_magnet", fx.name);
			// 27 frames is 0.9 s, still inside the 1 s buff. 33 frames is 1.1 s, past it, and the
			// particle is deactivated.
			Frames(27);
			Assert.True(player.IsBuff(BUFF_STATE.MAGNET));
			Frames(6);
			Assert.False(player.IsBuff(BUFF_STATE.MAGNET));
			Assert.False(fx.gameObject.activeSelf);
		}

		[Fact]
		public void MagnetReapplyKeepsTheLongerTimeAndTheTrainerAddsTwoSeconds()
		{
			player.AddBuff(BUFF_STATE.MAGNET, 3f);
			// After 1 s the buff has 2 s left. Reapplying 1.5 s keeps the longer 2 s, with one
			// particle. The buff holds at 2.9 s in total and is gone by 3.1 s.
			Frames(30);
			player.AddBuff(BUFF_STATE.MAGNET, 1.5f);
			Assert.Single(player.tm_head.GetComponentsInChildren<ParticleElement>());
			Frames(57);
			Assert.True(player.IsBuff(BUFF_STATE.MAGNET));
			Frames(6);
			Assert.False(player.IsBuff(BUFF_STATE.MAGNET));
			Assert.Empty(player.tm_head.GetComponentsInChildren<ParticleElement>());

			player.AddBuff(BUFF_STATE.MAGNET, 3f);
			Frames(30);
			// Here 2.5 s beats the remaining 2 s. The buff is still on 2.4 s later (72 frames) and
			// off by 2.6 s.
			player.AddBuff(BUFF_STATE.MAGNET, 2.5f);
			Frames(72);
			Assert.True(player.IsBuff(BUFF_STATE.MAGNET));
			Frames(6);
			Assert.False(player.IsBuff(BUFF_STATE.MAGNET));

			// This trainer adds 2 s, so a 1 s buff lasts 3 s: still on at 2.8 s (84 frames), off
			// by 3.1 s (93 frames).
			InGameCalc.Trainer_Type = TRAINER_TYPE.MUJEOK_MAGNET_TIME_ADDED;
			player.AddBuff(BUFF_STATE.MAGNET, 1f);
			Frames(84);
			Assert.True(player.IsBuff(BUFF_STATE.MAGNET));
			Frames(9);
			Assert.False(player.IsBuff(BUFF_STATE.MAGNET));
		}

		[Fact]
		public void InvincibilityFlashesFasterThenTurnsWhite()
		{
			player.AddBuff(BUFF_STATE.INVINCIBILITY, 2f);
			int early = 0, late = 0;
			// 58 frames is about 1.93 s of a 2 s buff. Red stays within 1 to 3; more frames sit at
			// exactly 1 in the second half, so the flashing speeds up toward the end.
			for (int i = 0; i < 58; ++i)
			{
				Frames(1);
				Color c = player.renderers[0].material.GetColor("_Color");
				Assert.InRange(c.r, 1f, 3f);
				if (c.r == 1f)
				{
					if (i < 29)
						early++;
					else
						late++;
				}
			}
			Assert.True(player.IsBuff(BUFF_STATE.INVINCIBILITY));
			Assert.True(late > early);
			Frames(3);
			Assert.False(player.IsBuff(BUFF_STATE.INVINCIBILITY));
			// Once the buff ends, the colour is white again.
			Assert.Equal(Color.white, player.renderers[0].material.GetColor("_Color"));
		}

		[Fact]
		public void ContactsAreIgnoredUnlessOperatingAndRunning()
		{
			// With operation off, a hit changes nothing: HP stays 3 and the NPC keeps its
			// collider.
			player.SetOperation(false);
			GameObject npc = Program.NewNpc();
			Hit(npc);
			Assert.Equal(3, player.GetData().HP);
			Assert.True(npc.GetComponent<Collider>().enabled);

			player.SetOperation(true);
			// In PASS state, both the item and the NPC contact are ignored.
			InGameMain.Inst.ChangeState(GAME_STATE_TYPE.PASS);
			Pick(ITEM_TYPE.COIN);
			Hit(npc);
			Assert.Equal(0, InGameCalc.CoinCount);
			Assert.True(npc.GetComponent<Collider>().enabled);
		}

		[Fact]
		public void ShieldAndInvincibilityProtectThePlayer()
		{
			// The first hit uses up the shield doctor and grants invincibility with the guard
			// effect instead of damage.
			InGameCalc.Doctor_Type = DOCTOR_TYPE.SHIELD;
			GameObject first = Program.NewNpc();
			Hit(first);
			Assert.Equal(DOCTOR_TYPE.NONE, InGameCalc.Doctor_Type);
			Assert.True(player.IsBuff(BUFF_STATE.INVINCIBILITY));
			Assert.Equal("fx_game_skill_guard", player.tm_head.GetComponentInChildren<ParticleElement>().name);
			Assert.True(first.GetComponent<Collider>().enabled);

			GameObject second = Program.NewNpc();
			// A hit while invincible knocks the NPC down and disables its collider, at no HP cost.
			Hit(second);
			Assert.False(second.GetComponent<Collider>().enabled);
			Assert.True(second.GetComponent<Animation>().IsPlaying("tumble"));
			Assert.Equal(3, player.GetData().HP);
		}

		[Fact]
		public void NpcContactTumblesTheNpcOnAttackAndHurtsThePlayerUnlessShooting()
		{
			// The player's current clip decides the outcome. During attack the NPC tumbles. During
			// shoot the player passes through: the NPC's collider is disabled, with no tumble and
			// no damage.
			player.ChangeAniState("attack", true, false);
			GameObject attacked = Program.NewNpc();
			Hit(attacked);
			Assert.True(attacked.GetComponent<Animation>().IsPlaying("tumble"));

			player.ChangeAniState("shoot", true, false);
			GameObject passed = Program.NewNpc();
			Hit(passed);
			Assert.False(passed.GetComponent<Collider>().enabled);
			Assert.False(passed.GetComponent<Animation>().IsPlaying("tumble"));
			Assert.Equal(3, player.GetData().HP);

			// In run, with a GET_DAMAGE fail condition, a hit costs 1 HP and tumbles the player.
			// It also fails the mission, logs the hit and resets the no-damage bonus timer that
			// had been accumulating.
			InGameMain.Inst.CustomMission.failType = CUSTOM_MISSION_FAIL_TYPE.GET_DAMAGE;
			player.ChangeAniState("run", true, false);
			Frames(10);
			Assert.True(InGameMain.Inst.gsRun.noDamageBonus.timeAccum > 0f);
			Hit(Program.NewNpc());
			Assert.Equal(2, player.GetData().HP);
			Assert.True(player.AnimationRef.IsPlaying("tumble"));
			Assert.Contains("GoogleAnalytics InGameAction_Hit NORMAL", Engine.Logs);
			Assert.True(InGameMain.Inst.CustomMission.isFailed);
			Assert.Equal(0f, InGameMain.Inst.gsRun.noDamageBonus.timeAccum);
			Assert.StartsWith("HP 2/3", InGameUI.Inst.GetComponentInChildren<UILabel>().text);
		}

		[Fact]
		public void ItemContactsApplyTheirPickups()
		{
			InGameMain.Inst.CustomMission.succType = CUSTOM_MISSION_SUCC_TYPE.GET_COIN;
			InGameMain.Inst.CustomMission.succGoal = 1f;
			// A single coin meets the goal of 1. It also switches the item's behaviour off, plays
			// the coin sound and updates the HUD line.
			Collider coin = Pick(ITEM_TYPE.COIN);
			Assert.Equal(1, InGameCalc.CoinCount);
			Assert.True(InGameMain.Inst.CustomMission.isSucceeded);
			Assert.False(coin.GetComponent<ItemCollide>().parentBaseBehavior.IsOperation);
			Assert.Contains("AudioController.Play soccer_get_coin", Engine.Logs);
			Assert.Equal("HP 3/3 COIN 1 STAR 0/0/0 GAUGE 0.00", InGameUI.Inst.GetComponentInChildren<UILabel>().text);

			Pick(ITEM_TYPE.STAR1);
			Pick(ITEM_TYPE.STAR2);
			Pick(ITEM_TYPE.STAR3);
			Assert.Equal(new[] { 1, 1, 1 }, new[] { InGameCalc.Star_1_Count, InGameCalc.Star_2_Count, InGameCalc.Star_3_Count });
			// One star of each kind leaves the pilsal gauge at 0.6, the rush gauge at 0.3 and the
			// winning point at 6.
			Assert.Equal(0.6f, InGameCalc.Cur_Pilsal_Gauge, 4);
			Assert.Equal(0.3f, InGameCalc.Cur_Rush_Gauge, 4);
			Assert.Equal(6, InGameCalc.WinningPoint);
			Assert.Contains("GoogleAnalytics InGameAction_GetStarPoint 2", Engine.Logs);

			Pick(ITEM_TYPE.ATTACK);
			Assert.Equal(1, player.availableAttackCount);

			// Two hearts after a tumble leave HP at its maximum of 3.
			player.Tumble();
			Pick(ITEM_TYPE.HEART);
			Pick(ITEM_TYPE.HEART);
			Assert.Equal(3, player.GetData().HP);

			Pick(ITEM_TYPE.MAGNET);
			Assert.True(player.IsBuff(BUFF_STATE.MAGNET));

			// The PASS item switches the game to PASS state and makes the player invincible.
			Pick(ITEM_TYPE.PASS);
			Assert.Equal(GAME_STATE_TYPE.PASS, InGameMain.Inst.CurState);
			Assert.True(player.IsBuff(BUFF_STATE.INVINCIBILITY));
			Assert.Contains("GoogleAnalytics InGameAction_GetItem PASS", Engine.Logs);
		}

		[Fact]
		public void StarsFillTheGaugesUpToFullAndStartTheTutorialShoot()
		{
			// At tutorial stage 2, a STAR1 from gauges of 0.8 and 0.95 fills neither, so the state
			// stays RUN. STAR3 then fills both, capped at 1, and starts the tutorial pilsal shoot.
			InGameCalc.TutorialStage = 2;
			InGameCalc.Cur_Pilsal_Gauge = 0.8f;
			InGameCalc.Cur_Rush_Gauge = 0.95f;
			Pick(ITEM_TYPE.STAR1);
			Assert.Equal(GAME_STATE_TYPE.RUN, InGameMain.Inst.CurState);
			Pick(ITEM_TYPE.STAR3);
			Assert.Equal(1f, InGameCalc.Cur_Pilsal_Gauge);
			Assert.Equal(1f, InGameCalc.Cur_Rush_Gauge);
			Assert.Equal(GAME_STATE_TYPE.TUTORIAL_PILSAL_SHOOT, InGameMain.Inst.CurState);
		}

		[Fact]
		public void FxTestSceneRunsThePlayerAndItsButtons()
		{
			// The scene starts the player running at speed 7.
			Assert.Equal(7f, InGameCalc.PlayerRunSpeed);
			Assert.True(player.IsOperation);
			Assert.True(player.AnimationRef.IsPlaying("run"));

			string[][] buttons = {
				new[] { "Shoot", "shoot" }, new[] { "Attack", "attack" }, new[] { "Attack Item", "attack_item" },
				new[] { "Pilsal Shoot", "ultra" }, new[] { "Tumble", "tumble" }, new[] { "Tumble Critical", "tumble1" }, new[] { "Run", "run" } };
			// Each labelled button switches the player to its clip one frame after the click.
			foreach (string[] button in buttons)
			{
				Engine.Click(button[0]);
				Frames(1);
				Assert.Equal(button[1], player.AnimationRef.playing);
			}

			player.transform.position = new Vector3(1f, 0f, 10f);
			Frames(1);
			// The camera follows at an offset of (0, 4.2, −7): a player at (1, 0, 10) puts it at
			// (1, 4.2, 3).
			Assert.Equal(new Vector3(1f, 4.2f, 3f), GameObject.FindWithTag("MainCamera").transform.position);
		}

		[Fact]
		public void FxTestSceneWithOnlyAnNpcPlaysItsClips()
		{
			// Clears the scene the constructor built, leaving only the NPC and the Fx main object.
			Engine.Clear();
			GameObject npcGo = new GameObject("Npc");
			Animation animation = npcGo.AddComponent<Animation>();
			Npc npc = npcGo.AddComponent<Npc>();
			new GameObject("Fx_Test_Main").AddComponent<Fx_Test_Main>();
			Frames(1);
			Assert.True(npc.IsOperation);
			// The NPC is set operating and turned to yaw 180.
			Assert.Equal(new Vector3(0f, 180f, 0f), npc.transform.eulerAngles);

			string[][] buttons = {
				new[] { "Run", "run" }, new[] { "Tackle", "attack_foot" }, new[] { "Shoulder", "attack_shoulder" },
				new[] { "Jump", "attack_jump" }, new[] { "Tumble", "tumble" } };
			foreach (string[] button in buttons)
			{
				Engine.Click(button[0]);
				Frames(1);
				Assert.Equal(button[1], animation.playing);
			}
		}

		[Fact]
		public void TheStartPrintsOneStateLinePerStep()
		{
			Engine.Clear();
			// Console output is captured here and restored in finally, so an exception inside Main
			// cannot leave later tests writing into this buffer.
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				// Each argument is one step. Recognised steps print a state line, and the unknown
				// step is reported and skipped.
				Program.Main(new[] { "Shoot", "COIN", "bogus", "NPC", "1" });
			}
			finally
			{
				Console.SetOut(console);
			}
			string text = output.ToString();
			Assert.Contains("[Shoot] ani=shoot HP=3/3", text);
			Assert.Contains("[COIN] ani=shoot HP=3/3 coins=1", text);
			Assert.Contains("Unknown step \"bogus\": skipped", text);
			Assert.Contains("[NPC] ani=shoot HP=3/3", text);
			Assert.Contains("[1] ani=shoot", text);
		}
	}
}
