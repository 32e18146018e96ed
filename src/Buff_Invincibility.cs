/*
 * Makes the player's material colour pulse between white and triple white while invincibility is
 * active. The pulse speeds up as the buff nears its end. White is restored once when the buff ends
 * or is absent.
 */
using UnityEngine;

[System.Serializable]
public class Buff_Invincibility : BuffBase
{
    protected float col_t;
    protected float accum_sin = 0;
    protected Color col = Color.white;
    protected float accum_speed = 1.0f;

    protected override void DoInit()
    {
        this.BUFF_STATE = BUFF_STATE.INVINCIBILITY;
    }

    private bool isEverColorWhite = false;
    protected override void DoStart(float time_affected)
    {
    }

    protected override void DoProcess()
    {
        if (playerRef.IsBuff(BUFF_STATE.INVINCIBILITY))
        {
            isEverColorWhite = false;

            // The speed grows from 0 at the start to 50 at the end of the duration, with a floor
            // of 5. For example, halfway through a 2 s buff gives 25.
            float speed = Mathf.InverseLerp(0, time_affected, timeAccum) * 50.0f;
            speed = Mathf.Max(speed, 5);

            accum_sin += Time.deltaTime * speed;
            // Wrapping at PI keeps the sine on its 0..1 half-wave, so the colour never drops below
            // white.
            if (accum_sin > Mathf.PI)
            {
                accum_sin = 0;
            }

            col_t = Mathf.Sin(accum_sin);
            col = Color.Lerp(Color.white, Color.white * 3.0f, col_t);
            SetColor(col);

            timeAccum += Time.deltaTime;
            if (timeAccum > time_affected)
            {
                playerRef.RemoveBuff(BUFF_STATE.INVINCIBILITY);

                SetColor(Color.white);
                timeAccum = 0;
            }
        }
        else
        {
            // The flag makes white be applied only once per inactive stretch instead of every
            // frame.
            if (!isEverColorWhite)
            {
                isEverColorWhite = true;
                SetColor(Color.white);
            }
        }
    }

    private void SetColor(Color col)
    {
        for (int i = 0; i < playerRef.renderers.Length; ++i)
        {
            playerRef.renderers[i].material.SetColor("_Color", col);
        }
    }
}
