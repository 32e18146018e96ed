/*
 * Provides one shared read-only position at -1000 on every axis.
 */
using UnityEngine;

public class ConstantCommon
{
    public static readonly Vector3 INVISIBLE_POS = new Vector3(-1000f, -1000f, -1000f);
}
