/*
 * A static wrapper over the Everyplay recording API. Setup must run first: it creates the single
 * instance, stores whether recording is enabled, and subscribes the instance to Everyplay's
 * recording and upload events, whose handlers have empty bodies. Every recording command first
 * checks IsRecordingSupported. Stop, pause and resume also check Everyplay's recording and paused
 * state, so each command is issued only from a state where it applies.
 */
using System;

namespace ZaltaRix
{
	/// <summary>
	/// EverplayAgent.
	/// </summary>
	public class EverplayAgent
	{
		#region Constant
		
		#endregion // Constant
		
		#region Enum
		
		#endregion // Enum
		
		#region Variables
		protected EverplayAgent()
        {
            is_recording_supported = false;
        }
		
		private static EverplayAgent singleton_instance
		{
			get;
			set;
		}

        public bool is_recording_supported { get; set; }
		#endregion // Variables
		
		#region Methods
		/// <summary>
		/// Calling Setup again replaces singleton_instance with a new instance.
		/// </summary>
		public static void Setup(bool is_enabled)
		{
			singleton_instance = new EverplayAgent();
			singleton_instance.Create(is_enabled);
		}

        /// <summary>
        /// This requires both the flag given to Setup and Everyplay's own support. It reads
        /// singleton_instance, so it throws a NullReferenceException if Setup has not run.
        /// </summary>
        public static bool IsRecordingSupported() { return singleton_instance.is_recording_supported && Everyplay.IsRecordingSupported(); }
        public static void ShowMenu()
        {
            Everyplay.Show();
        }
        public static void ShowSharingMenu()
        {
            Everyplay.ShowSharingModal();
        }
        public static void StartRecording()
        {
            if (!IsRecordingSupported()) return;
            Everyplay.StartRecording();
        }
        public static void StopRecording()
        {
            // Stop goes through only while a recording is in progress.
            if (!IsRecordingSupported() || !Everyplay.IsRecording()) return;
            Everyplay.StopRecording();
        }
        public static void PauseRecording()
        {
            // Pause goes through only while recording and not already paused.
            if (!IsRecordingSupported() || !Everyplay.IsRecording() || Everyplay.IsPaused()) return;
            Everyplay.PauseRecording();
        }
        public static void ResumeRecording()
        {
            // Resume goes through only while recording and paused.
            if (!IsRecordingSupported() || !Everyplay.IsRecording() || !Everyplay.IsPaused()) return;
            Everyplay.ResumeRecording();
        }

		protected void Create(bool is_enabled)
		{
            // A false value still subscribes the handlers below, but it makes IsRecordingSupported
            // return false.
            is_recording_supported = is_enabled;
			Everyplay.RecordingStarted += Everyplay_RecordingStarted;
			Everyplay.RecordingStopped += Everyplay_RecordingStopped;
			
			Everyplay.UploadDidStart += Everyplay_UploadDidStart;
			Everyplay.UploadDidProgress += Everyplay_UploadDidProgress;
			Everyplay.UploadDidComplete += Everyplay_UploadDidComplete;
		}

		void Everyplay_RecordingStarted()
		{
        }
		
		void Everyplay_RecordingStopped()
		{
        }
		
		void Everyplay_UploadDidStart(int videoId)
		{
        }

		void Everyplay_UploadDidProgress(int videoId, float progress)
		{
        }

		void Everyplay_UploadDidComplete(int videoId)
		{
        }
		#endregion // Methods
		
		#region Jsonable
		#endregion // Jsonable
	}
}
