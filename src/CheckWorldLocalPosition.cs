/*
 * Holds a parent transform and local, world and offset vectors as editable fields.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CheckWorldLocalPosition : MonoBehaviour {
	public Transform parent;
	public Vector3 localPos = Vector3.zero;
	public Vector3 worldPos = Vector3.zero;
	public Vector3 offset = Vector3.zero;
}
