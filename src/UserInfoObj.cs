/*
 * Holds the signed-in user's details. SerializeToUserInfo reads google_email, gold and cash from a
 * JSON object and replaces each stored value.
 */
using UnityEngine;
using LitJson;

public class UserInfoObj : MonoBehaviour
{
    public static UserInfoObj Inst { get; private set; }

    public string google_email = string.Empty;
    public int gold = 0;
    public int cash = 0;

    void Awake()
    {
        Inst = this;
    }

    public void SerializeToUserInfo(string json)
    {
        JsonData data = JsonMapper.ToObject(json);
        google_email = (string)data["google_email"];
        gold = (int)data["gold"];
        cash = (int)data["cash"];
    }
}
