/*
 * Schedules and cancels Android local notifications through the shared AndroidNotificationManager
 * singleton, using the integer value of a LocalNotiType as the notification id. Setup must run
 * once. It hooks the caller's callback to the manager's id-loaded event and then asks for the id
 * of the notification that launched the app. Scheduling chooses silent delivery or sound and
 * vibration from the device's current local hour.
 */
using System;

namespace ZaltaRix
{
	/// <summary>
	/// LocalNotificationAgent.
	/// colors_RR_GG_BB_AA_unique_id 들이 어차피 main_icon보다 위에 표시되기 때문에 사용하지 않는 것이 맞다.
	/// http://developer.android.com/intl/ko/design/style/color.html#palette
	/// 배경 #FFAEC6CF, #FFFCF616, #FFC9A211, #FFF2E637, #FFC92812
	/// </summary>
	public class LocalNotificationAgent
	{
		#region Constant
		
		#endregion // Constant
		
		#region Enum
		
		#endregion // Enum
		
		#region Variables
		protected LocalNotificationAgent() {}
		
		private static LocalNotificationAgent singleton_instance
		{
			get;
			set;
		}
		#endregion // Variables
		
		#region Methods
		public static void Setup(Action<int> loaded_callback)
		{
			singleton_instance = new LocalNotificationAgent();
			singleton_instance.Create(loaded_callback);
		}

		public static void RegistNotification(LocalNotiType noti_id, string title, string message, int pending_time, string icon_name, string sound_name, bool is_use_vibration)
		{
			// The LocalNotiType value becomes the notification id, so scheduling the same type
			// again uses the same id.
			AndroidNotificationBuilder notif = new AndroidNotificationBuilder((int)noti_id, title, message, pending_time);
			if (icon_name != null) notif.SetIconName(icon_name);
			int hour = DateTime.Now.Hour;
			// Hours 0 through 7 count as night. Hour 7 gives a silent notification and hour 8
			// applies the sound and vibration settings.
			bool is_night = 0 <= hour && hour < 8;
			// At night the sound_name and is_use_vibration arguments are ignored.
			if (is_night) notif.SetSilentNotification();
			else
			{
				if (sound_name != null) notif.SetSoundName(sound_name);
				notif.SetVibration(is_use_vibration);
			}

			SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(notif);
		}

        public static void CancelNotification(LocalNotiType noti_id)
        {
            // The pending list is checked first, so a type that is not pending is never cancelled.
            // The id is cancelled once for every pending entry that carries it.
            var notifications = SA_Singleton<AndroidNotificationManager>.instance.LoadPendingNotifications(false);
            for (int i = 0; i < notifications.Count; ++i)
                if (notifications[i].id == (int)noti_id) 
                    SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification((int)noti_id, true);
        }
        /// <summary>
        /// This applies the same check to several types using a single load of the pending list. A
        /// type listed twice in args is cancelled twice.
        /// </summary>
        public static void CancelNotification(params LocalNotiType[] args)
        {
            var notifications = SA_Singleton<AndroidNotificationManager>.instance.LoadPendingNotifications(false);
            for (int i = 0; i < args.Length; ++i)
            {
                LocalNotiType notiType = args[i];
                for (int j = 0; j < notifications.Count; j++)
                {
                    if (notifications[j].id == (int)notiType)
                    {
                        SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification((int)notiType, true);
                    }
                }
            }
        }

		
		private void Create(Action<int> loaded_callback)
		{
			// The callback is subscribed before the load is requested, so a result raised during
			// the request still reaches it.
			SA_Singleton<AndroidNotificationManager>.instance.OnNotificationIdLoaded += loaded_callback;
			SA_Singleton<AndroidNotificationManager>.instance.LocadAppLaunchNotificationId();
		}
		#endregion // Methods
	}
}
