using UnityEngine;
using Syrorex.Common;

public class Keeper : MonoBehaviour
{
    /// <summary>
    /// A save moves the keeper to x and plays "catch"; a goal plays "miss" where he stands.
    /// </summary>
    public void Catch(float x, float y, bool isGoal)
    {
        if (isGoal)
        {
            GetComponent<Animation>().Play("miss");
            return;
        }

        GuUtil.SetTmPosX(transform, x);
        GetComponent<Animation>().Play("catch");
    }
}
