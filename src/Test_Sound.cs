/*
 * A sound test panel. Inside a scroll view columnWidth wide, every listed clip name gets one
 * button. Music names go to AudioController.PlayMusic and effect names go to AudioController.Play.
 * The scroll offset is kept in a field so it carries over between OnGUI calls.
 */
using UnityEngine;

public class Test_Sound : MonoBehaviour
{
    public Vector2 scrollPosition = Vector2.zero;
    public float columnWidth = 500f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        // BeginScrollView returns the updated offset. It has to be written back, or scrolling is
        // lost on the next repaint.
        scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(columnWidth));
            {
                PlayMusic("fantastic_bgm");
                PlayMusic("game_bgm");
                PlayMusic("lobby_bgm");
                // This 10-pixel gap separates the music buttons above from the effect buttons
                // below.
                GUILayout.Space(10);
                Play("attack");
                Play("coin");
                Play("evade");
                Play("goal_voice");
                Play("jump");
                Play("long_pass");
                Play("shoot");
                Play("short_pass");
                Play("tumble");
            }
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// The button label and the clip key are the same string, so a name shown here is exactly the
    /// name passed to PlayMusic.
    /// </summary>
    void PlayMusic(string file_name)
    {
        if (GUILayout.Button(file_name))
        {
            AudioController.PlayMusic(file_name);
        }
    }

    /// <summary>
    /// This works like PlayMusic but sends the name to AudioController.Play.
    /// </summary>
    void Play(string file_name)
    {
        if (GUILayout.Button(file_name))
        {
            AudioController.Play(file_name);
        }
    }
}
