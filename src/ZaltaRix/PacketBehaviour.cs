using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZaltaRix
{
	/// <summary>
	/// Posts a packet's fields to the game server and hands the answer back.
	/// </summary>
	public class PacketBehaviour : MonoBehaviour
	{
		#region Methods
		public void Send(string url, Dictionary<string, object> fields, Action<byte[], string> callback)
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, object> field in fields)
				form.AddField(field.Key, Convert.ToString(field.Value));

			StartCoroutine(Post(url, form, callback));
		}

		IEnumerator Post(string url, WWWForm form, Action<byte[], string> callback)
		{
			WWW www = new WWW(url, form);
			yield return www;

			callback(www.bytes, www.error);
		}

		/// <summary>
		/// The response's "error" code, 0 on success; -1 when there is no response or no code.
		/// </summary>
		public static long GetResponseError(Dictionary<string, object> dic)
		{
			object error;
			if (dic == null || !dic.TryGetValue("error", out error) || error == null)
				return -1;

			return Convert.ToInt64(error);
		}
		#endregion // Methods
	}
}
