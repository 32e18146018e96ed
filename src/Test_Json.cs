/*
 * A debug GUI that moves user info to and from JSON. One button logs the email, gold and cash
 * fields of the UserInfoObj singleton as JSON through LitJson. The other feeds a fixed JSON
 * literal to SerializeToUserInfo.
 */
using UnityEngine;

public class Test_Json : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        if (GUILayout.Button("Get UserInfo to json string"))
        {
            UserInfoObj info = UserInfoObj.Inst;
            // The anonymous type's property names become the JSON keys, so they match the keys
            // used in the literal below.
            Debug.Log(LitJson.JsonMapper.ToJson(new { info.google_email, info.gold, info.cash }));
        }

        if( GUILayout.Button("Json string to UserInfo"))
        {
            string js = @"
            {
                ""google_email""        : ""player01@mail.example"",
                ""gold""                : 120,
                ""cash""                : 300
            }";

            UserInfoObj.Inst.SerializeToUserInfo(js);
        }
    }
}
