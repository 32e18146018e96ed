/*
 * Declares plain data records for a local player account: account totals, team lineup, employed
 * doctor and trainer, league and stage progress, missions, mail messages, settings, items,
 * per-game results and achievement counters. Almost every member is a public field with no
 * validation, so any caller can write it directly. Only the doctor and trainer types have methods,
 * and these toggle employment state. Only the league and stage types offer copy constructors.
 * Fields without initializers start at language defaults: zero, false, the enum's zero value, null
 * for strings and lists, and DateTime.MinValue for times.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using ZaltaRix.SoccerKingLeague.Common;
using ZaltaRix.SoccerKingLeague.Common.TableObject;

namespace ZaltaRix
{
	//계정 데이터 구조
	public class AccountData				//account_data 테이블 필드
	{
		/// <summary>
		/// Account-wide counters and timestamps in one record; nothing here keeps paired fields
		/// such as energy and energy_modified_time in step, so callers update both.
		/// </summary>
		public int						version;
		public long						account_uid;
		public string					nick_name;
		public int						energy;
		public DateTime					energy_modified_time;
		public int						coin;
		public int						cash;
		public int						energy_custom_mission;
		public long						mail_uid;
		public long						time_app_playing;
		public long						time_game_played;
		public bool						have_paid_in_cash;
		public bool						have_rejected_load_autosave_backup;

		public int						game_start_count;
		public bool						on_using_free_player;
		public int						using_free_player_count;
		public bool						have_finished_rent_period;
		
		public bool						bought_free_player;
		/// <summary>
		/// Each time field and its count, like last_see_ads_time and today_see_ads_count, are
		/// stored with no logic linking them, so resetting a daily count falls to callers.
		/// </summary>
		public DateTime					last_see_ads_time;
		public int						today_see_ads_count;
		public DateTime					last_show_first_sale_popup;
		public int						show_first_sale_popup_count;
		/// <summary>
		/// Unlike the other DateTime fields here, which start at DateTime.MinValue, this one starts
		/// at the fixed value given on this line.
		/// </summary>
		public DateTime					showing_first_sale_popup_expired_date = new DateTime(1970, 1, 1);
		public DateTime					recent_login_bonus_received_time;
		
		public DateTime					recent_mission_played_time;

		public bool						cleared_all_in_mission_easy;
		public bool						cleared_all_in_mission_normal;
		public bool						cleared_all_in_mission_hard;
	}

	/// <summary>
	/// Holds only a table key; what it names comes from KeyEnum_TablePlayer.
	/// </summary>
	public class FieldPlayerData
	{
		public int						version;
		public KeyEnum_TablePlayer		char_table_id;
	}

	public class TeamDoctorData
	{
		/// <summary>
		/// Employment state for a team doctor; besides direct field writes, only the two methods
		/// below change on_employ and employ_start_time.
		/// </summary>
		public int						version;
		public bool						free_use;
		public KeyEnum_TableDoctor		char_table_id;
		public bool						on_employ;
		public DateTime					employ_start_time;
		
		public void OnStartEmploying()
		{
			// Stamps the start with DateTime.Now, the device's local clock time rather than UTC.
			on_employ = true;
			employ_start_time = System.DateTime.Now;
		}
		
		public void OnEndEmploying()
		{
			// Clears only the flag; employ_start_time keeps the last start until the next
			// OnStartEmploying overwrites it.
			on_employ = false;
		}
	}

	public class TrainerData
	{
		/// <summary>
		/// Same employment pattern as TeamDoctorData, plus a level that the employment methods
		/// never touch.
		/// </summary>
		public int						version;
		public KeyEnum_TableTrainer		char_table_id;
		public int						level;
		public bool						on_employ;
		public DateTime					employ_start_time;
		
		public void OnStartEmploying()
		{
			on_employ = true;
			employ_start_time = System.DateTime.Now;
		}
		
		public void OnEndEmploying()
		{
			on_employ = false;
		}
	}

	public class TeamData					//team_data 테이블 필드
	{
		/// <summary>
		/// Team lineup as four table keys; unset keys hold the enum's zero value.
		/// </summary>
		public int						version;
		public KeyEnum_TablePlayer      player_1_id;
		public KeyEnum_TablePlayer      player_2_id;
		public KeyEnum_TableDoctor      doctor_id;
		public KeyEnum_TableTrainer     trainer_id;
	}

	public class LeagueData
	{
		public int						version;
		public KeyEnum_TableLeague		league_id;
		public bool         			is_cleared;
		public int						total_score;
		
		/// <summary>
		/// Needed next to the copy constructor, since declaring that one removes the implicit
		/// parameterless constructor.
		/// </summary>
		public LeagueData() {}
		public LeagueData(LeagueData league_data)
		{
			// Copies every field, so source and copy can change independently afterwards; a null
			// argument throws NullReferenceException at this first read.
			version = league_data.version;
			league_id = league_data.league_id;
			is_cleared = league_data.is_cleared;
			total_score = league_data.total_score;
		}
	}

	public class StageData
	{
		public int						version;																		//데이터 버전
		public KeyEnum_TableStage      stage_id;    //game_play_content_id
		/// <summary>
		/// Rank, points and counts are stored as given, with no range checks.
		/// </summary>
		public int						clear_rank;
		public int						max_point;
		public int						play_count;
		public int						win_count;
		
		public StageData() {}
		public StageData(StageData stage_data)
		{
			// Field-by-field copy in the same manner as LeagueData, with the same null behaviour.
			version = stage_data.version;
			stage_id = stage_data.stage_id;
			clear_rank = stage_data.clear_rank;
			max_point = stage_data.max_point;
			play_count = stage_data.play_count;
			win_count = stage_data.win_count;
		}
	}
	
	public class MissionData
	{
		public int						version;																		//데이터 버전
		public KeyEnum_TableStage      mission_id;    //mission_content_id
		/// <summary>
		/// A per-mission counter keyed by a stage enum value; no code in this class resets it.
		/// </summary>
		public int						today_clear_count;
	}

	
	public class MessageData
	{
		public int						version;																		//데이터 버전
		public long                 message_id;
		public bool                 is_read;
		/// <summary>
		/// The text fields start null until assigned.
		/// </summary>
		public string               sender_name;
		public string               subject;
		public string               context;
		public int                  coin_reward;
		public int                  energy;
		public int                  energy_custom_item;
		public int                  attachment_item_id;		//기존
		public int                  attachment_item_count;	//기존
		public int                  attachment_char_id;
		public int                  team_doctor_free_use_ticket;
		public DateTime             received_time;
		public DateTime             expired_time;		
	}
	
	public class GameSetting
	{
		public int						version;													//데이터 버전
		/// <summary>
		/// Every option starts true for a new object; the leading underscores are part of the
		/// public field names.
		/// </summary>
		public bool 					_graphic_high = true;
		public bool 					_bgm_on = true;
		public bool 					_effect_sound_on = true;
		public bool 					_alarm_on = true;
		public bool 					_vibration_on = true;
		public bool 					_is_first_game = true;
	}
	
	public class ItemData                   //item_data 테이블 필드
	{
		public int						version;										//데이터 버전
		/// <summary>
		/// Unlike ConsumableItem, the item id here is a plain int rather than a KeyEnum_TableItem.
		/// </summary>
		public int						item_id;
		public int						item_count;
	}
	
	public class ConsumableItem
	{
		public int						version;																								//데이터 버전
		public KeyEnum_TableItem		item_id;
		/// <summary>
		/// Possession flag and count are separate fields with no logic linking them.
		/// </summary>
		public bool						on_possession;
		public int						count;
	}

	public class GameRecord				//record_data 테이블 필드
	{
		public int						version;																								//데이터 버전
		/// <summary>
		/// Raw results of one game; a new record starts with all counts at zero and all flags
		/// false.
		/// </summary>
		public int						winning_point;
		public int						clear_time;
		public bool						is_clear_game;
		public int						goal_count;
		public int						no_goal_count;
		public int						attack_count;
		public int						pass_count;
		public int						get_star_1_count;
		public int						get_star_2_count;
		public int						get_star_3_count;
		public int						get_coin_count;
		public int						damaged_count;
		public int						solo_play_count;
		public int						pilsal_shoot_count;
		public int						goal_point;
		public int						no_damage_dribble_max_time;
		public bool                     finished_with_1hp;
		public bool                     finished_by_attack;
		public bool                     finished_by_ultrashoot;
		public bool					    finished_not_using_ultrashoot;
		
	}
	
	public class AchieveComponentRecord
	{
		/// <summary>
		/// Running totals across games; this class only stores them, and every counter starts at
		/// zero for a new object.
		/// </summary>
		public int version;													//데이터 버전
        public int total_win_count;          //승리 횟수
        public int total_play_count;         //게임플레이 횟수 
        public int total_lost_count;         //패배 횟수
        public int total_player_count;       //선수들 응원 횟수
        public int clear_3star_count;        //3스타 별 획득
				
        public int clear_1hp_count; 				//몸빵하면서 lvl5 도전  : finished_with_1hp
        public int clear_short_time_count; 			//신속정확하게 lvl5 도전  : clear_time            
       
        public int clear_finish_attack_count;   //합심 어택 lvl5완료 : finished_by_attack          
        public int clear_finish_ultrashoot_count; //거북이 슛 lvl5완료 : finished_by_ultrashoot          
        public int clear_finish_noultrashoot_count; //지브라 슛 lvl5완료: finish_not_using_ultrashoot          
								
        public int clear_player_rodrigoez_count;     //태양의 로드리게스 lvl5완료  
        public int clear_player_son_count;            //미사일 왼발 손 lvl5완료 
        public int clear_player_ribella_count;       //왕자 리벨라 lvl5완료  
        public int clear_player_hazal_count;          //무적 철벽 하잘 lvl5완료 		
        public int clear_player_ture_count;               //나이스 샷 추레 lvl5완료  
        public int clear_player_suhorez_count;        //날쌘 호라즈 lvl5완료  
        public int clear_player_nuni_count;            //상승세 누니 lvl5완료  
        public int clear_player_zilertan_count;    //그라운드의 파격 질아탄 lvl5완료  
        public int clear_player_mesa_count;             //금발의 악동 메사 lvl5완료  
        public int clear_player_ronalda_count;         //괴물 로날다 lvl5완료  
        public int clear_player_ronaldani_count;    //창조적 플레이 로날다니  

        public int no_miss_clear_count;     //무실점 승리
        public int hp_item_buying_count;    //몸 튼튼 영양제
				
        public int total_buy_item_count;     //전략 아이템 
        public int total_goal_count;         //GOAL!!  (=3)
        public int total_no_goal_count;      //이깜빡 (=2)
        public int total_attack_count;       //몸빵 (=3)
        public int total_pass_count;         //어시스트 (=5)
        public int total_get_star_count;     //별
        public int total_get_coin_count;     //많이도 벌었네 
        public int total_damaged_count;      //호갱
        public int total_solo_play_count;    //개인플레이 저어어언혀없다 
        public int total_pilsal_shoot_count; //젖먹던 힘까지 내 봐		
        
        public int honor_point_accumulated;  //보너스 체크용 명예 포인트
        public int honor_point_client_backup;  //내 순위 표시 객체가 가지고 있는 내 미션 순위값 백업, 서버에서 1등인지             
								
        public int total_league_point_max;      //리그 트로피 성취도의 비율을 구하기 위해서 MAX 리그포인트를 광고영역으로이더 
        public bool send_new_total_league_point;// 전체 리그 순위를 끌어올림. 로컬 회수를 줄이기 위해서
	}
	
	public class AchieveStateData
	{
		public int version;													//데이터 버전
		/// <summary>
		/// Pairs an achievement key with a status key; both start at their enum's zero value.
		/// </summary>
		public KeyEnum_TableAchieve achieve_id;
		public KeyEnum_TableAchieveStatus achieve_state_id;			
	}
	
	public class AchieveIncrementData
	{
		public int version;													//데이터 버전
		public KeyEnum_TableAchieve achieve_id;
		/// <summary>
		/// Running count for one achievement key.
		/// </summary>
		public int accumulated_count;
	}
	
	public class MissionDataSet
	{
		public int version;													//데이터 버전
		/// <summary>
		/// Has no initializer, so it is null until assigned, and the list must be created before
		/// stages are added.
		/// </summary>
		public List<TableStage> list_stage_data;
		public int reward_item_id;
		
	}
}
