/*
 * Base component for placed spawn markers. It keeps the marker's type and spawn flags and passes
 * gizmo drawing on to subclass hooks.
 */
using UnityEngine;

// new spawn object params 
public class SpawnObject : MonoBehaviour {

	[HideInInspector] public SPAWN_OBJECT_TYPE spawnObjectType;
	[HideInInspector] public bool isSpawnded = false;	// ingame spawn check
	[HideInInspector] public int debugID;

	[HideInInspector] public bool isGizmoDraw = true;	// only for editor

	void Start () {
	}

	/// <summary>
	/// isGizmoDraw hides only the always-drawn gizmos; gizmos for a selected marker still draw.
	/// </summary>
	void OnDrawGizmos() {
		if(!isGizmoDraw) {
			return;
		}

		DoOnDrawGizmos();
	}

	void OnDrawGizmosSelected() {
		DoOnDrawGizmosSelected();
	}

	protected virtual void DoOnDrawGizmos() {
	}

	protected virtual void DoOnDrawGizmosSelected() {
	}
}
