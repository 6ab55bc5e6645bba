/*
 * Loads names, one per line, from the ChineseName text resource at Awake and hands out random
 * ones, tracking issued names so none repeats until RemoveName frees it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReadData : MonoBehaviour
{
    string[] datas;
    List<string> names = new List<string>();

    private void Awake()
    {
        ReadName();
    }
    void ReadName()
    {
        datas = Resources.Load<TextAsset>("ChineseName").ToString().Split('\n');
        if (datas == null) { return; }
    }

    public string GetName()
    {
        int random = Random.Range(0, datas.Length);
        string ret = datas[random];
        if (names.Contains(ret))
        {
            // A taken name triggers a fresh random draw until an unused one is found.
            ret = GetName();
        }
        names.Add(ret);
        return ret;
    }

    /// <summary>
    /// 重生时要把原来的名字移出names
    /// </summary>
    /// <param name="name"></param>
    public void RemoveName(string name)
    {
        if (names.Contains(name))
        {
            names.Remove(name);
        }
    }
}
