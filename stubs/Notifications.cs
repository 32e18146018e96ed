// Stand-ins for the device's notification plug-in (SA_Singleton, AndroidNotificationBuilder,
// AndroidNotificationManager) and push service (GoogleCloudMessageService). Scheduled
// notifications are kept in a pending list; nothing is shown on a device.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return _instance;
		}
	}
}

public class AndroidNotificationBuilder
{
	public AndroidNotificationBuilder(int id, string title, string message, int time)
	{
		this.id = id;
		this.title = title;
		this.message = message;
		this.time = time;
	}

	public int id { get; private set; }
	public string title { get; private set; }
	public string message { get; private set; }
	public int time { get; private set; }
	public string icon { get; private set; }
	public string sound { get; private set; }
	public bool vibration { get; private set; }
	public bool silent { get; private set; }

	public void SetIconName(string name) { icon = name; }
	public void SetSoundName(string name) { sound = name; }
	public void SetVibration(bool isEnabled) { vibration = isEnabled; }
	public void SetSilentNotification() { silent = true; }
}

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	readonly List<AndroidNotificationBuilder> pending = new List<AndroidNotificationBuilder>();

	public event Action<int> OnNotificationIdLoaded;

	/// <summary>
	/// Reports the id of the notification that launched the app: 0, none did.
	/// </summary>
	public void LocadAppLaunchNotificationId()
	{
		if (OnNotificationIdLoaded != null)
			OnNotificationIdLoaded(0);
	}

	public void ScheduleLocalNotification(AndroidNotificationBuilder notification)
	{
		pending.Add(notification);
	}

	public List<AndroidNotificationBuilder> LoadPendingNotifications(bool includeAll)
	{
		return new List<AndroidNotificationBuilder>(pending);
	}

	public void CancelLocalNotification(int id, bool clearFromPrefs)
	{
		pending.RemoveAll(n => n.id == id);
	}
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
	bool initialised;

	public static event Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;

	public void InitOneSignalNotifications()
	{
		initialised = true;
	}

	/// <summary>
	/// Delivers a push as the service would, once initialised.
	/// </summary>
	public void DeliverNotification(string message, Dictionary<string, object> data, bool isActive)
	{
		if (initialised && ActionGameThriveNotificationReceived != null)
			ActionGameThriveNotificationReceived(message, data, isActive);
	}
}
