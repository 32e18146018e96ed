/*
 * Builds fixed league and stage tables in memory when the component starts and answers lookups on
 * them. Start fills five leagues and their stages: leagues 1 to 3 get 10 stages and leagues 4 and
 * 5 get 15, so 60 stages in all. Each stage id comes from parsing an enum name built from the
 * league and stage numbers. Lookups scan the lists in order, so they find nothing until Start has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix
{
	//임시 테이블정보
	public class TempTableLeague
	{
		public int league_id;
		public string league_name;
		public int required_stage;
		
		public TempTableLeague(int l_id, string l_name, int r_stage)
		{
			league_id = l_id;
			league_name = l_name;
			required_stage = r_stage;
		}
	}
	
	public class TempTableStage
	{
		public int stage_id;
		public string stage_name;
		public int league_id;
		
		public TempTableStage(int s_id, string s_name, int l_id)
		{
			stage_id = s_id;
			stage_name = s_name;
			league_id = l_id;
		}
	}
}

public class TempTableManager : MonoBehaviour 
{
	/// <summary>
	/// Filled once from Start and exposed as public lists, so outside code can also add to or
	/// change them.
	/// </summary>
	public List<TempTableLeague> list_table_league = new List<TempTableLeague>();	//리그 테이블 리스트
	public List<TempTableStage> list_table_stage = new List<TempTableStage>();		//스테이지 테이블 리스트

//================================================================================
// singleton
//================================================================================
	static private TempTableManager _inst = null;
	/// <summary>
	/// Set only in Awake; all three accessors return the same field, null before any instance
	/// wakes.
	/// </summary>
	static public TempTableManager Inst { get { return _inst; } protected set { _inst = value; } }
	static public TempTableManager GetInstance() { return _inst; }
	static public TempTableManager instance 
	{ 
		get 
		{ 
			return _inst; 
		} 
	}
//================================================================================
	
	void Awake() 
	{
		_inst = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		LoadStageData();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//리그/스테이지 로딩
	void LoadStageData()
	{
		// Leagues are built before stages, though neither step reads the other's list.
		InitialieLeagueData_Temporarily();
		InitializeStageData_Temporarily();
		
		Debug.Log(string.Empty);
	}
	
	//리그/스테이지 임시 기준정보
	void InitialieLeagueData_Temporarily()
	{
		for(int league = 1; league <= 5; league++)
		{
			// A league needs the last stage of the league before it cleared, league 1 none.
			int required_stage = 0;
			// League 2 needs 10000 + 100 + 10 = 10110, stage 10 of league 1. League 5 needs 10000
			// + 400 + 15 = 10415, since league 4 has 15 stages. The number is kept raw, not passed
			// through KeyEnum_TableStage.
			if(league > 1)
				required_stage = 10000 + (league - 1) * 100 + (league - 1 <= 3 ? 10 : 15);
			
			list_table_league.Add(new TempTableLeague(GetLeagueIndex(league), string.Format("{0}리그", league), required_stage));
		}
	}
	
	void InitializeStageData_Temporarily()
	{
		for(int league = 1; league <= 5; league++)
		{
			for(int stage= 1; stage <= 15; stage++)
			{
				// Leagues 1 to 3 stop after stage 10; leagues 4 and 5 run to 15.
				if(league <= 3 && stage > 10)
					break;
				
				// League 2 stage 3 gives 10203, looked up as the name STAGE_NORMAL_10203.
				// Enum.Parse throws if no member has that name, and the stored id is that member's
				// integer value.
				int stage_id = 10000 + league * 100 + stage;
				list_table_stage.Add(new TempTableStage((int)System.Enum.Parse(
					typeof(KeyEnum_TableStage), 
					string.Format("STAGE_NORMAL_{0}", stage_id)
					), 
					string.Format("{0}리그 {1}스테이지", league, stage), 
					league
				));
			}
		}
	}
	
	//리그 아이디의 리그 테이블 데이터 가져오기
	public TempTableLeague GetTempTableLeagueData(int league_id)
	{
		// Linear scan that returns the first league with that id, or null.
		for(int i = 0, max = list_table_league.Count; i < max; i++)
		{
			if(list_table_league[i].league_id == league_id)
				return list_table_league[i];
		}
		
		return null;
	}
	
	//스테이지 아이디의 스테이나 테이블 데이터 가져오기
	public TempTableStage GetTempTableStageData(int stage_id)
	{
		// Same first-match scan over stages, returning null when none matches.
		for(int i = 0, max = list_table_stage.Count; i < max; i++)
		{
			if(list_table_stage[i].stage_id == stage_id)
				return list_table_stage[i];
		}
		
		return null;
	}
	
	//해당 리그에 속해 있는 테이블 스테이지가져오기
	public List<TempTableStage> GetListTableStageForLeague(int league_id)
	{
		// Always returns a new list, empty when no stage matches, in the order the stages were
		// built.
		List<TempTableStage> list_temp = new List<TempTableStage>();
		
		for(int i = 0, max = list_table_stage.Count; i < max; i++)
		{
			if(list_table_stage[i].league_id == league_id)
			{
				list_temp.Add(list_table_stage[i]);
			}
		}
		
		return list_temp;
	}
	
	//리그 아이디의 리그 인덱스 얻어오기
	public int GetLeagueIndex(int league_id)
	{
		//2014 월드컵리그의 경우 league_id와 index가 같음
		return league_id;
	}
	
	//스테이지 아이디의 스테이지 인덱스 얻어오기
	public int GetStageIndex(int stage_id)
	{
		//임시
		string temp_id    = ((KeyEnum_TableStage)stage_id).ToString();
		// Takes the two characters at index 16 of the enum name, its last two digits:
		// STAGE_NORMAL_10203 gives "03", so 3. An int with no named member formats as plain
		// digits, which are too short here, and Substring throws.
		string stage_index = temp_id.Substring(16, 2);
	    return int.Parse(stage_index);
	}
}
