/*
 * Draws a solid or wire sphere of sphereRadius in col at the object's position as a Scene view
 * gizmo.
 */
using UnityEngine;

namespace Syrorex.Common
{
	public class SphereGizmo : MonoBehaviour
	{
		public bool isWireSphere = false;
		public Color col = Color.white;
		public float sphereRadius = 0.5f;

		void OnDrawGizmos()
		{
			Gizmos.color = col;
			if( isWireSphere )
			{
				Gizmos.DrawWireSphere( transform.position, sphereRadius );
			}
			else
			{
				Gizmos.DrawSphere( transform.position, sphereRadius );
			}
		}
	}
}
