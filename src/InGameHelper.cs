/// <summary>
/// Shortcuts that ask InGameMain whether the game is running and play sounds.
/// </summary>
public static class InGameHelper
{
    public static bool IsPlayerRunningState()
    {
        return InGameMain.Inst.CurState == GAME_STATE_TYPE.RUN;
    }

    public static void PlaySound(string name)
    {
        AudioController.Play(name);
    }
}
