/*
 * A component with an empty Start and no other behaviour.
 */
using UnityEngine;

public class SpawnObjectGroup : MonoBehaviour {

	void Start () {
	}
}
