/*
 * Toggles its Renderer on and off every blick_time_interval seconds while operating, advancing
 * only when Process is called; SetOperation sets visibility to the flag directly.
 */
using System;
using Syrorex.Common;
using UnityEngine;

namespace Syrorex.Common
{
    public class Blink : BaseBehaviourManual
    {
        public float blick_time_interval = 0.1f;

        float timeAccum;
        bool isRender = false;

        protected override void DoAwake()
        {
        }

        protected override void DoStart()
        {

            
        }

        protected override void DoSetOperation(bool isOperation)
        {
            isRender = isOperation;
            rendererRef.enabled = isRender;
            // Random start in [0, 1]: with the default 0.1 s interval, any start of 0.1 or more
            // makes the first Process call flip visibility at once.
            timeAccum = UnityEngine.Random.Range(0f, 1f);
        }

        protected override void DoProcess()
        {
            if (isOperation == false)
                return;

            timeAccum += Time.deltaTime;
            if (timeAccum >= blick_time_interval)
            {
                timeAccum = 0f;
                isRender = !isRender;
            }
            rendererRef.enabled = isRender;

        }
    }

}
