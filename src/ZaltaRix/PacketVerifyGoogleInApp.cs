/*
 * Asks the server to verify a Google Play in-app purchase. Send loads the access token from
 * access_token.json.txt, packs it with the purchase fields, and posts them through the inherited
 * PacketBehaviour.Send. A zero result reports true together with the product_id the server
 * returns. Other codes and transport errors report false with null. Both the response handler and
 * the exception handler destroy the component's GameObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace ZaltaRix
{
	public class PacketVerifyGoogleInApp : PacketBehaviour
	{
		#region Constant
		
		#endregion // Constant

		#region Enum
		
		#endregion // Enum

		#region Variables

		#endregion // Variables

		#region Methods
		// Use this for initialization
		void Awake()
		{
			
		}

		// Use this for initialization
		void Start()
		{
		
		}
	
		// Update is called once per frame
		void Update()
		{
		
		}
		
		public void Send(GooglePurchaseTemplate purchase, Action<bool, string> callback)
		{
			try
			{
				// Unlike the promo code request, this file read sits inside the try, so a missing
				// token file ends in the catch below.
				string filename = Application.persistentDataPath + "/access_token.json.txt";
				string file_context;
				using (TextReader reader = new StreamReader(filename))
					file_context = reader.ReadToEnd();
				Dictionary<string, object> dic = ZaltaRix.MiniJSON.Json.Deserialize(file_context) as Dictionary<string, object>;
				string access_token = (string)dic["access_token"];

				Dictionary<string, object> two_dic = new Dictionary<string, object>();
				two_dic.Add("access_token", access_token);
				// The original purchase JSON is sent as base64 of its UTF-8 bytes, not as raw
				// text.
				two_dic.Add("base64_original_json", Convert.ToBase64String(Encoding.UTF8.GetBytes(purchase.originalJson)));
				two_dic.Add("developer_payload", purchase.developerPayload);
				two_dic.Add("order_id", purchase.orderId);
				two_dic.Add("package_name", purchase.packageName);
				two_dic.Add("product_id", purchase.SKU);
				// The purchase state is sent as the text form of its ToString result.
				two_dic.Add("purchase_state", purchase.state.ToString());
				two_dic.Add("purchase_time", purchase.time);
				two_dic.Add("purchase_token", purchase.token);
				two_dic.Add("signature", purchase.signature);
                two_dic.Add("type", "reserved");

				string end_point_api = "https://game-api.example/api/verifygoogleinapp";
				Send(end_point_api, two_dic, delegate(byte[] response_bytes, string error)
				{
					if (string.IsNullOrEmpty(error))
					{
						string response_str = Encoding.UTF8.GetString(response_bytes);
						if(string.IsNullOrEmpty(response_str) == false)
						{
							Dictionary<string, object> res_dic = ZaltaRix.MiniJSON.Json.Deserialize(response_str) as Dictionary<string, object>;
							// The product id is read from the server's response rather than from
							// purchase.SKU.
							long result = GetResponseError(res_dic);
							if (result == 0)
							{
								// On success, product_id must be present in the response and must
								// be a string, or the cast or the lookup throws.
								string google_product_id = (string)res_dic["product_id"];
								callback(true, google_product_id);
							}
							else
							{
								callback(false, null);
							}
						}
					}
					else
					{
						callback(false, null);
					}

					GameObject.Destroy(gameObject);
				});
			}
			catch (Exception)
			{
				if (callback != null)
					callback(false, null);

				GameObject.Destroy(gameObject);
			}
		}
		#endregion // Methods
	}
}
