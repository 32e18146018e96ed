/*
 * Runs a timed buff on a SoccerPlayer. Init stores the player and lets the subclass set its
 * BUFF_STATE. Start arms or extends the timer and then calls DoStart. Process is called repeatedly
 * so the subclass can advance timeAccum and end the buff. Buff_Magnet follows this path: it plays
 * a particle on the player's head at each Start and stops it when its time runs out.
 */
using UnityEngine;

[System.Serializable]
public class BuffBase
{
    public BUFF_STATE BUFF_STATE { get; protected set; }

    protected SoccerPlayer playerRef;
    
    protected float time_affected = 0;
    protected float timeAccum = 0;
    
    /// <summary>
    /// Init must run before Start or Process, because both read playerRef.
    /// </summary>
    public void Init(SoccerPlayer soccerPlayer)
    {
        playerRef = soccerPlayer;
        DoInit();
    }

    public void Start(float time_affected)
    {
        // check curbuff time
        if (playerRef.IsBuff(this.BUFF_STATE))
        {
            // new buff affected time is more bigger than old one? then set new one
            if (time_affected > this.time_affected - timeAccum)
            {
                // This branch is reached only when the new duration beats the time left, which is
                // time_affected minus timeAccum. For example, a 3 s buff that has run 2 s has 1 s
                // left, so a new 3 s start restarts the timer, while a 0.5 s start leaves the old
                // timer running.
                Reset();
                this.time_affected = time_affected;
            }
        }
        else
        {
            Reset();
            this.time_affected = time_affected;
        }

        // DoStart runs even when a shorter reapply left the timer unchanged.
        DoStart(time_affected);
    }

    protected void Reset()
    {
        timeAccum = 0;
        DoReset();
    }

    public void Process()
    {
        DoProcess();
    }

    protected virtual void DoInit() { }
    protected virtual void DoStart(float time_affected) { }
    protected virtual void DoReset() { }
    protected virtual void DoProcess() { }
}










// Buff_Magnet
[System.Serializable]
public class Buff_Magnet : BuffBase
{
    private ParticleElement particleElement;

    protected override void DoInit()
    {
        this.BUFF_STATE = BUFF_STATE.MAGNET;
    }

    protected override void DoStart(float time_affected)
    {
        if (InGameCalc.Trainer_Type == TRAINER_TYPE.MUJEOK_MAGNET_TIME_ADDED)
        {
            this.time_affected += 2.0f;
        }

        // A reapply stops the particle of the active buff before it plays a new one.
        if (playerRef.IsBuff(this.BUFF_STATE))
        {
            particleElement.Stop();
        }

        particleElement = EffectRoot.Inst.PlayParticleElement("fx_item_magnet", Vector3.zero, Vector3.zero, playerRef.tm_head);
    }

    protected override void DoProcess()
    {
        if (playerRef.IsBuff(this.BUFF_STATE))
        {
            timeAccum += Time.deltaTime;

            // Once the time added up from frame deltas reaches the duration, the buff is removed,
            // the timer is cleared and the particle is stopped.
            if (timeAccum >= time_affected)
            {
                playerRef.RemoveBuff(this.BUFF_STATE);
                Reset();
                particleElement.Stop();
            }
        }
    }
}
