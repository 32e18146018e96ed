// Stand-in for the analytics service: logs each in-game event instead of sending it.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void InGameAction_Hit(string npcType)
	{
		Debug.Log("GoogleAnalytics InGameAction_Hit " + npcType);
	}

	public static void InGameAction_GetItem(string itemType)
	{
		Debug.Log("GoogleAnalytics InGameAction_GetItem " + itemType);
	}

	public static void InGameAction_GetStarPoint(int starIndex)
	{
		Debug.Log("GoogleAnalytics InGameAction_GetStarPoint " + starIndex);
	}

	public static void InGameAction_GetGoldCoin(int count)
	{
		Debug.Log("GoogleAnalytics InGameAction_GetGoldCoin " + count);
	}
}
