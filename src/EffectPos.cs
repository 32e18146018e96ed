/*
 * A table of effect placement entries that can be looked up by effectTypeStr.
 */
using UnityEngine;

[System.Serializable]
public class EffectPosPair
{
    [HideInInspector]
    public string name = string.Empty;
    
    public int effectFrame;
    public bool isRibbon;
    public ATTACK_TYPE attackType;
    public Material ribbonMaterial;
    public string[] animationClips;
    public string effectTypeStr = string.Empty;
    public EFFECT_POS effectPos = EFFECT_POS.ORIGIN;
    public Vector3 boneOffset = Vector3.zero;
}

[ExecuteInEditMode]
public class EffectPos : MonoBehaviour
{
    public EffectPosPair[] effectPosPairs;

	void Start () {
	}

    /// <summary>
    /// Because the component also runs in edit mode, this keeps the hidden name copied from
    /// effectTypeStr on every frame.
    /// </summary>
    void Update()
    {
        for (int i = 0; i < effectPosPairs.Length; ++i)
        {
            effectPosPairs[i].name = effectPosPairs[i].effectTypeStr;
        }
    }

    /// <summary>
    /// Returns the first entry whose effectTypeStr matches exactly, or null when none does.
    /// </summary>
    public EffectPosPair GetEffectPosPair(string effectName)
    {
        for (int i = 0; i < effectPosPairs.Length; ++i)
        {
            if (effectPosPairs[i].effectTypeStr.Equals(effectName))
            {
                return effectPosPairs[i];
            }
        }

        return null;
    }
}
