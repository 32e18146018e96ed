/*
 * Timer measures wall-clock seconds since construction or Reset using DateTime.Now. Mark stores
 * the elapsed time of one shared static timer, and calls to it are dropped unless DEBUG is
 * defined.
 */
namespace ZaltaRix
{
using UnityEngine;
using System;
	
public class Timemark
{
	public class Timer
	{
		private System.DateTime _start_time;

		public Timer()
		{
			Reset();
		}

		public void Reset()
		{
			_start_time = System.DateTime.Now;
		}

		public float elapse
		{
			get{
				TimeSpan ts = DateTime.Now.Subtract (_start_time);
				// Ticks are 100 ns each, so 15,000,000 ticks gives 1.5 seconds.
				return ts.Ticks / (float)TimeSpan.TicksPerSecond;
			}
		}
	}

	static Timer _system_timer = new Timer();
	static float _last_time_mark = 0.0f;

	[System.Diagnostics.Conditional("DEBUG")]
	public static void Mark(string keyword)
	{
		_last_time_mark = _system_timer.elapse;
	}
}
	
}
