/*
 * Places five pickups at start. It copies the local positions of the billboard's role entries and
 * draws five distinct ones at random. The undrawn positions are kept in otherPos. For each drawn
 * position it spawns either a prop or an invincible prop, with even odds, and tags it with its
 * slot index.
 */
using UnityEngine;

public class PropManager : MonoBehaviour
{
    Billboard billboard;
    GameObject prop;
    GameObject invincibleProp;
    public Vector2[] roleOriginal;
    public Vector2[] resultPos;
    public Vector2[] otherPos;
    int maxCount = 5;

    // Use this for initialization
    void Start()
    {
        billboard = transform.parent.Find("Camera/Billboard").GetComponent<Billboard>();
        roleOriginal = new Vector2[billboard.rolesList.Count];

        for (int i = 0; i < roleOriginal.Length; i++)
        {
            roleOriginal[i] = billboard.rolesList[i].localPosition;
        }

        resultPos = new Vector2[maxCount];

        for (int i = 0; i < maxCount; i++)
        {
            // This is a partial Fisher–Yates draw: the pick comes from the first Length-i unused
            // entries, then the last unused entry fills the hole. For example, with 8 entries and
            // i=0 picking index 3, slot 3 then receives entry 7.
            int random = Random.Range(0, roleOriginal.Length - i);
            resultPos[i] = roleOriginal[random];
            roleOriginal[random] = roleOriginal[roleOriginal.Length - i - 1];
        }

        // After five draws the first Length-5 entries hold exactly the unpicked positions; fewer
        // than maxCount roles would make this size negative and throw.
        otherPos = new Vector2[roleOriginal.Length - maxCount];
        for (int i = 0; i < roleOriginal.Length - maxCount; i++)
        {
            otherPos[i] = roleOriginal[i];
        }

        prop = Resources.Load("Prefab/prop", typeof(GameObject)) as GameObject;
        invincibleProp = Resources.Load("Prefab/invincibleProp", typeof(GameObject)) as GameObject;

        for (int i = 0; i < maxCount; i++)
        {
            GameObject go;
            // Integer Range(0, 2) yields 0 or 1, so each pickup type has an even chance.
            int random = Random.Range(0, 2);
            if (random == 0)
            {
                go = Instantiate(prop, transform);
                // The index ties each pickup to its slot in resultPos.
                go.GetComponent<Prop>().index = i;
            }
            else
            {
                go = Instantiate(invincibleProp, transform);
                go.GetComponent<InvincibleProp>().index = i;
            }
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            go.transform.localPosition = resultPos[i];
        }
    }
}
