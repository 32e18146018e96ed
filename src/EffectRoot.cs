using UnityEngine;

/// <summary>
/// A played particle effect; the particle art itself is a blank placeholder.
/// </summary>
public class ParticleElement : MonoBehaviour
{
    public void Stop()
    {
        gameObject.SetActive(false);
    }
}

public class EffectRoot : MonoBehaviour
{
    public static EffectRoot Inst { get; private set; }

    void Awake()
    {
        Inst = this;
    }

    public ParticleElement PlayParticleElement(string name, Vector3 pos, Vector3 euler, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent != null ? parent : transform;
        go.transform.position = pos;
        go.transform.eulerAngles = euler;
        return go.AddComponent<ParticleElement>();
    }
}
