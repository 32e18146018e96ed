/*
 * On-screen debug readout: Update accumulates unscaled frame time, and every 0.2 s it writes an
 * FPS figure, the last memory sample, defaultMsg and message slots 1 to 29 into a child UILabel.
 * Memory is sampled every 5 s; other code fills slots through the static Inst with SetText.
 */
using System.Text;
using UnityEngine;

namespace Syrorex.Common
{
    public class DebugText : MonoBehaviour
    {
        /// <summary>
        /// Multiplier from bytes to megabytes, 1/1048576.
        /// </summary>
        const float modMB = 1.0f / (1024 * 1024);

        public bool isVisible = true;
        public string defaultMsg = string.Empty;

        UILabel lText;

        float updateIntervalFps = 0.2f;
        float updateIntervalMemory = 5f;

        float accum = 0;
        int frames = 0;
        float timeleft;

        float timeAccumFps = 0;
        float timeAccumMemory = 0f;

        StringBuilder memoryStr = new StringBuilder(100);

        string[] msgArray = new string[30];
        StringBuilder msg = new StringBuilder(200);

        public static DebugText Inst
        {
            get;
            protected set;
        }

        void Awake()
        {
            Inst = this;
            lText = GetComponentInChildren<UILabel>();
        }

        void OnApplicationQuit()
        {
            Inst = null;
        }

        // Use this for initialization
        void Start()
        {
            if (isVisible == false)
                return;

            // If isVisible is false at Start, timeleft stays 0 and the first visible Update
            // refreshes at once.
            timeleft = updateIntervalFps;
        }

        // Update is called once per frame
        void Update()
        {
            if (isVisible == false)
                return;

            float tempDeltaTime = Time.unscaledDeltaTime;

            // memory update
            {
                timeAccumMemory += tempDeltaTime;
                if (timeAccumMemory >= updateIntervalMemory)
                {
                    timeAccumMemory = 0f;
                    // GC.GetTotalMemory bytes times modMB, truncated: 52,428,800 bytes gives 50.
                    int usedKb = (int)(System.GC.GetTotalMemory(false) * modMB);

                    memoryStr.Length = 0;
                    memoryStr.AppendFormat("{0}", usedKb);
                }
            }

            timeAccumFps += tempDeltaTime;
            timeleft -= tempDeltaTime;
            // Sums timeScale divided by real frame time, so the average is scaled: 0.02 s frames
            // give 50 at timeScale 1 and 25 at 0.5.
            accum += (Time.timeScale / tempDeltaTime);
            ++frames;
            if (timeleft <= 0.0)
            {
                float fps = accum / frames;

                msg.Length = 0;
                // F2 has no effect on the memory string, so it prints as the stored integer, and
                // it stays empty until the first 5 s sample.
                msg.AppendFormat("{0:F2}:FPS : {1:F2}MB {2}\n", fps, memoryStr.ToString(), defaultMsg);

                // 0번째는 frame 카운트.
                for (int i = 1; i < msgArray.Length; i++)
                {
                    msg.AppendFormat("{0} \n", msgArray[i]);
                }

                lText.text = msg.ToString();

                timeleft = updateIntervalFps;
                accum = 0.0F;
                frames = 0;
            }
        }

        public void SetText(int index, string msg)
        {
            if (index == 0)
            {
                Debug.LogError("0 index is for frameCount ");
            }

            // Slot 0 is still written after the error but never shown; indexes outside 0 to 29
            // throw.
            msgArray[index] = msg;
        }

        public void Reset()
        {
            for (int i = 0; i < msgArray.Length; ++i)
            {
                msgArray[i] = string.Empty;
            }
        }
    }
}
