/*
 * Holds a table that maps frame numbers to speeds. While operation is on, Process turns elapsed
 * time into a 30 fps frame count. When the integer frame equals an entry's frame, it stores that
 * entry's frameSpeed and passes it to the callback. Turning operation off drops the callback and
 * puts Time.timeScale back to 1.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[Serializable]
public class FrameSpeedData {
	public string name = string.Empty;
	public int frame = 0;
	public float frameSpeed = 1.0f;

	public object Clone() {
		return new FrameSpeedData {
			name = name,
			frame = frame,
			frameSpeed = frameSpeed,
		};
	}
}

public class FrameSpeedScriptableObject : ScriptableObject {
	public List<FrameSpeedData> frameSpeedList = new List<FrameSpeedData>();

	private Action<float> callBack;

	public float frame = 0;
	public float curFrameSpeed = 1f;
	
	/// <summary>
	/// The frame is checked only when its integer value changes, so each integer frame is handled
	/// once even if Process runs several times within it.
	/// </summary>
	private int oldFrame = -1;
	private bool isOperation = false;

	public void AddData(FrameSpeedData frameSpeedData) {
		frameSpeedList.Add(frameSpeedData);
	}

	public void RemoveData(string name) {
		FrameSpeedData f = frameSpeedList.Find((FrameSpeedData d) => {
			return d.name == name;
		});

		frameSpeedList.Remove(f);
	}

	public void RemoveData(FrameSpeedData frameSpeedData) {
		frameSpeedList.Remove(frameSpeedData);
	}

	public void SetOperation(bool isOperation, Action<float> callBack = null) {
		this.isOperation = isOperation;
		frame = 0f;

		if(isOperation) {
			this.callBack = callBack;
		} else {
			this.callBack = null;
			// dirty but call back value can't set to default 1.0f
			Time.timeScale = 1f;
		}
	}

	public void Process() {
		if(!isOperation) {
			return;
		}

		// For example, after 0.5 s the frame is 15, so an entry at frame 15 fires. A frame that a
		// single large time step jumps over is never matched.
		frame += Time.deltaTime * 30f;	// 30 fps
		int newFrame = (int)frame;
		if(newFrame != oldFrame) {
			for(int i = 0; i < frameSpeedList.Count; ++i)
			{
				if(newFrame == frameSpeedList[i].frame) {
					curFrameSpeed = frameSpeedList[i].frameSpeed;
					if(callBack != null) {
						callBack(curFrameSpeed);
					}
					// The first matching entry wins, and later entries with the same frame are
					// ignored.
					break;
				}
			}

			oldFrame = newFrame;
		}
	}
}
