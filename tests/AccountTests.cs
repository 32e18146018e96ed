/*
 * Exercises account-side components in a fresh scene: the temp league and stage tables, the unlock
 * notice queue that writes to a GlobalUI label, employment state and copy constructors of local
 * account data, the local and push notification wrappers, and the Everyplay recording wrapper.
 * Each test builds its own objects and advances frames with Frames so Update-driven work runs.
 * Expected values come straight from table data and label text, so a change to either shows up
 * here first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;

namespace Tests
{
	public class AccountTests : EngineTest
	{
		[Fact]
		public void TempTableManagerBuildsLeaguesAndStages()
		{
			TempTableManager tables = new GameObject("tables").AddComponent<TempTableManager>();
			Frames(1);
			// There are 60 stages over 5 leagues; league 3 holds 10 and league 4 holds 15, as
			// checked below.
			Assert.Equal(60, tables.list_table_stage.Count);
			Assert.Equal(5, tables.list_table_league.Count);
			Assert.Equal(0, tables.GetTempTableLeagueData(1).required_stage);
			// League 4 requires 10310 and league 3 has 10 stages; league 5 requires 10415 and
			// league 4 has 15. The last two digits of each requirement match the previous league's
			// stage count, and league 1 requires 0.
			Assert.Equal(10310, tables.GetTempTableLeagueData(4).required_stage);
			Assert.Equal(10415, tables.GetTempTableLeagueData(5).required_stage);
			Assert.Equal("2리그", tables.GetTempTableLeagueData(2).league_name);
			Assert.Null(tables.GetTempTableLeagueData(6));
			Assert.Equal("2리그 7스테이지", tables.GetTempTableStageData(10207).stage_name);
			// 10111 has no entry, so the lookup returns null instead of throwing.
			Assert.Null(tables.GetTempTableStageData(10111));
			Assert.Equal(15, tables.GetListTableStageForLeague(4).Count);
			Assert.Equal(10, tables.GetListTableStageForLeague(3).Count);
			// The index of 10207 is 7, which matches its last two digits.
			Assert.Equal(7, tables.GetStageIndex(10207));
		}

		[Fact]
		public void UnlockManagerShowsOneNoticeAtATimeOnceConnected()
		{
			GameObject ui = new GameObject("GlobalUI");
			UILabel label = ChildLabel(ui);
			GlobalUIAgent agent = ui.AddComponent<GlobalUIAgent>();
			UnlockManager unlock = new GameObject("unlock").AddComponent<UnlockManager>();

			// While the agent reports a connection in progress, the processed notice waits. It
			// appears one frame after on_connecting goes false.
			agent.on_connecting = true;
			unlock.OnOpenedNewLeague(2);
			Assert.True(unlock.unlocked_new_league);
			unlock.DoProcessForUnlockedNewLeague();
			// Processing clears the pending flag at once, even though nothing is shown yet.
			Assert.False(unlock.unlocked_new_league);
			Frames(2);
			Assert.Equal(string.Empty, label.text);
			agent.on_connecting = false;
			Frames(1);
			Assert.Equal("League 2", label.text);

			// A null list and an empty list both leave no player unlock pending.
			unlock.OnOpenedNewPlayer(null);
			unlock.OnOpenedNewPlayer(new List<int>());
			Assert.False(unlock.unlocked_new_player);
			unlock.OnOpenedNewPlayer(new List<int> { 5, 6 });
			unlock.DoProcessForUnlockedNewPlayer();
			// The player notices queue behind the league notice still on screen. Each
			// OnClosedUnlockPanel lets the next one show a frame later, in list order.
			Frames(2);
			Assert.Equal("League 2", label.text);
			unlock.OnClosedUnlockPanel();
			Frames(1);
			Assert.Equal("Player 5", label.text);
			unlock.OnClosedUnlockPanel();
			Frames(1);
			Assert.Equal("Player 6", label.text);
		}

		[Fact]
		public void UnlockManagerShowsTheCustomMissionMessages()
		{
			GameObject ui = new GameObject("GlobalUI");
			UILabel label = ChildLabel(ui);
			ui.AddComponent<GlobalUIAgent>();
			UnlockManager unlock = new GameObject("unlock").AddComponent<UnlockManager>();
			// Three unlocks are queued in one go. The loop below reads the label, closes the panel
			// and repeats, so notices are shown in the order they were queued.
			foreach (int stage in new[] { 10203, 10412, 10515 })
			{
				unlock.OnOpenedNewCustomMission(stage);
				unlock.DoProcessForUnlockedNewCustomMission();
			}
			Assert.False(unlock.unlocked_new_custom_mission);
			List<string> shown = new List<string>();
			for (int i = 0; i < 3; ++i)
			{
				Frames(1);
				shown.Add(label.text);
				unlock.OnClosedUnlockPanel();
			}
			Assert.Equal(new[] { "New custom mission: 2리그 3스테이지", "New custom mission: 4리그 12스테이지", "New custom mission: 5리그 15스테이지" }, shown);
		}

		[Fact]
		public void LocalAccountDataEmploysAndCopies()
		{
			TeamDoctorData doctor = new TeamDoctorData();
			doctor.OnStartEmploying();
			DateTime started = doctor.employ_start_time;
			Assert.True(doctor.on_employ);
			// OnStartEmploying stamps the current local time; the 5 s bound only checks that the
			// stamp is fresh.
			Assert.True((DateTime.Now - started).TotalSeconds < 5);
			doctor.OnEndEmploying();
			Assert.False(doctor.on_employ);
			// Ending employment clears the flag but keeps the start time.
			Assert.Equal(started, doctor.employ_start_time);

			TrainerData trainer = new TrainerData();
			trainer.OnStartEmploying();
			Assert.True(trainer.on_employ);
			trainer.OnEndEmploying();
			Assert.False(trainer.on_employ);

			// The copy constructors are checked by building from an initializer and reading back
			// every field.
			LeagueData league = new LeagueData(new LeagueData { version = 1, league_id = (KeyEnum_TableLeague)3, is_cleared = true, total_score = 40 });
			Assert.Equal(new object[] { 1, (KeyEnum_TableLeague)3, true, 40 }, new object[] { league.version, league.league_id, league.is_cleared, league.total_score });
			StageData stage = new StageData(new StageData { version = 2, stage_id = KeyEnum_TableStage.STAGE_NORMAL_10207, clear_rank = 3, max_point = 900, play_count = 4, win_count = 2 });
			Assert.Equal(new object[] { 2, KeyEnum_TableStage.STAGE_NORMAL_10207, 3, 900, 4, 2 },
				new object[] { stage.version, stage.stage_id, stage.clear_rank, stage.max_point, stage.play_count, stage.win_count });
		}

		[Fact]
		public void LocalNotificationsAreScheduledAndCancelled()
		{
			int launchId = -1;
			LocalNotificationAgent.Setup(id => launchId = id);
			// Setup calls the launch callback immediately, here with id 0.
			Assert.Equal(0, launchId);

			LocalNotificationAgent.RegistNotification((LocalNotiType)1, "Energy", "Full", 60, "icon", "bell", true);
			LocalNotificationAgent.RegistNotification((LocalNotiType)2, "Mission", "Open", 120, null, null, false);
			LocalNotificationAgent.RegistNotification((LocalNotiType)3, "Bonus", "Ready", 180, null, null, false);
			List<AndroidNotificationBuilder> pending = AndroidNotificationManager.instance.LoadPendingNotifications(false);
			AndroidNotificationBuilder first = pending[0];
			// Each notification's id is the numeric value of its LocalNotiType, and cancelling by
			// type removes the entry with that id.
			Assert.Equal(new object[] { 1, "Energy", "Full", 60, "icon" }, new object[] { first.id, first.title, first.message, first.time, first.icon });
			// Before 08:00 local time the notification is silent, has no sound and does not
			// vibrate. Otherwise it keeps the bell sound and vibrates. The expectation is computed
			// from the clock, so the test passes at any hour.
			bool night = DateTime.Now.Hour < 8;
			Assert.Equal(night, first.silent);
			Assert.Equal(night ? null : "bell", first.sound);
			Assert.Equal(!night, first.vibration);

			LocalNotificationAgent.CancelNotification((LocalNotiType)2);
			Assert.Equal(new[] { 1, 3 }, AndroidNotificationManager.instance.LoadPendingNotifications(false).ConvertAll(n => n.id));
			LocalNotificationAgent.CancelNotification((LocalNotiType)1, (LocalNotiType)3);
			Assert.Empty(AndroidNotificationManager.instance.LoadPendingNotifications(false));
		}

		[Fact]
		public void PushNotificationsReachTheCallbackOnceSetUp()
		{
			List<string> received = new List<string>();
			// This notification is delivered before Setup and never reaches the callback.
			GoogleCloudMessageService.instance.DeliverNotification("early", null, false);
			PushNotificationAgent.Setup((message, data, isActive) => received.Add(message + " " + data["reward"] + " " + isActive));
			// The data value 5L prints as "5", and isActive is passed through unchanged.
			GoogleCloudMessageService.instance.DeliverNotification("gift", new Dictionary<string, object> { { "reward", 5L } }, true);
			Assert.Equal(new[] { "gift 5 True" }, received);
		}

		[Fact]
		public void EverplayAgentRecordsOnlyInTheRightState()
		{
			// After Setup(false), StartRecording does nothing.
			EverplayAgent.Setup(false);
			EverplayAgent.StartRecording();
			Assert.False(Everyplay.IsRecording());

			EverplayAgent.Setup(true);
			// Pause before any recording and Resume while not paused are both ignored. Only a
			// Pause during recording sets the paused state.
			EverplayAgent.PauseRecording();
			Assert.False(Everyplay.IsPaused());
			EverplayAgent.StartRecording();
			Assert.True(Everyplay.IsRecording());
			EverplayAgent.ResumeRecording();
			EverplayAgent.PauseRecording();
			Assert.True(Everyplay.IsPaused());
			EverplayAgent.ResumeRecording();
			Assert.False(Everyplay.IsPaused());
			EverplayAgent.StopRecording();
			Assert.False(Everyplay.IsRecording());

			EverplayAgent.ShowMenu();
			EverplayAgent.ShowSharingMenu();
			// Each menu call leaves one log entry, in call order.
			Assert.Equal(new[] { "Everyplay.Show", "Everyplay.ShowSharingModal" }, Engine.Logs);
		}
	}
}
