/*
 * Models an NPC that plays clips on its Animation through NpcActionNormal. NpcActionNormal holds
 * the clip names and is bound to its Npc in DoAwake. Tumble cross-fades to the tumble clip.
 */
using UnityEngine;
using Syrorex.Common;

[System.Serializable]
public class NpcAniData
{
    public string ani_type;

    public NpcAniData(string ani_type)
    {
        this.ani_type = ani_type;
    }
}

/// <summary>
/// The clips of the normal action, played on the Npc's Animation.
/// </summary>
[System.Serializable]
public class NpcActionNormal
{
    /// <summary>
    /// Each field holds only the clip name that is handed to Play or CrossFade.
    /// </summary>
    public NpcAniData run = new NpcAniData("run");
    public NpcAniData attack_foot = new NpcAniData("attack_foot");
    public NpcAniData attack_shoulder = new NpcAniData("attack_shoulder");
    public NpcAniData attack_jump = new NpcAniData("attack_jump");
    public NpcAniData tumble = new NpcAniData("tumble");

    Npc npc;

    public void Init(Npc npc)
    {
        this.npc = npc;
    }

    /// <summary>
    /// Needs Init to have run first, because it plays through the bound Npc's AnimationRef.
    /// </summary>
    public void ChangeAniState(string ani_type, bool isCrossFade)
    {
        if (isCrossFade)
            npc.AnimationRef.CrossFade(ani_type);
        else
            npc.AnimationRef.Play(ani_type);
    }
}

public class Npc : BaseBehaviour
{
    public NPC_TYPE npcType = NPC_TYPE.NORMAL;
    public NPC_ACTION_TYPE npcAction = NPC_ACTION_TYPE.NORMAL;
    public NpcActionNormal action_normal = new NpcActionNormal();

    protected override void DoAwake()
    {
        action_normal.Init(this);
    }

    public void SetColliderEnable(bool isEnable)
    {
        // Expects a Collider on the same object as the Npc, as NewNpc adds.
        GetComponent<Collider>().enabled = isEnable;
    }

    public void SetNpcAction(NPC_ACTION_TYPE actionType)
    {
        // Only stores the action type; nothing in this method plays a clip for it.
        npcAction = actionType;
    }

    public void Tumble()
    {
        action_normal.ChangeAniState(action_normal.tumble.ani_type, true);
    }
}
