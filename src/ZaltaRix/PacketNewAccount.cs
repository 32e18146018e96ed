/*
 * Creates a game account on the server. With a Google Play player id, Send sends that id as a
 * google_play_game identity; without one it generates a random local GUID. It signs the type and
 * identity with an RSA-encrypted SHA-1 hash and posts three fields through the inherited
 * PacketBehaviour.Send. A zero result code writes the raw response to auth.json.txt before
 * reporting success. Both the response handler and the exception handler destroy this component's
 * GameObject, so one instance serves one request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace ZaltaRix
{
	public class PacketNewAccount : PacketBehaviour
	{
		#region Constant
		
		#endregion // Constant

		#region Enum
		
		#endregion // Enum

		#region Variables

		#endregion // Variables

		#region Methods
		public delegate void ResponseCallback(bool is_success, Dictionary<string, object> dic);

		public void Send(string gp_player_id, ResponseCallback callback)
		{
			try
			{
				string external_type = (gp_player_id == null) ? "local" : "google_play_game";
				// The "n" format gives 32 hex digits with no hyphens.
				string external_identity = (gp_player_id == null) ? System.Guid.NewGuid().ToString("n") : gp_player_id;

				// A 512-bit RSA provider is loaded from an embedded key blob.
				RSACryptoServiceProvider csp = new RSACryptoServiceProvider(512);
				csp.ImportCspBlob(Convert.FromBase64String("BgIAAACkAABSU0ExAAIAAAEAAQDfyzNQHyJYBs60lUmn6z8C1HmSA7+rYLHUlvcxkF3Cl5OFtEbCCEcZ3q2c3vdV8l0vPt/B3vK88HZZd2UmIPax"));
				// The hashed string is the type followed by the identity, for example "local" plus
				// the GUID. Passing true selects OAEP padding.
				byte[] encryptedData = csp.Encrypt(new SHA1CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(external_type + external_identity)), true);
				string enc_str = Convert.ToBase64String(encryptedData);

				Dictionary<string, object> dic = new Dictionary<string, object>();
				dic.Add("external_type", external_type);
				dic.Add("external_identity", external_identity);
				dic.Add("signature", enc_str);

				string end_point_api = "https://game-api.example/api/newaccount";
				Send(end_point_api, dic, delegate(byte[] response_bytes, string error)
				{
					if (string.IsNullOrEmpty(error))
					{
						string response_str = Encoding.UTF8.GetString(response_bytes);
						Dictionary<string, object> dic2 = ZaltaRix.MiniJSON.Json.Deserialize(response_str) as Dictionary<string, object>;
						// Only a result of 0 counts as success. Any other code still passes the
						// parsed dictionary to the callback so the caller can inspect it.
						long result = GetResponseError(dic2);
						if (result == 0)
						{
							// 더 이상 LauncherScene Start()가 아닌 타이틀신 Start()에서 넣어서는 사용처리할 수 없다.
							// Core에서 쓸 수 있도록 현재로선 여기가 최선이다. 즉, 로컬파일이 바로 생성되는 이곳.
							string filename = Application.persistentDataPath + "/auth.json.txt";
							// FileMode.Create replaces any existing auth file, so only the latest
							// response is kept.
							using (TextWriter writer = new StreamWriter(File.Open(filename, FileMode.Create)))
							{
								writer.Write(response_str);
								writer.Flush();
							}

							if (callback != null)
								callback(true, dic2);
						}
						else
						{
							if (callback != null)
								callback(false, dic2);
						}
					}
					else
					{
						// A transport error reports failure with a null dictionary.
						if (callback != null)
							callback(false, null);
					}

					GameObject.Destroy(gameObject);
				});
			}
			catch (Exception)
			{
				// This catch covers building the request and the synchronous part of the inherited
				// Send. Here too the callback gets failure with null.
				if (callback != null)
					callback(false, null);

				GameObject.Destroy(gameObject);
			}
		}
		#endregion // Methods
	}
}
