/*
 * Plays a button's click sound when the saved musicEffect setting is 1, and, as a coroutine, posts
 * a gold amount as JSON to the game server's record for the saved id, stopping on an error and
 * otherwise parsing the answer.
 */
using LitJson;
using System.Collections;
using System.Text;
using UnityEngine;

public class MenuFace : MonoBehaviour
{
    public static void MusicManager(UIButton btn)
    {
        if (PlayerPrefs.GetInt("musicEffect") == 1)
        {
            btn.GetComponent<AudioSource>().Play();
        }
    }

    //更新大厅奖励数据
    public static IEnumerator UpdateServerGold(string gold)
    {
        JsonData jd = new JsonData();
        jd["gold"] = gold;
        string id = PlayerPrefs.GetString("id");
        string url = "http://game-server.example/users/" + id + "/gold";
        WWW www = new WWW(url, Encoding.UTF8.GetBytes(jd.ToJson()));
        yield return www;
        if (www.error != null)
            yield break;
        string json = Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
        WWWResult result = JsonMapper.ToObject<WWWResult>(json);
    }
}
