/*
 * Plain mutable record describing one role on the field, pairing its transform with name, score
 * and speed figures; every property is a bare get/set over a private field with no validation or
 * side effects.
 */
using UnityEngine;
public class PersonalInfo
{
    Transform tsf;
    string name;
    int killCount;
    float curSpeed;
    int ranking;

    public Transform Tsf
    {
        set { this.tsf = value; }
        get { return this.tsf; }
    }
    public string Name
    {
        set { this.name = value; }
        get { return this.name; }
    }
    public int KillCount
    {
        set { this.killCount = value; }
        get { return this.killCount; }
    }
    public float CurSpeed
    {
        set { this.curSpeed = value; }
        get { return this.curSpeed; }
    }
    public int Ranking
    {
        set { this.ranking = value; }
        get { return this.ranking; }
    }
}
