// Stand-in for the audio plug-in's AudioController: logs what would play.
using UnityEngine;

public static class AudioController
{
	public static void Play(string audioID)
	{
		Debug.Log("AudioController.Play " + audioID);
	}

	public static void PlayMusic(string audioID)
	{
		Debug.Log("AudioController.PlayMusic " + audioID);
	}
}
