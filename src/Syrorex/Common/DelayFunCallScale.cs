/*
 * Same pooled delayed-call scheduler as the real-time version, but with 100 slots and delays
 * counted down by Time.deltaTime, so time scale stretches them and a timeScale of 0 holds them.
 * ClearAll cancels every pending call without running it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Syrorex.Common
{
    /// <summary>
    /// Pool slot whose delayTime holds the time left, not an absolute due time;
    /// DelayFunCallScaleResetable uses it too.
    /// </summary>
    public class DelayedDelegateScaleNode
    {
        public Action<DelayParam> callbackfun;
        public float delayTime;
        public bool isOperation;
    }

    public class DelayFunCallScale : MonoBehaviour
    {
        const int capacity = 100;
        List<DelayedDelegateScaleNode> delayedDelegateList = new List<DelayedDelegateScaleNode>();
        List<DelayParam> paramList = new List<DelayParam>();

        static DelayFunCallScale inst = null;
        public static DelayFunCallScale Inst { get { return inst; } }

        void Awake()
        {
            inst = this;
            delayedDelegateList.Clear();
            paramList.Clear();

            for (int i = 0; i < capacity; ++i)
            {
                delayedDelegateList.Add(new DelayedDelegateScaleNode());
                paramList.Add(new DelayParam());
            }
        }

        void OnDestroy()
        {
            inst = null;
        }

        /// <summary>
        /// Cancels without invoking anything.
        /// </summary>
        public void ClearAll()
        {
            for (int i = delayedDelegateList.Count - 1; i >= 0; --i)
            {
                delayedDelegateList[i].isOperation = false;
            }
        }

        public void CallBack(Action<DelayParam> callbackfun, float delay, DelayParam param, bool isAllowOverap = false)
        {
            bool isCall = false;

            // Cancels only the first pending slot with an equal delegate, unrun; the lowest free
            // slot is then filled, which may be that same one.
            if (isAllowOverap == false)
            {
                for (int i = 0; i < delayedDelegateList.Count; ++i)
                {
                    if (delayedDelegateList[i].callbackfun == callbackfun && delayedDelegateList[i].isOperation == true)
                    {
                        delayedDelegateList[i].isOperation = false;
                        break;
                    }
                }
            }

            for (int i = 0; i < delayedDelegateList.Count; ++i)
            {
                if (delayedDelegateList[i].isOperation == false)
                {
                    delayedDelegateList[i].callbackfun = callbackfun;
                    // Remaining time, e.g. a 1 s delay at timeScale 0.5 runs after about 2 real
                    // seconds.
                    delayedDelegateList[i].delayTime = delay;
                    delayedDelegateList[i].isOperation = true;
                    paramList[i] = param;
                    isCall = true;
                    break;
                }
            }

            if (isCall == false)
            {
                Debug.LogError("DelayFunCallScale is Full");
            }
        }
        void Update()
        {
            float deltaTime = Time.deltaTime;

            for (int i = delayedDelegateList.Count - 1; i >= 0; --i)
            {
                if (delayedDelegateList[i].isOperation == false)
                    continue;

                // A zero delay reaches 0 or below on its first decrement.
                delayedDelegateList[i].delayTime -= deltaTime;

                if (delayedDelegateList[i].delayTime <= 0f)
                {
                    DelayedDelegateScaleNode delay = delayedDelegateList[i];
                    DelayParam param = paramList[i];

                    // Freed before invoking so the callback may reschedule; a zero-delay call
                    // placed in a lower slot fires later in this same pass.
                    delayedDelegateList[i].isOperation = false;

                    delay.callbackfun.Invoke(param);
                }
            }
        }
    }
}
