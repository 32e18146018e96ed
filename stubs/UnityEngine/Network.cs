// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm. No socket is opened: a request is
// handed to the in-process stand-in server registered for the URL's host; a host with none fails
// as a device without network would.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}
	}

	public class WWW
	{
		static readonly Dictionary<string, Func<string, Dictionary<string, string>, string>> servers = new Dictionary<string, Func<string, Dictionary<string, string>, string>>();

		/// <summary>
		/// Registers the server that answers requests to host: it gets the path and the form's
		/// fields and returns the response text. Null removes it.
		/// </summary>
		public static void Serve(string host, Func<string, Dictionary<string, string>, string> server)
		{
			if (server == null)
				servers.Remove(host);
			else
				servers[host] = server;
		}

		public WWW(string url, WWWForm form)
		{
			Uri uri = new Uri(url);
			Func<string, Dictionary<string, string>, string> server;
			if (servers.TryGetValue(uri.Host, out server))
			{
				text = server(uri.AbsolutePath, new Dictionary<string, string>(form.fields));
				bytes = Encoding.UTF8.GetBytes(text);
			}
			else
			{
				error = "Cannot resolve destination host";
				text = string.Empty;
				bytes = new byte[0];
			}
		}

		public byte[] bytes { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
	}
}
