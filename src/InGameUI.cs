/*
 * Shows the player's HP, counters and gauge on the first UILabel under this object. The label
 * changes only when Refresh is called, and Refresh needs InGameMain.Inst with its CurPC set.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour
{
    public static InGameUI Inst { get; private set; }

    UILabel lText;

    void Awake()
    {
        Inst = this;
        lText = GetComponentInChildren<UILabel>();
    }

    public void Refresh()
    {
        SoccerPlayerData data = InGameMain.Inst.CurPC.GetData();
        lText.text = string.Format("HP {0}/{1} COIN {2} STAR {3}/{4}/{5} GAUGE {6:F2}", data.HP, data.MaxHP, InGameCalc.CoinCount,
            InGameCalc.Star_1_Count, InGameCalc.Star_2_Count, InGameCalc.Star_3_Count, InGameCalc.Cur_Pilsal_Gauge);
    }
}
