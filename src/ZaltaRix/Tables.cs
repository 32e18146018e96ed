/*
 * Declares the key enums and row classes for the game's data tables. KeyEnum_TableStage lists the
 * normal stages: ten in each of leagues 1 to 3 and fifteen in each of leagues 4 and 5. The other
 * key enums have no members. Each row class carries an id and a name_id, the kind of id that
 * LocalizeAgent's GetTextForStage and GetTextForPlayer take.
 */
namespace ZaltaRix.SoccerKingLeague.Common
{
	/// <summary>
	/// Stage keys: STAGE_NORMAL_ plus 10000 + league * 100 + stage, valued at that number.
	/// </summary>
	public enum KeyEnum_TableStage
	{
		/// <summary>
		/// For example, 10103 is 10000 + 1 * 100 + 3, which is league 1, stage 3.
		/// </summary>
		STAGE_NORMAL_10101 = 10101,
		STAGE_NORMAL_10102 = 10102,
		STAGE_NORMAL_10103 = 10103,
		STAGE_NORMAL_10104 = 10104,
		STAGE_NORMAL_10105 = 10105,
		STAGE_NORMAL_10106 = 10106,
		STAGE_NORMAL_10107 = 10107,
		STAGE_NORMAL_10108 = 10108,
		STAGE_NORMAL_10109 = 10109,
		STAGE_NORMAL_10110 = 10110,
		STAGE_NORMAL_10201 = 10201,
		STAGE_NORMAL_10202 = 10202,
		STAGE_NORMAL_10203 = 10203,
		STAGE_NORMAL_10204 = 10204,
		STAGE_NORMAL_10205 = 10205,
		STAGE_NORMAL_10206 = 10206,
		STAGE_NORMAL_10207 = 10207,
		STAGE_NORMAL_10208 = 10208,
		STAGE_NORMAL_10209 = 10209,
		STAGE_NORMAL_10210 = 10210,
		STAGE_NORMAL_10301 = 10301,
		STAGE_NORMAL_10302 = 10302,
		STAGE_NORMAL_10303 = 10303,
		STAGE_NORMAL_10304 = 10304,
		STAGE_NORMAL_10305 = 10305,
		STAGE_NORMAL_10306 = 10306,
		STAGE_NORMAL_10307 = 10307,
		STAGE_NORMAL_10308 = 10308,
		STAGE_NORMAL_10309 = 10309,
		STAGE_NORMAL_10310 = 10310,
		/// <summary>
		/// League 4 continues past stage 10, up to 10415.
		/// </summary>
		STAGE_NORMAL_10401 = 10401,
		STAGE_NORMAL_10402 = 10402,
		STAGE_NORMAL_10403 = 10403,
		STAGE_NORMAL_10404 = 10404,
		STAGE_NORMAL_10405 = 10405,
		STAGE_NORMAL_10406 = 10406,
		STAGE_NORMAL_10407 = 10407,
		STAGE_NORMAL_10408 = 10408,
		STAGE_NORMAL_10409 = 10409,
		STAGE_NORMAL_10410 = 10410,
		STAGE_NORMAL_10411 = 10411,
		STAGE_NORMAL_10412 = 10412,
		STAGE_NORMAL_10413 = 10413,
		STAGE_NORMAL_10414 = 10414,
		STAGE_NORMAL_10415 = 10415,
		STAGE_NORMAL_10501 = 10501,
		STAGE_NORMAL_10502 = 10502,
		STAGE_NORMAL_10503 = 10503,
		STAGE_NORMAL_10504 = 10504,
		STAGE_NORMAL_10505 = 10505,
		STAGE_NORMAL_10506 = 10506,
		STAGE_NORMAL_10507 = 10507,
		STAGE_NORMAL_10508 = 10508,
		STAGE_NORMAL_10509 = 10509,
		STAGE_NORMAL_10510 = 10510,
		STAGE_NORMAL_10511 = 10511,
		STAGE_NORMAL_10512 = 10512,
		STAGE_NORMAL_10513 = 10513,
		STAGE_NORMAL_10514 = 10514,
		STAGE_NORMAL_10515 = 10515,
	}

	public enum KeyEnum_TablePlayer
	{
	}

	public enum KeyEnum_TableDoctor
	{
	}

	public enum KeyEnum_TableTrainer
	{
	}

	public enum KeyEnum_TableLeague
	{
	}

	public enum KeyEnum_TableItem
	{
	}

	public enum KeyEnum_TableAchieve
	{
	}

	public enum KeyEnum_TableAchieveStatus
	{
	}

	public enum UnlockMemberType
	{
		League,
		Player,
	}
}

namespace ZaltaRix.SoccerKingLeague.Common.TableObject
{
	/// <summary>
	/// UISupportAgent fills these rows from Tables.json, where LitJson maps JSON fields to these
	/// public fields by name, and its lookups match on id.
	/// </summary>
	public class TableLeague
	{
		public int id;
		public int name_id;
	}

	public class TableStage
	{
		public int id;
		public int name_id;
	}

	public class TablePlayer
	{
		public int id;
		public int name_id;
	}
}

namespace ZaltaRix
{
	/// <summary>
	/// Local notification ids.
	/// </summary>
	public enum LocalNotiType
	{
	}
}
