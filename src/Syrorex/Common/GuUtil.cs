/*
 * Provides small Transform and Vector3 helpers; GetXZVector drops the y part.
 */
using UnityEngine;

namespace Syrorex.Common
{
    public static class GuUtil
    {
        public static Vector3 GetXZVector(Vector3 v)
        {
            return new Vector3(v.x, 0f, v.z);
        }

        public static void XYZ(Transform tm, float x, float y, float z)
        {
            tm.position = new Vector3(x, y, z);
        }

        public static void SetTmPosX(Transform tm, float x)
        {
            // Transform.position returns a Vector3 copy, so x is set on the copy and written back,
            // which keeps y and z.
            Vector3 pos = tm.position;
            pos.x = x;
            tm.position = pos;
        }
    }
}
