/*
 * Shows one row of the leaderboard. Start caches the rank, name, speed and kill-count labels.
 * UpdateShow fills in the name, speed and kills and colours the whole row red for the "Player" tag
 * and gray for anything else.
 */
using UnityEngine;

public class Rank : MonoBehaviour
{
    UILabel rankLabel;
    UILabel nameLabel;
    UILabel speedLabel;
    UILabel killCountLabel;
    // Use this for initialization
    void Start()
    {
        rankLabel = transform.Find("rankLabel").GetComponent<UILabel>();
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        speedLabel = transform.Find("speedLabel").GetComponent<UILabel>();
        killCountLabel = transform.Find("killCountLabel").GetComponent<UILabel>();
    }

    public void UpdateShow(string name, float curSpeed, int killCount, Transform tsf)
    {
        nameLabel.text = name;
        // "f2" formats with two decimals, so 1.5 shows as "1.50".
        speedLabel.text = curSpeed.ToString("f2");
        killCountLabel.text = killCount.ToString();

        if (tsf.tag == "Player")
        {
            rankLabel.color = killCountLabel.color = speedLabel.color = nameLabel.color = Color.red;
        }
        else
        {
            rankLabel.color = killCountLabel.color = speedLabel.color = nameLabel.color = Color.gray;
        }
    }
}
