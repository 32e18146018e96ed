/*
 * Loads the localization JSON once, on the first use of instance, and returns text from the ui,
 * stage or player table by numeric id.
 */
using UnityEngine;
using LitJson;

namespace ZaltaRix
{
	/// <summary>
	/// The texts of Resources/Localize.json by id; an empty string when an id has none.
	/// </summary>
	public class LocalizeAgent
	{
		static LocalizeAgent _instance;

		public static LocalizeAgent instance
		{
			get
			{
				if (_instance == null)
					_instance = new LocalizeAgent();
				return _instance;
			}
		}

		readonly JsonData texts;

		/// <summary>
		/// Being protected, the constructor is reached only through instance or a subclass.
		/// </summary>
		protected LocalizeAgent()
		{
			texts = JsonMapper.ToObject(Resources.Load<TextAsset>("Localize").text);
		}

		public string GetTextForUIText(int id)
		{
			return GetText("ui", id);
		}

		public string GetTextForStage(int name_id)
		{
			return GetText("stage", name_id);
		}

		public string GetTextForPlayer(int name_id)
		{
			return GetText("player", name_id);
		}

		string GetText(string table, int id)
		{
			string key = id.ToString();
			// An id is looked up as its decimal string, so id 12 reads the key "12".
			return texts[table].ContainsKey(key) ? (string)texts[table][key] : string.Empty;
		}
	}
}
