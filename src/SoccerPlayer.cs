/*
 * Models the player character. Its HP lives in SoccerPlayerData, its two buffs are timed by
 * Buff_Magnet and Buff_Invincibility, and list_buff records which buffs IsBuff reports. The buff
 * objects are bound in DoAwake and advanced on every DoUpdate. aniState keeps the last clip
 * requested, so IsShoot and IsAttack answer from it rather than from the Animation.
 */
using System.Collections.Generic;
using UnityEngine;
using Syrorex.Common;

public class SoccerPlayerData
{
    public int HP = 3;
    public int MaxHP = 3;

    public void AddHP()
    {
        // Adds one HP but never goes above MaxHP: at 3/3 it stays 3.
        HP = Mathf.Min(HP + 1, MaxHP);
    }

    /// <summary>
    /// A star of level n adds 0.1 * n, up to a full gauge of 1.
    /// </summary>
    public void AddShootingGauge(ITEM_TYPE itemType)
    {
        // A STAR1 taken at 0.95 gives 1 rather than 1.05, and a non-star item adds 0.
        InGameCalc.Cur_Pilsal_Gauge = Mathf.Min(1f, InGameCalc.Cur_Pilsal_Gauge + 0.1f * InGameCalc.GetStarLevel(itemType));
    }
}

public class SoccerPlayer : BaseBehaviour
{
    public Transform tm_head;
    public Renderer[] renderers = new Renderer[0];

    Buff_Magnet buff_magnet = new Buff_Magnet();
    Buff_Invincibility buff_invincibility = new Buff_Invincibility();
    List<BUFF_STATE> list_buff = new List<BUFF_STATE>();

    SoccerPlayerData data = new SoccerPlayerData();
    string aniState = string.Empty;
    public ACTION_FLOW actionFlow = ACTION_FLOW.INGAME;
    public int availableAttackCount = 0;

    protected override void DoAwake()
    {
        buff_magnet.Init(this);
        buff_invincibility.Init(this);
    }

    protected override void DoUpdate()
    {
        buff_magnet.Process();
        buff_invincibility.Process();
    }

    public bool IsBuff(BUFF_STATE state)
    {
        return list_buff.Contains(state);
    }

    public void AddBuff(BUFF_STATE state, float time)
    {
        // Any state other than MAGNET starts the invincibility buff.
        if (state == BUFF_STATE.MAGNET)
            buff_magnet.Start(time);
        else
            buff_invincibility.Start(time);

        // Adding a buff the player already holds calls Start again but keeps a single list entry.
        if (!list_buff.Contains(state))
            list_buff.Add(state);
    }

    public void RemoveBuff(BUFF_STATE state)
    {
        // Only drops the list entry; the buff object itself is not touched here.
        list_buff.Remove(state);
    }

    /// <summary>
    /// The same state plays again only when forced.
    /// </summary>
    public void ChangeAniState(string state, bool isCrossFade, bool isForce)
    {
        // A repeated request without isForce leaves the running clip playing instead of restarting
        // it.
        if (aniState == state && !isForce)
            return;

        aniState = state;
        if (isCrossFade)
            animationRef.CrossFade(state);
        else
            animationRef.Play(state);
    }

    public bool IsShoot()
    {
        return aniState == "shoot" || aniState == "ultra";
    }

    public bool IsAttack()
    {
        return aniState == "attack" || aniState == "attack_item";
    }

    public void Tumble()
    {
        // The forced call makes a second tumble replay the clip. HP then drops by one and stops at
        // 0.
        ChangeAniState("tumble", true, true);
        data.HP = Mathf.Max(0, data.HP - 1);
    }

    public void AddAvailableAttackCount()
    {
        ++availableAttackCount;
    }

    public void SetActionFlow(ACTION_FLOW flow)
    {
        actionFlow = flow;
    }

    public SoccerPlayerData GetData()
    {
        return data;
    }
}
