/*
 * Runs the game's state. InGameMain registers itself as Inst in Awake and starts in RUN. On each
 * Update while in RUN it calls gsRun.Process, and GameStateRun's DoProcess override adds the frame
 * time to its NoDamageBonus. CustomMission tracks one fail goal and one success goal fed by game
 * events.
 */
using UnityEngine;
using Syrorex.Common;

/// <summary>
/// The time run without damage.
/// </summary>
public class NoDamageBonus
{
    public float timeAccum = 0f;

    public void Reset()
    {
        timeAccum = 0f;
    }

    public void Process()
    {
        // Adds Time.deltaTime on each call, so 30 calls at 1/30 s give about 1 s.
        timeAccum += Time.deltaTime;
    }
}

public class GameStateRun : State
{
    public NoDamageBonus noDamageBonus = new NoDamageBonus();

    protected override void DoProcess()
    {
        noDamageBonus.Process();
    }
}

/// <summary>
/// The stage's mission: it fails after failLimit matching failures and succeeds once the matching
/// progress reaches succGoal. Other types are ignored.
/// </summary>
public class CustomMission
{
    public CUSTOM_MISSION_FAIL_TYPE failType = CUSTOM_MISSION_FAIL_TYPE.NONE;
    public int failLimit = 1;
    public int failCount = 0;
    public bool isFailed = false;

    public CUSTOM_MISSION_SUCC_TYPE succType = CUSTOM_MISSION_SUCC_TYPE.NONE;
    public float succGoal = 0f;
    public float succValue = 0f;
    public bool isSucceeded = false;

    public void CheckFail(CUSTOM_MISSION_FAIL_TYPE type, int count)
    {
        // A NONE report never counts, even when failType is NONE as well.
        if (type == CUSTOM_MISSION_FAIL_TYPE.NONE || type != failType)
            return;

        // With failLimit 1, the first matching failure marks the mission failed, and this method
        // never clears isFailed.
        failCount += count;
        if (failCount >= failLimit)
            isFailed = true;
    }

    public void CheckSucc(CUSTOM_MISSION_SUCC_TYPE type, float value, bool isAdd)
    {
        if (type == CUSTOM_MISSION_SUCC_TYPE.NONE || type != succType)
            return;

        // When isAdd is true the value is added to the running total; otherwise it replaces the
        // total. With succGoal 10, adds of 4 and then 6 succeed. This method never clears
        // isSucceeded.
        succValue = isAdd ? succValue + value : value;
        if (succValue >= succGoal)
            isSucceeded = true;
    }
}

public class InGameMain : MonoBehaviour
{
    public static InGameMain Inst { get; private set; }

    public SoccerPlayer CurPC;
    public CustomMission CustomMission = new CustomMission();
    public GameStateRun gsRun = new GameStateRun();
    public Transform debug_transform;

    public GAME_STATE_TYPE CurState { get; private set; }

    void Awake()
    {
        Inst = this;
        CurState = GAME_STATE_TYPE.RUN;
        // gsRun receives this GameObject in Awake, before the first Update calls Process.
        gsRun.Init(gameObject);
    }

    public void ChangeState(GAME_STATE_TYPE type)
    {
        CurState = type;
    }

    void Update()
    {
        // In any other state, the run state and its no-damage timer stand still.
        if (CurState == GAME_STATE_TYPE.RUN)
            gsRun.Process();
    }
}
