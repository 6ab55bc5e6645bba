/*
 * Builds a speed leaderboard over every role car: Awake gathers all "npc"-tagged objects plus the
 * "Player" object, and Start turns each into a PersonalInfo record read from its RoleFunction.
 * SortRank orders the records by speed, fastest first, then redraws the child rank panels and
 * writes each role's 1-based position back to its RoleFunction. UpdatePersonalInfo only changes
 * stored values, so SortRank must be called afterwards for the panels and rankings to change.
 * Start relies on Awake having filled rolesList first.
 */
using System.Collections.Generic;
using UnityEngine;

public class Billboard : MonoBehaviour
{
    private List<Transform> rankList = new List<Transform>();
    public PersonalInfo[] personalInfo;
    public List<Transform> rolesList = new List<Transform>();

    void Awake()
    {
        //获取排行榜上的所有角色车
        GameObject[] npcs = GameObject.FindGameObjectsWithTag("npc");
        for (int i = 0; i < npcs.Length; i++)
        {
            rolesList.Add(npcs[i].transform);
        }
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        rolesList.Add(player);
    }

    void Start()
    {
        //获取排行榜上的所有名次框
        foreach (Transform t in transform)
        {
            // Panels are taken in hierarchy order, so the first child whose name contains "rank"
            // becomes the first-place slot.
            if (t.name.Contains("rank"))
            {
                rankList.Add(t);
            }
        }

        //初始化个人信息
        personalInfo = new PersonalInfo[rolesList.Count];
        for (int i = 0; i < personalInfo.Length; i++)
        {
            personalInfo[i] = new PersonalInfo();
            RoleFunction rf = rolesList[i].GetComponent<RoleFunction>();
            personalInfo[i].Tsf = rolesList[i];
            personalInfo[i].Name = rf.nameLabel.text;
            // Speed is kept ten times larger than RoleFunction.curSpeed; UpdatePersonalInfo
            // applies the same factor.
            personalInfo[i].CurSpeed = rf.curSpeed * 10;
            personalInfo[i].KillCount = rf.killCount;
        }

        SortRank();
    }

    //速度排序 (气泡排序)
    public void SortRank()
    {
        for (int i = 0; i < personalInfo.Length; i++)
        {
            for (int j = 0; j < personalInfo.Length - i - 1; j++)
            {
                // Swapping only when the left record is slower gives descending order and keeps
                // equal speeds in place, e.g. speeds 3,5 become 5,3.
                if (personalInfo[j].CurSpeed < personalInfo[j + 1].CurSpeed)
                {
                    PersonalInfo temp = personalInfo[j];
                    personalInfo[j] = personalInfo[j + 1];
                    personalInfo[j + 1] = temp;
                }
            }
        }
        UpdateShowRank();
    }

    private void UpdateShowRank()
    {
        for (int i = 0; i < rankList.Count; i++)
        {
            Rank rank = rankList[i].GetComponent<Rank>();
            rank.UpdateShow(personalInfo[i].Name, personalInfo[i].CurSpeed, personalInfo[i].KillCount, personalInfo[i].Tsf);
            // Panel i shows record i, so ranking is the sorted index plus one.
            personalInfo[i].Tsf.GetComponent<RoleFunction>().ranking = i + 1;
        }
    }

    //更新角色车在数组中存储的信息
    public void UpdatePersonalInfo(string name, float curSpeed, int killCount, Transform tsf)
    {
        for (int i = 0; i < personalInfo.Length; i++)
        {
            // Records are matched by transform, so the role is still found after a name change.
            if (personalInfo[i].Tsf == tsf)
            {
                if (personalInfo[i].Name != name)
                {
                    personalInfo[i].Name = name;
                }
                personalInfo[i].CurSpeed = curSpeed * 10;
                personalInfo[i].KillCount = killCount;
                break;
            }
        }
    }
}
