// Stand-in for the video recording SDK (Everyplay): keeps the recording and paused state and raises
// the recording events; nothing is recorded or uploaded.
using System;
using UnityEngine;

public static class Everyplay
{
	static bool recording;
	static bool paused;

	/// <summary>
	/// Whether the device can record; a setting of the stand-in.
	/// </summary>
	public static bool recordingSupported = true;

	public static event Action RecordingStarted;
	public static event Action RecordingStopped;
	public static event Action<int> UploadDidStart;
	public static event Action<int, float> UploadDidProgress;
	public static event Action<int> UploadDidComplete;

	public static bool IsRecordingSupported() { return recordingSupported; }
	public static bool IsRecording() { return recording; }
	public static bool IsPaused() { return paused; }

	public static void Show()
	{
		Debug.Log("Everyplay.Show");
	}

	public static void ShowSharingModal()
	{
		Debug.Log("Everyplay.ShowSharingModal");
	}

	public static void StartRecording()
	{
		recording = true;
		paused = false;
		if (RecordingStarted != null)
			RecordingStarted();
	}

	public static void StopRecording()
	{
		recording = false;
		paused = false;
		if (RecordingStopped != null)
			RecordingStopped();
	}

	public static void PauseRecording() { paused = true; }
	public static void ResumeRecording() { paused = false; }
}
