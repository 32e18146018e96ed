using UnityEngine;

public class Constant_Normal
{
    /// <summary>
    /// The length of one pattern block along +Z.
    /// </summary>
    public static readonly Vector3 PATTERN_INDEX_OFFSET = new Vector3(0f, 0f, 100f);
}
