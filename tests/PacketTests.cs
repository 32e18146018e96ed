/*
 * Sends each packet component through a fake web layer to an in-process game server, or to a fixed
 * reply, or to no server at all. A test adds the packet to a new GameObject and calls Send with a
 * callback. It then advances one frame so the request can finish, and checks the callback values,
 * the posted fields and the files under a per-instance temporary data folder. Within one test,
 * accounts, promo codes and paid orders made by earlier sends stay in the shared server, so the
 * order of the sends matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using ZaltaRix;

namespace Tests
{
	public class PacketTests : EngineTest
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so each test starts with its own empty
		/// server.
		/// </summary>
		readonly GameServer server = new GameServer();

		public PacketTests()
		{
			// A fresh folder per instance keeps auth and access token files from leaking between
			// tests; the "n" Guid format gives 32 hex digits with no dashes.
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "packet-tests-" + Guid.NewGuid().ToString("n"));
		}

		/// <summary>
		/// The new-account and recovery tests check that an auth file appears here and what token
		/// it holds.
		/// </summary>
		static string AuthFile { get { return Path.Combine(Application.persistentDataPath, "auth.json.txt"); } }

		static T Packet<T>() where T : PacketBehaviour, new()
		{
			// Naming the GameObject after the component type, for example PacketNewAccount, makes
			// it easy to identify.
			return new GameObject(typeof(T).Name).AddComponent<T>();
		}

		static void WriteAccessToken()
		{
			// Stores a one-key JSON token file before the promo code and in-app sends.
			File.WriteAllText(Path.Combine(Application.persistentDataPath, "access_token.json.txt"), "{\"access_token\": \"token-1\"}");
		}

		[Fact]
		public void NewAccountSignsALocalIdentityAndKeepsTheAnswer()
		{
			Dictionary<string, string> posted = null;
			// Wrapping the server's handler captures the form fields, so the test can inspect what
			// the packet posted.
			WWW.Serve(GameServer.Host, (path, fields) => { posted = fields; return server.Handle(path, fields); });
			PacketNewAccount packet = Packet<PacketNewAccount>();
			bool success = false;
			Dictionary<string, object> answer = null;
			// A null id gives the local identity path, which the posted external_type of "local"
			// confirms.
			packet.Send(null, (s, dic) => { success = s; answer = dic; });
			Frames(1);

			Assert.True(success);
			Assert.Equal(0L, answer["error"]);
			Assert.Equal(1L, answer["account_uid"]);
			Assert.Equal("local", posted["external_type"]);
			// The identity must be 32 lowercase hex digits, and the signature must decode from
			// Base64 to exactly 64 bytes.
			Assert.Matches("^[0-9a-f]{32}$", posted["external_identity"]);
			Assert.Equal(64, Convert.FromBase64String(posted["signature"]).Length);
			// The token in the server's answer must match the one persisted to the auth file.
			Assert.Equal(answer["access_token"], ((Dictionary<string, object>)ZaltaRix.MiniJSON.Json.Deserialize(File.ReadAllText(AuthFile)))["access_token"]);
			// After replying, the packet is destroyed, and a destroyed Unity object compares equal
			// to null.
			Assert.True(packet == null);
		}

		[Fact]
		public void NewAccountReportsErrorsAndMissingServers()
		{
			// A nonzero error still reaches the callback as the answer, but it counts as failure
			// and writes no auth file.
			WWW.Serve(GameServer.Host, (path, fields) => "{\"error\": 9}");
			bool success = true;
			Dictionary<string, object> answer = null;
			Packet<PacketNewAccount>().Send("gp-1", (s, dic) => { success = s; answer = dic; });
			Frames(1);
			Assert.False(success);
			Assert.Equal(9L, answer["error"]);
			Assert.False(File.Exists(AuthFile));

			// With no handler for the host, the callback gets false and a null answer.
			WWW.Serve(GameServer.Host, null);
			success = true;
			Packet<PacketNewAccount>().Send("gp-1", (s, dic) => { success = s; answer = dic; });
			Frames(1);
			Assert.False(success);
			Assert.Null(answer);
		}

		[Fact]
		public void RecoveryAccountFindsTheAccountMadeBefore()
		{
			Dictionary<string, object> made = null;
			Packet<PacketNewAccount>().Send("gp-7", (s, dic) => made = dic);
			Frames(1);
			// Deleting the auth file makes the recovery send write it again.
			File.Delete(AuthFile);

			bool success = false;
			Dictionary<string, object> answer = null;
			Packet<PacketRecoveryAccount>().Send("gp-7", (s, dic) => { success = s; answer = dic; });
			Frames(1);
			Assert.True(success);
			Assert.Equal(made["account_uid"], answer["account_uid"]);
			Assert.True(File.Exists(AuthFile));

			// An identity with no account makes recovery fail.
			Packet<PacketRecoveryAccount>().Send("gp-8", (s, dic) => success = s);
			Frames(1);
			Assert.False(success);
		}

		[Fact]
		public void PromoCodeGivesItsRewardsOnce()
		{
			WriteAccessToken();
			server.AddPromoCode("WELCOME", new KeyValuePair<string, int>("coin", 100), new KeyValuePair<string, int>("energy", 5));
			// Starting at -2, a value no reply gives, proves the callback ran.
			int result = -2;
			List<KeyValuePair<string, int>> rewards = null;
			Action<int, List<KeyValuePair<string, int>>> callback = (r, list) => { result = r; rewards = list; };

			Packet<PacketPromoCode>().Send("WELCOME", callback);
			Frames(1);
			Assert.Equal(0, result);
			Assert.Equal(new[] { new KeyValuePair<string, int>("coin", 100), new KeyValuePair<string, int>("energy", 5) }, rewards);

			// Reusing the code gives ErrorInvalidCode and null rewards, so each code pays out
			// once.
			Packet<PacketPromoCode>().Send("WELCOME", callback);
			Frames(1);
			Assert.Equal(GameServer.ErrorInvalidCode, result);
			Assert.Null(rewards);

			// Without a server, the promo callback gets -1.
			WWW.Serve(GameServer.Host, null);
			Packet<PacketPromoCode>().Send("OTHER", callback);
			Frames(1);
			Assert.Equal(-1, result);
		}

		[Fact]
		public void VerifyInAppAnswersUnpaidUnlessTheOrderIsMarkedPaid()
		{
			WriteAccessToken();
			GooglePurchaseTemplate purchase = new GooglePurchaseTemplate { orderId = "order-1", SKU = "gem_pack", originalJson = "{}", packageName = "game", token = "t", signature = "s", developerPayload = "p" };
			// Starting at true lets the false assertion prove the callback set it.
			bool paid = true;
			string productId = null;
			Packet<PacketVerifyGoogleInApp>().Send(purchase, (p, id) => { paid = p; productId = id; });
			Frames(1);
			Assert.False(paid);
			Assert.Null(productId);

			// After the order is marked paid, the same purchase reports paid with its SKU as the
			// product id.
			server.MarkPaid("order-1");
			Packet<PacketVerifyGoogleInApp>().Send(purchase, (p, id) => { paid = p; productId = id; });
			Frames(1);
			Assert.True(paid);
			Assert.Equal("gem_pack", productId);
		}

		[Fact]
		public void MiniJsonGivesPlainValuesAndNullForNonJson()
		{
			Dictionary<string, object> dic = (Dictionary<string, object>)ZaltaRix.MiniJSON.Json.Deserialize("{\"a\": [1, 2.5, \"x\", true, null]}");
			// Integers come back as long, decimals as double, and JSON null as null.
			Assert.Equal(new object[] { 1L, 2.5, "x", true, null }, (List<object>)dic["a"]);
			Assert.Null(ZaltaRix.MiniJSON.Json.Deserialize("not json"));
			// GetResponseError gives -1 both for a null answer and for a dictionary with no error
			// key.
			Assert.Equal(-1L, PacketBehaviour.GetResponseError(null));
			Assert.Equal(-1L, PacketBehaviour.GetResponseError(dic));
		}
	}
}
