/*
 * Independent copy of the scaled delayed-call scheduler with its own static Inst and 100-slot pool
 * of DelayedDelegateScaleNode; delays count down by Time.deltaTime. Reset cancels every pending
 * call without running it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Syrorex.Common
{
    public class DelayFunCallScaleResetable : MonoBehaviour
    {
        const int capacity = 100;
        List<DelayedDelegateScaleNode> delayedDelegateList = new List<DelayedDelegateScaleNode>();
        List<DelayParam> paramList = new List<DelayParam>();

        /// <summary>
        /// Separate from DelayFunCallScale.Inst, so pending calls here are not touched by
        /// DelayFunCallScale.ClearAll.
        /// </summary>
        static DelayFunCallScaleResetable inst = null;
        public static DelayFunCallScaleResetable Inst { get { return inst; } }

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

        public void CallBack(Action<DelayParam> callbackfun, float delay, DelayParam param, bool isAllowOverap = false)
        {
            bool isCall = false;

            // Only the first pending slot with an equal delegate (same target and method) is
            // cancelled, unrun; others from earlier overlapping calls stay.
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
                    // Countdown in scaled seconds; at timeScale 0 it never drops.
                    delayedDelegateList[i].delayTime = delay;
                    delayedDelegateList[i].isOperation = true;
                    paramList[i] = param;
                    isCall = true;
                    break;
                }
            }

            if (isCall == false)
            {
                Debug.LogError("DelayFunCallScaleResetable is Full");
            }
        }

        /// <summary>
        /// Unity's editor also calls a method named Reset when the component is added or reset.
        /// </summary>
        public void Reset()
        {
            for (int i = delayedDelegateList.Count - 1; i >= 0; --i)
            {
                delayedDelegateList[i].isOperation = false;
            }
        }

        void Update()
        {
            float deltaTime = Time.deltaTime;

            for (int i = delayedDelegateList.Count - 1; i >= 0; --i)
            {
                if (delayedDelegateList[i].isOperation == false)
                    continue;

                // Each pass subtracts the scaled frame time; the leftover below 0 is discarded
                // when the slot fires.
                delayedDelegateList[i].delayTime -= deltaTime;

                if (delayedDelegateList[i].delayTime <= 0f)
                {
                    DelayedDelegateScaleNode delay = delayedDelegateList[i];
                    DelayParam param = paramList[i];

                    // Cleared before the call so the callback can schedule again, including into
                    // this slot.
                    delayedDelegateList[i].isOperation = false;

                    delay.callbackfun.Invoke(param);
                }
            }
        }
    }
}
