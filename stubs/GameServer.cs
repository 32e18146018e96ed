// Stand-in for the game's own server, which is not rebuilt here: an in-process server registered
// with WWW for the host the packets name. It keeps accounts and promo codes in memory and answers
// JSON with "error" (0 on success). Billing answers unpaid unless a test's own call marks the
// order paid.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

public class GameServer
{
	public const string Host = "game-api.example";

	public const int ErrorMissingField = 1;
	public const int ErrorUnknownAccount = 2;
	public const int ErrorInvalidCode = 3;
	public const int ErrorUnpaid = 4;
	public const int ErrorUnknownApi = 5;

	readonly Dictionary<string, Dictionary<string, object>> accounts = new Dictionary<string, Dictionary<string, object>>();
	readonly Dictionary<string, KeyValuePair<string, int>[]> promoCodes = new Dictionary<string, KeyValuePair<string, int>[]>();
	readonly HashSet<string> paidOrders = new HashSet<string>();
	long nextAccountUid = 1;

	/// <summary>
	/// Starts a new server with no accounts and registers it for Host.
	/// </summary>
	public GameServer()
	{
		WWW.Serve(Host, Handle);
	}

	/// <summary>
	/// Gives the server a promo code, usable once, with up to five rewards.
	/// </summary>
	public void AddPromoCode(string code, params KeyValuePair<string, int>[] rewards)
	{
		promoCodes[code] = rewards;
	}

	/// <summary>
	/// Marks an order paid; only a test calls this.
	/// </summary>
	public void MarkPaid(string orderId)
	{
		paidOrders.Add(orderId);
	}

	public string Handle(string path, Dictionary<string, string> fields)
	{
		Dictionary<string, object> answer = new Dictionary<string, object>();
		answer["error"] = Answer(path, fields, answer);
		return JsonSerializer.Serialize(answer);
	}

	int Answer(string path, Dictionary<string, string> fields, Dictionary<string, object> answer)
	{
		switch (path)
		{
		case "/api/newaccount":
			if (!Has(fields, "external_type", "external_identity", "signature"))
				return ErrorMissingField;
			Dictionary<string, object> account = new Dictionary<string, object>();
			account["account_uid"] = nextAccountUid++;
			account["access_token"] = Guid.NewGuid().ToString("n");
			accounts[fields["external_type"] + ":" + fields["external_identity"]] = account;
			Copy(account, answer);
			return 0;
		case "/api/recoveryaccount":
			Dictionary<string, object> found;
			if (!Has(fields, "external_type", "external_identity"))
				return ErrorMissingField;
			if (!accounts.TryGetValue(fields["external_type"] + ":" + fields["external_identity"], out found))
				return ErrorUnknownAccount;
			Copy(found, answer);
			return 0;
		case "/api/promocode":
			KeyValuePair<string, int>[] rewards;
			if (!Has(fields, "access_token", "base64_data"))
				return ErrorMissingField;
			string code = Encoding.UTF8.GetString(Convert.FromBase64String(fields["base64_data"]));
			if (!promoCodes.TryGetValue(code, out rewards))
				return ErrorInvalidCode;
			promoCodes.Remove(code);
			for (int i = 0; i < 5; ++i)
			{
				answer["reward_item" + i] = i < rewards.Length ? rewards[i].Key : string.Empty;
				answer["reward_item_count" + i] = i < rewards.Length ? rewards[i].Value : 0;
			}
			return 0;
		case "/api/verifygoogleinapp":
			if (!Has(fields, "access_token", "order_id", "product_id"))
				return ErrorMissingField;
			if (!paidOrders.Contains(fields["order_id"]))
				return ErrorUnpaid;
			answer["product_id"] = fields["product_id"];
			return 0;
		default:
			return ErrorUnknownApi;
		}
	}

	static bool Has(Dictionary<string, string> fields, params string[] names)
	{
		foreach (string name in names)
		{
			string value;
			if (!fields.TryGetValue(name, out value) || string.IsNullOrEmpty(value))
				return false;
		}
		return true;
	}

	static void Copy(Dictionary<string, object> from, Dictionary<string, object> to)
	{
		foreach (KeyValuePair<string, object> pair in from)
			to[pair.Key] = pair.Value;
	}
}
