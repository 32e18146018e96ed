/*
 * Cycles its Renderer through the materials array, switching to the next one every changeTime
 * seconds and wrapping to the start.
 */
using UnityEngine;

namespace Syrorex.Common
{
public class ChangeMaterial : MonoBehaviour {

    public float changeTime = 0.2f;
    float timeAccum;

    public Material[] materials;
    int materialIndex;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        timeAccum += Time.deltaTime;

        if (timeAccum >= changeTime)
        {
            timeAccum = 0f;

            // An empty or null materials array throws here on the first switch.
            GetComponent<Renderer>().material = materials[materialIndex];

            ++materialIndex;

            if (materialIndex >= materials.Length)
                materialIndex = 0;
        }
	}
}
}
