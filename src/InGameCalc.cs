/*
 * Holds the run's counters, gauges and settings as shared static fields, with helpers that turn a
 * star item into its level.
 */
using UnityEngine;

/// <summary>
/// The running game's figures.
/// </summary>
public static class InGameCalc
{
    public static float PlayerRunSpeed = 7f;
    public static TRAINER_TYPE Trainer_Type = TRAINER_TYPE.NONE;
    public static DOCTOR_TYPE Doctor_Type = DOCTOR_TYPE.NONE;
    public static bool Is_CosmIm_StartRush = false;

    public static int Star_1_Count = 0;
    public static int Star_2_Count = 0;
    public static int Star_3_Count = 0;
    public static int CoinCount = 0;

    public static float Cur_Pilsal_Gauge = 0f;
    public static float Cur_Rush_Gauge = 0f;
    public static int WinningPoint = 0;

    /// <summary>
    /// 0 when the stage is no tutorial.
    /// </summary>
    public static int TutorialStage = 0;

    /// <summary>
    /// STAR1 is 1, STAR2 2 and STAR3 3; anything else 0.
    /// </summary>
    public static int GetStarLevel(ITEM_TYPE itemType)
    {
        if (itemType == ITEM_TYPE.STAR1)
            return 1;
        if (itemType == ITEM_TYPE.STAR2)
            return 2;
        if (itemType == ITEM_TYPE.STAR3)
            return 3;
        return 0;
    }

    public static void AddWinningPointByStar(ITEM_TYPE itemType)
    {
        // A non-star item adds 0 points, and STAR3 adds 3.
        WinningPoint += GetStarLevel(itemType);
    }

    public static void AddRushGaugeByStar(ITEM_TYPE itemType)
    {
        // Each star level adds 0.05, capped at 1. For example, a STAR2 taken at 0.95 gives 1, not
        // 1.05.
        Cur_Rush_Gauge = Mathf.Min(1f, Cur_Rush_Gauge + 0.05f * GetStarLevel(itemType));
    }

    public static bool IsTutorialStage(int stage)
    {
        // With the default of 0, asking about stage 0 returns true.
        return TutorialStage == stage;
    }
}
