using UnityEngine;
using Syrorex.Common;

public class Test_Keeper_Camera : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Sends "CameraPreRender" just before this camera renders, every frame it draws.
    /// </summary>
    void OnPreRender()
    {
        Broadcaster.SendEvent("CameraPreRender");
    }
}
