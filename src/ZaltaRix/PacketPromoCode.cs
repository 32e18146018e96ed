/*
 * Redeems a promo code with the server. Send reads the access token from access_token.json.txt,
 * base64-encodes the UTF-8 code, and posts both through the inherited PacketBehaviour.Send. On a
 * zero result the response handler builds a list of up to five rewards from the numbered keys.
 * Other codes are passed on with a null list, and -1 is reported for a transport error or an empty
 * body. After that the handler destroys the component's GameObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace ZaltaRix
{
	public class PacketPromoCode : PacketBehaviour
	{
		#region Constant
		
		#endregion // Constant

		#region Enum
		
		#endregion // Enum

		#region Variables

		#endregion // Variables

		#region Methods
		// Use this for initialization
		void Start()
		{
		
		}
	
		// Update is called once per frame
		void Update()
		{
		
		}
		
		public void Send(string promo_code, Action<int, List<KeyValuePair<string, int>>> callback)
		{
			// No try surrounds this read. If the file is missing or has no access_token, an
			// exception goes to the caller before any request is sent.
			string filename = Application.persistentDataPath + "/access_token.json.txt";
			string file_context;
			using (TextReader reader = new StreamReader(filename))
				file_context = reader.ReadToEnd();
			Dictionary<string, object> dic = ZaltaRix.MiniJSON.Json.Deserialize(file_context) as Dictionary<string, object>;
			string access_token = (string)dic["access_token"];

			// The code is sent as base64 of its UTF-8 bytes, so "ABC" becomes "QUJD".
			byte[] data = Encoding.UTF8.GetBytes(promo_code);
			string base64_data = Convert.ToBase64String(data);

			Dictionary<string, object> two_dic = new Dictionary<string, object>();
			two_dic.Add("access_token", access_token);
			two_dic.Add("base64_data", base64_data);

			string end_point_api = "https://game-api.example/api/promocode";
			Send(end_point_api, two_dic, delegate(byte[] response_bytes, string error)
			{
				if (string.IsNullOrEmpty(error))
				{
					string response_str = Encoding.UTF8.GetString(response_bytes);
					if (!string.IsNullOrEmpty(response_str))
					{
						Dictionary<string, object> res_dic = ZaltaRix.MiniJSON.Json.Deserialize(response_str) as Dictionary<string, object>;
						// The code from GetResponseError is narrowed to int, because the callback
						// takes an int.
						int result = (int)GetResponseError(res_dic);
						if (result == 0)
						{
							List<KeyValuePair<string, int>> reward_list = new List<KeyValuePair<string, int>>();
							// Each of the five slots is read separately. A slot whose name is
							// empty or not a string is skipped, so filled slots 0 and 2 give a
							// two-entry list in slot order. Every reward_itemN key must be
							// present, because indexing a missing key throws.
							if (!string.IsNullOrEmpty(res_dic["reward_item0"] as string))
							{
								// The count is unboxed as long and then narrowed to int, so the
								// stored value must be a long.
								KeyValuePair<string, int> reward = new KeyValuePair<string, int>(res_dic["reward_item0"] as string, (int)((long)res_dic["reward_item_count0"]));
								reward_list.Add(reward);
							}

							if (!string.IsNullOrEmpty(res_dic["reward_item1"] as string))
							{
								KeyValuePair<string, int> reward = new KeyValuePair<string, int>(res_dic["reward_item1"] as string, (int)((long)res_dic["reward_item_count1"]));
								reward_list.Add(reward);
							}

							if (!string.IsNullOrEmpty(res_dic["reward_item2"] as string))
							{
								KeyValuePair<string, int> reward = new KeyValuePair<string, int>(res_dic["reward_item2"] as string, (int)((long)res_dic["reward_item_count2"]));
								reward_list.Add(reward);
							}

							if (!string.IsNullOrEmpty(res_dic["reward_item3"] as string))
							{
								KeyValuePair<string, int> reward = new KeyValuePair<string, int>(res_dic["reward_item3"] as string, (int)((long)res_dic["reward_item_count3"]));
								reward_list.Add(reward);
							}

							if (!string.IsNullOrEmpty(res_dic["reward_item4"] as string))
							{
								KeyValuePair<string, int> reward = new KeyValuePair<string, int>(res_dic["reward_item4"] as string, (int)((long)res_dic["reward_item_count4"]));
								reward_list.Add(reward);
							}

							callback(result, reward_list);
						}
						else
						{
							callback(result, null);
						}
					}
					else
					{
						// -1 is reported for both an empty body and a transport error, so the
						// caller cannot tell the two apart.
						callback(-1, null);
					}
				}
				else
				{
					// The transport error text is logged before the same -1 result is reported.
					Debug.Log(error);
					callback(-1, null);
				}

				GameObject.Destroy(gameObject);
			});
		}	
		#endregion // Methods
	}
}
