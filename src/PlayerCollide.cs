/*
 * Turns the player's physics contacts into game results, but only while the player is operating
 * and in a running state. A collision with an NPC does one of three things: it spends a shield for
 * 2 s of invincibility, it knocks the NPC over if the current player is attacking or invincible,
 * or it knocks the player over and records the damage. Touching an item calls the handler for its
 * item type, which applies the pickup, plays an effect and sound, and logs analytics; the item is
 * then switched off. The UI is refreshed after every contact that passes the checks.
 */
using UnityEngine;
using Syrorex.Common;
using ZaltaRix;

public class PlayerCollide : BaseBehaviour {
	public SoccerPlayer player;

	#region Init And Depose
	protected override void DoAwake() {
	}
	#endregion

	#region Operation
	protected override void DoSetOperation(bool isOperation) {
	}
	#endregion

	void OnCollisionEnter(Collision collision) {
		if(!player.IsOperation) {
			return;
		}

		if(!InGameHelper.IsPlayerRunningState()) {
			return;
		}

		CollideBase cb = collision.gameObject.GetComponent<CollideBase>();
		if(cb.collideType == COLLIDE_TYPE.NPC) {
			// The shield perk is used up once. It is spent only when the rush has not started and
			// the player is not already invincible. The early return leaves the NPC's collider on
			// and the NPC standing.
			if(InGameCalc.Doctor_Type == DOCTOR_TYPE.SHIELD && !InGameCalc.Is_CosmIm_StartRush && !player.IsBuff(BUFF_STATE.INVINCIBILITY)) {
				player.AddBuff(BUFF_STATE.INVINCIBILITY, 2f);
				InGameCalc.Doctor_Type = DOCTOR_TYPE.NONE;
				EffectRoot.Inst.PlayParticleElement("fx_game_skill_guard", player.tm_head.position, Vector3.zero, player.tm_head);
				return;
			}

			// The cast treats any NPC-type collider as an NpcCollide.
			NpcCollide npcC = cb as NpcCollide;
			Npc npc = npcC.npc;

			// With its collider disabled, the same NPC cannot produce another contact.
			npc.SetColliderEnable(false);
			// This check reads InGameMain's current player rather than the player field.
			if(InGameMain.Inst.CurPC.IsAttack() || InGameMain.Inst.CurPC.IsBuff(BUFF_STATE.INVINCIBILITY)) {
				npc.Tumble();
			} else {
				// While shooting, the player takes no damage, but the NPC's collider has still
				// been disabled.
				if(!player.IsShoot()) {
					player.Tumble();	
					GoogleAnalytics.InGameAction_Hit(npc.npcType.ToString());
					InGameMain.Inst.CustomMission.CheckFail(CUSTOM_MISSION_FAIL_TYPE.GET_DAMAGE, 1);
					InGameMain.Inst.gsRun.noDamageBonus.Reset();
				}
			}
		}

		// The refresh also runs for collisions that are not with NPCs.
		InGameUI.Inst.Refresh();
	}

	void OnTriggerEnter(Collider collider) {
		if(!player.IsOperation) {
			return;
		}

		if(!InGameHelper.IsPlayerRunningState()) {
			return;
		}

		CollideBase cb = collider.gameObject.GetComponent<CollideBase>();
		if(cb.collideType == COLLIDE_TYPE.ITEM) {
			ItemCollide itemC = cb as ItemCollide;
			if(itemC.itemType == ITEM_TYPE.COIN) {
				Trigger_Coin(cb);
			} else if(itemC.itemType == ITEM_TYPE.STAR1 || itemC.itemType == ITEM_TYPE.STAR2 || itemC.itemType == ITEM_TYPE.STAR3) {
				Trigger_Star(cb, itemC);
			} else if(itemC.itemType == ITEM_TYPE.ATTACK) {
				Trigger_Attack(cb, itemC);
			} else if(itemC.itemType == ITEM_TYPE.HEART) {
				Trigger_Heart(cb, itemC);
			} else if(itemC.itemType == ITEM_TYPE.MAGNET) {
				Trigger_Magnet(cb, itemC);
			} else if(itemC.itemType == ITEM_TYPE.PASS) {
				Trigger_Pass(cb, itemC);
			} else {
				Debug.LogError("Invalid");
			}

			// The item is switched off after every branch, including the invalid one.
			itemC.parentBaseBehavior.SetOperation(false);
		}

		InGameUI.Inst.Refresh();
	}

