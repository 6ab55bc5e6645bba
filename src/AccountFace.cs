/*
 * Shows the end-of-round results and reports them. Start looks up the child labels and buttons by
 * name and binds the three buttons. It then fills the labels once from the parent ViewFace's
 * RoleFunction. That step also starts two coroutines: one posts the kill count, and the other
 * passes the displayed total to MenuFace.UpdateServerGold. Each button plays a click sound through
 * MenuFace, and the back and restart buttons load the Menu or Game scene.
 */
using LitJson;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AccountFace : MonoBehaviour
{
    private ViewFace viewFace;
    private UILabel killCountLabel;
    private UILabel killCountRewardLabel;
    private UILabel speedLabel;
    private UILabel speedRewardLabel;
    private UILabel rewardLabel;
    private UIButton shareBtn;
    private UIButton backBtn;
    private UIButton restartBtn;

    void Start()
    {
        viewFace = transform.parent.GetComponent<ViewFace>();
        killCountLabel = transform.Find("killCountLabel").GetComponent<UILabel>();
        rewardLabel = transform.Find("rewardLabel").GetComponent<UILabel>();
        killCountRewardLabel = transform.Find("killCountRewardLabel").GetComponent<UILabel>();
        speedLabel = transform.Find("speedLabel").GetComponent<UILabel>();
        speedRewardLabel = transform.Find("speedRewardLabel").GetComponent<UILabel>();
        shareBtn = transform.Find("shareBtn").GetComponent<UIButton>();
        backBtn = transform.Find("backBtn").GetComponent<UIButton>();
        restartBtn = transform.Find("restartBtn").GetComponent<UIButton>();

        // NGUI's EventDelegate binds by method name, so renaming any On...Click handler silently
        // breaks its binding.
        shareBtn.onClick.Add(new EventDelegate(this, "OnShareClick"));
        backBtn.onClick.Add(new EventDelegate(this, "OnBackClick"));
        restartBtn.onClick.Add(new EventDelegate(this, "OnRestartClick"));

        ShowAccount();
    }

    /// <summary>
    /// The speed reward is the ceiling of (max speed × 10 − 5). For example, 0.73 gives 7.30 m/s,
    /// then 2.3, then 3; with 4 kills the total shown is 7.
    /// </summary>
    void ShowAccount()
    {
        int killCount = viewFace.roleFunction.killCount;
        killCountLabel.text = killCount.ToString();
        killCountRewardLabel.text = "+" + killCount.ToString();
        float speed = viewFace.roleFunction.playerMaxSpeed;
        speed *= 10;
        speedLabel.text = speed.ToString("f2") + "m/s";
        float speedReward = speed - 5;
        // This rounds up only when there is a fraction; a whole value such as 2.0 stays 2.
        if ((int)speedReward < speedReward)
        {
            speedReward = (int)speedReward + 1;
        }
        speedRewardLabel.text = "+" + (int)speedReward;
        // The total is read back from rewardLabel.text when it is sent to the server below, so
        // this label must be set before those coroutines start.
        rewardLabel.text = ((int)(killCount + speedReward)).ToString();

        //提交击杀数
        StartCoroutine(PostServerKillCount(killCount));

        //更新大厅奖励数据
        StartCoroutine(MenuFace.UpdateServerGold(rewardLabel.text));
    }

    void OnShareClick()
    {
        MenuFace.MusicManager(shareBtn);
    }

    void OnBackClick()
    {
        MenuFace.MusicManager(backBtn);
        SceneManager.LoadSceneAsync("Menu");
    }

    void OnRestartClick()
    {
        MenuFace.MusicManager(restartBtn);
        SceneManager.LoadSceneAsync("Game");
    }

    /// <summary>
    /// Sends {"kill":"&lt;count&gt;"} as a UTF-8 body to a per-user path built from the "id" stored
    /// in PlayerPrefs. A request error ends the coroutine with nothing else done.
    /// </summary>
    private IEnumerator PostServerKillCount(int killCount)
    {
        JsonData jd = new JsonData();
        jd["kill"] = killCount.ToString();
        string id = PlayerPrefs.GetString("id");
        string url = "http://game-server.example/users/" + id + "/kill";
        WWW www = new WWW(url, Encoding.UTF8.GetBytes(jd.ToJson()));
        yield return www;
        if (www.error != null)
            yield break;
        string json = Encoding.UTF8.GetString(www.bytes, 0, www.bytes.Length);
        WWWResult result = JsonMapper.ToObject<WWWResult>(json);
    }
}
