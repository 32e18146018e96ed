/*
 * Schedules delegates to run after a delay in real time, using Time.realtimeSinceStartup so time
 * scale does not slow them. Awake preallocates a fixed pool of 50 slots plus a parallel parameter
 * list; CallBack fills the lowest free slot, Update runs and frees due slots, and Clear forces one
 * pending call to run early. The pool never grows, so a 51st pending call is dropped with a logged
 * error.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Syrorex.Common
{
    public class DelayedDelegateNoScaleNode
    {
        public Action< DelayParam > callbackfun;
        public float delayRt;                  // realtimeSinceStartup
        public bool isOperation;
    }

    public class DelayFunCallNoScale : MonoBehaviour
    {
        const int capacity = 50;
        List<DelayedDelegateNoScaleNode> delayedDelegateList = new List<DelayedDelegateNoScaleNode>();
        List<DelayParam> paramList = new List<DelayParam>();

        /// <summary>
        /// Set by the most recent Awake and cleared in OnDestroy.
        /// </summary>
        static DelayFunCallNoScale inst = null;
        public static DelayFunCallNoScale Inst { get { return inst; } }

        void Awake()
        {
            inst = this;
            delayedDelegateList.Clear();
            paramList.Clear();

            for (int i = 0; i < capacity; ++i)
            {
                delayedDelegateList.Add(new DelayedDelegateNoScaleNode());
                paramList.Add(new DelayParam());
            }
        }

        void OnDestroy()
        {
            inst = null;
        }

        public void CallBack(Action<DelayParam> callbackfun, float dealy, DelayParam param, bool isAllowOverap = false)
        {
            bool isCall = false;

            // With overlap off, only the first pending slot holding an equal delegate (same target
            // and method) is cancelled, without running it, so its slot may be reused just below.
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
                    // Zero or negative delay makes the call due on the next Update.
                    delayedDelegateList[i].delayRt = Time.realtimeSinceStartup + dealy;
                    delayedDelegateList[i].isOperation = true;
                    paramList[i] = param;
                    isCall = true;
                    break;
                }
            }

            if (isCall == false)
            {
                Debug.LogError("DelayFunCallNoScale is Full");
            }
        }

        /// <summary>
        /// Calls the highest-index active slot holding this delegate at once with its stored param,
        /// then frees it. Other matching slots stay.
        /// </summary>
        public void Clear(Action<DelayParam> callbackfun)
        {
            for (int i = delayedDelegateList.Count - 1; i >= 0; --i)
            {
                if (delayedDelegateList[i].callbackfun == callbackfun && delayedDelegateList[i].isOperation == true)
                {
                    delayedDelegateList[i].callbackfun(paramList[i]);

                    // Freed only after the call returns, so during the callback this slot still
                    // counts as pending.
                    delayedDelegateList[i].isOperation = false;

                    break;
                }
            }
        }

        void Update()
        {
            for (int i = delayedDelegateList.Count - 1; i >= 0; --i)
            {
                if (delayedDelegateList[i].isOperation == false)
                    continue;

                if (Time.realtimeSinceStartup >= delayedDelegateList[i].delayRt)
                {
                    DelayedDelegateNoScaleNode delay = delayedDelegateList[i];
                    DelayParam param = paramList[i];

                    // Freed before the call so the callback can schedule itself again; a new entry
                    // in a lower free slot is still visited later in this pass and runs at once if
                    // already due.
                    delayedDelegateList[i].isOperation = false;

                    delay.callbackfun(param);
                }
            }
        }
    }
}