	private void Trigger_Pass(CollideBase collideBase, ItemCollide itemCollide) {
		InGameMain.Inst.debug_transform = collideBase.TransformRef;
		EffectRoot.Inst.PlayParticleElement("fx_game_getstar_big", collideBase.TransformRef.position, Vector3.zero);
		InGameMain.Inst.ChangeState(GAME_STATE_TYPE.PASS);
		// Picking up a pass changes the game state and also grants 2 s of invincibility.
		InGameMain.Inst.CurPC.AddBuff(BUFF_STATE.INVINCIBILITY, 2.0f);
		GoogleAnalytics.InGameAction_GetItem(itemCollide.itemType.ToString());
		InGameHelper.PlaySound("soccer_pass");
	}

	private void Trigger_Magnet(CollideBase collideBase, ItemCollide itemCollide) {
		InGameMain.Inst.debug_transform = collideBase.TransformRef;
		EffectRoot.Inst.PlayParticleElement("fx_game_getstar_big", collideBase.TransformRef.position, Vector3.zero);
		InGameMain.Inst.CurPC.AddBuff(BUFF_STATE.MAGNET, 3.0f);
		GoogleAnalytics.InGameAction_GetItem(itemCollide.itemType.ToString());
		InGameHelper.PlaySound("soccer_effect_magnet");
	}

	private void Trigger_Heart(CollideBase collideBase, ItemCollide itemCollide) {
		InGameMain.Inst.debug_transform = collideBase.TransformRef;
		EffectRoot.Inst.PlayParticleElement("fx_game_getstar_big", collideBase.TransformRef.position, Vector3.zero);
		InGameMain.Inst.CurPC.GetData().AddHP();
		GoogleAnalytics.InGameAction_GetItem(itemCollide.itemType.ToString());
		InGameHelper.PlaySound("soccer_effect_heal");
	}

	private void Trigger_Attack(CollideBase collideBase, ItemCollide itemCollide) {
		InGameMain.Inst.debug_transform = collideBase.TransformRef;
		EffectRoot.Inst.PlayParticleElement("fx_game_getstar_big", collideBase.TransformRef.position, Vector3.zero);
		GoogleAnalytics.InGameAction_GetItem(itemCollide.itemType.ToString());
		// The attack charge goes to this component's player field, not to the current player.
		player.AddAvailableAttackCount();
		InGameHelper.PlaySound("soccer_effect_invincible");
	}

	private void Trigger_Star(CollideBase collideBase, ItemCollide itemCollide) {
		// The star tier maps to analytics index 0, 1 or 2.
		if(itemCollide.itemType == ITEM_TYPE.STAR1) {
			InGameCalc.Star_1_Count ++;
			GoogleAnalytics.InGameAction_GetStarPoint(0);
		} else if(itemCollide.itemType == ITEM_TYPE.STAR2) {
			InGameCalc.Star_2_Count ++;
			GoogleAnalytics.InGameAction_GetStarPoint(1);
		} else if(itemCollide.itemType == ITEM_TYPE.STAR3) {
			InGameCalc.Star_3_Count ++;
			GoogleAnalytics.InGameAction_GetStarPoint(2);
		}
		
		EffectRoot.Inst.PlayParticleElement("fx_game_getitem", collideBase.TransformRef.position, Vector3.zero);
		InGameMain.Inst.CurPC.GetData().AddShootingGauge(itemCollide.itemType);
		InGameCalc.AddRushGaugeByStar(itemCollide.itemType);
		InGameCalc.AddWinningPointByStar(itemCollide.itemType);
		InGameHelper.PlaySound("soccer_get_star");
		// In tutorial stage 2, a gauge of 1.0 or more after the pickup switches to the tutorial
		// shoot state.
		if(InGameCalc.IsTutorialStage(2)) {
			if(InGameCalc.Cur_Pilsal_Gauge >= 1.0f) {
				InGameMain.Inst.ChangeState(GAME_STATE_TYPE.TUTORIAL_PILSAL_SHOOT);
			}
		}
	}

	private void Trigger_Coin(CollideBase collideBase) {
		InGameCalc.CoinCount ++;
		EffectRoot.Inst.PlayParticleElement("fx_game_getitem", collideBase.TransformRef.position, Vector3.zero);
		GoogleAnalytics.InGameAction_GetGoldCoin(1);
		InGameMain.Inst.CustomMission.CheckSucc(CUSTOM_MISSION_SUCC_TYPE.GET_COIN, 1f, true);
		InGameHelper.PlaySound("soccer_get_coin");
	}
}
