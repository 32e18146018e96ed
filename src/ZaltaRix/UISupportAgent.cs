/*
 * Deserializes Tables.json once, on the first lookup, into league, stage and player arrays, then
 * finds a row by scanning for a matching id.
 */
using UnityEngine;
using LitJson;

using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix
{
	/// <summary>
	/// Looks table rows up in Resources/Tables.json; null when a row is missing.
	/// </summary>
	public static class UISupportAgent
	{
		class Tables
		{
			/// <summary>
			/// The arrays start empty, so a table left out of the JSON makes lookups return null
			/// rather than fail on a null array.
			/// </summary>
			public TableLeague[] league = new TableLeague[0];
			public TableStage[] stage = new TableStage[0];
			public TablePlayer[] player = new TablePlayer[0];
		}

		static Tables tables;

		static Tables Data
		{
			get
			{
				if (tables == null)
					tables = JsonMapper.ToObject<Tables>(Resources.Load<TextAsset>("Tables").text);
				return tables;
			}
		}

		public static TableLeague GetTableLeague(int id)
		{
			// With duplicate ids the first row wins, and Array.Find returns null when no row
			// matches.
			return System.Array.Find(Data.league, row => row.id == id);
		}

		public static TableStage GetTableStage(int id)
		{
			return System.Array.Find(Data.stage, row => row.id == id);
		}

		public static TablePlayer GetTablePlayer(int id)
		{
			return System.Array.Find(Data.player, row => row.id == id);
		}
	}
}
