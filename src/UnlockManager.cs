/*
 * Queues unlock notices and shows them one panel at a time through GlobalUIAgent. Each kind of
 * unlock runs in two steps. First an OnOpened method records the id and raises a flag that callers
 * read through the public properties. Then the matching DoProcess method turns it into a queued
 * entry, starts the display and clears the flag. Leagues and players become UnlockMemberInfo
 * entries and custom missions become formatted message strings. A coroutine waits out the
 * connecting state before opening a panel, and the next panel opens only after OnClosedUnlockPanel
 * is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using ZaltaRix;
using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

/// <summary>
/// One queued unlock, which the league and player paths create and which is handed whole to
/// GlobalUIAgent.OpenUnlockPanel.
/// </summary>
public class UnlockMemberInfo
{
	public UnlockMemberType unlock_member_type;
	public int unlock_member_id;
}

public class UnlockManager : MonoBehaviour
{
	
//================================================================================
// singleton
//================================================================================
	static private UnlockManager _inst = null;
	/// <summary>
	/// Set only in Awake. All three accessors read the same field, give null before any instance
	/// has woken, and return the last instance to wake.
	/// </summary>
	static public UnlockManager Inst { get { return _inst; } protected set { _inst = value; } }
	static public UnlockManager GetInstance() { return _inst; }
	static public UnlockManager instance 
	{ 
		get 
		{ 
			return _inst; 
		} 
	}
//================================================================================

	bool _unlocked_new_league = false;
	bool _unlocked_new_custom_mission = false;
	bool _unlocked_new_player = false;
	int _league_opened_id = 0;
	int _stage_opened_id = 0;
	List<int> _list_player_unlocked = null;
	
	/// <summary>
	/// True from the moment a display is scheduled until OnClosedUnlockPanel runs, which stops a
	/// second coroutine from starting while a panel is pending or shown.
	/// </summary>
	bool _unlock_panel_on = false;
	
	/// <summary>
	/// Two first-in, first-out queues drained from index 0, one entry per panel.
	/// </summary>
	List<UnlockMemberInfo> _list_unlock_info = new List<UnlockMemberInfo>();
	List<string> _list_msg_context = new List<string>();
	
	public bool unlocked_new_league { get{return _unlocked_new_league;} }
	public bool unlocked_new_custom_mission { get{return _unlocked_new_custom_mission;} }
	public bool unlocked_new_player { get{return _unlocked_new_player;} }
	
	void Awake()
	{
		_inst = this;
	}

	//리그 개방시 처리
	public void OnOpenedNewLeague(int league_id)
	{
		// Only the latest id is kept, so two calls before DoProcessForUnlockedNewLeague queue one
		// league.
		_unlocked_new_league = true;
		_league_opened_id = league_id;
	}
	
	/// <summary>
	/// Callers check unlocked_new_league before calling, since the flag is cleared here. Without a
	/// preceding OnOpenedNewLeague this queues the last recorded id again, or 0 at start.
	/// </summary>
	public void DoProcessForUnlockedNewLeague()
	{
		TableLeague league = UISupportAgent.GetTableLeague(_league_opened_id);
		
		UnlockMemberInfo unlock_info = new UnlockMemberInfo();
		unlock_info.unlock_member_id = _league_opened_id;
		_list_unlock_info.Add(unlock_info);
		UpdateContext();
		
		_unlocked_new_league = false;
	}
	
	/// <summary>
	/// Does nothing when both queues are empty or a panel is pending, so repeated calls start at
	/// most one coroutine.
	/// </summary>
	void UpdateContext()
	{
		if((_list_unlock_info == null || _list_unlock_info.Count == 0) && _list_msg_context.Count == 0)
			return;
			
		if(_unlock_panel_on == true)
			return;
		
		_unlock_panel_on = true;
			
		StartCoroutine(ShowUnlockPanelAfterClosedLoadingPanel());
	}
	
	/// <summary>
	/// Polls at each frame end until connecting stops, then opens a single panel and returns; the
	/// rest of the queue waits for OnClosedUnlockPanel.
	/// </summary>
	IEnumerator ShowUnlockPanelAfterClosedLoadingPanel()
	{
		while(GlobalUIAgent.instance.on_connecting == true)
		{
			yield return new WaitForEndOfFrame();
		}
		
		// Shows the oldest entry once connecting has ended, then removes it; the custom mission
		// messages follow the unlock entries. The next one waits until OnClosedUnlockPanel runs.
		if(_list_unlock_info.Count > 0)
		{
			GlobalUIAgent.instance.OpenUnlockPanel(_list_unlock_info[0]);
			_list_unlock_info.RemoveAt(0);
		}
		else
		{
			GlobalUIAgent.instance.OpenUnlockPanel(_list_msg_context[0]);
			_list_msg_context.RemoveAt(0);
		}
	}
	
	//커스텀 미션 개방시 처리
	public void OnOpenedNewCustomMission(int stage_id)
	{
		_unlocked_new_custom_mission = true;
		// As with leagues, a second call before processing replaces the stage id.
		_stage_opened_id = stage_id;
	}
	
	/// <summary>
	/// Uses the localized UI text 2290 as a format pattern with the stage's localized name, queues
	/// the result and tries to show it.
	/// </summary>
	public void DoProcessForUnlockedNewCustomMission()
	{
		TableStage stage = UISupportAgent.GetTableStage(_stage_opened_id);
		_list_msg_context.Add(
			string.Format(
				LocalizeAgent.instance.GetTextForUIText(2290),
				LocalizeAgent.instance.GetTextForStage(stage.name_id)
				)
			);
		UpdateContext();
		
		_unlocked_new_custom_mission = false;
	}
	
	//선수 개방시 처리
	public void OnOpenedNewPlayer(List<int> list_player)
	{
		// A null or empty list leaves the flag unset, so nothing is pending for
		// DoProcessForUnlockedNewPlayer.
		if(list_player == null || list_player.Count == 0)
			return;
			
		_unlocked_new_player = true;
		// Keeps the caller's list reference rather than a copy, so later changes to that list show
		// up when it is processed.
		_list_player_unlocked = list_player;
	}
	
	/// <summary>
	/// Queues one Player entry per stored id; for example, ids 7 and 9 give two panels shown one
	/// after the other.
	/// </summary>
	public void DoProcessForUnlockedNewPlayer()
	{
		for(int i = 0, max = _list_player_unlocked.Count; i < max; i++)
		{
			UnlockMemberInfo unlock_info = new UnlockMemberInfo();
			unlock_info.unlock_member_type = UnlockMemberType.Player;
			unlock_info.unlock_member_id = _list_player_unlocked[i];
			_list_unlock_info.Add(unlock_info);
		}
		UpdateContext();
		
		_unlocked_new_player = false;
	}

	/// <summary>
	/// Joins the stored players' localized names with ", " and no trailing separator, so three
	/// players give "A, B, C".
	/// </summary>
	string GetUnlockedPlayerName()
	{
		StringBuilder sb = new StringBuilder();
	
		for(int i = 0, max = _list_player_unlocked.Count; i < max; i++)
		{
			TablePlayer player = UISupportAgent.GetTablePlayer(_list_player_unlocked[i]);
			
			sb.Append(LocalizeAgent.instance.GetTextForPlayer(player.name_id));
			
			if(i < max - 1)
				sb.Append(", ");
		}
		
		return sb.ToString();
	}
	
	/// <summary>
	/// Must be called when the panel closes: it frees the panel slot and shows the next queued
	/// entry, if any.
	/// </summary>
	public void OnClosedUnlockPanel()
	{
		_unlock_panel_on = false;
		
		//연속 획득일 경우 처리
		UpdateContext();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}		
}
