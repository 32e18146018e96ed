/*
 * Sets up push notifications. Setup creates the single instance, which initializes notifications
 * on the GoogleCloudMessageService singleton. It then subscribes the caller's callback to that
 * service's static notification-received event.
 */
using System;
using System.Collections.Generic;

namespace ZaltaRix
{
	public class PushNotificationAgent
	{
		#region Constant
		#endregion // Constant
		
		#region Enum
		#endregion // Enum
		
		#region Variables
		protected PushNotificationAgent() {}
		
		private static PushNotificationAgent singleton_instance
		{
			get;
			set;
		}
		#endregion // Variables

		#region Methods
		public static void Setup(Action<string, Dictionary<string, object>, bool> loaded_callback)
		{
			singleton_instance = new PushNotificationAgent();
			singleton_instance.Create(loaded_callback);
		}
		
		private void Create(Action<string, Dictionary<string, object>, bool> loaded_callback)
		{
			SA_Singleton<GoogleCloudMessageService>.instance.InitOneSignalNotifications();
            // The event is static, so the subscription depends only on the service type and not on
            // this instance. The callback's string, dictionary and bool are passed on exactly as
            // the service raises them.
            GoogleCloudMessageService.ActionGameThriveNotificationReceived += loaded_callback;
		}
		#endregion // Methods

		#region Jsonable
		#endregion // Jsonable
	}
}
