/*
 * A test harness for a Keeper. A target bar sweeps left and right until A is pressed, then the
 * keeper is told to catch at the bar's x and a random height. Z restarts the sweep.
 */
using UnityEngine;

public class Test_Keeper : MonoBehaviour
{
    public Keeper keeper;
    public Transform target_bar;
    public bool isGoal;

    bool isBarMove = true;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (isBarMove)
        {
            // PingPong(t*10, 10) runs from 0 to 10 and back, so subtracting 5 swings x between -5
            // and 5. At t = 0.7 the result is 7 - 5 = 2.
            Syrorex.Common.GuUtil.SetTmPosX(target_bar, Mathf.PingPong(Time.time * 10f, 10f) - 5f);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            // The height is a random float drawn between 0.56666666 and 1, both ends included.
            float target_y = Random.Range(0.56666666f, 1f);
                
            keeper.Catch(target_bar.position.x, target_y, isGoal);

            // Stopping the bar keeps target_bar where it was when the catch was requested.
            isBarMove = false;
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            isBarMove = true;
        }
    }
}
