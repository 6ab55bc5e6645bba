/*
 * Sets up obstacles under this object. On wake it records the local positions of its child
 * transforms. RandomIns loads an obstacle prefab from Resources and spawns five copies as
 * children, each at a random spot inside a fixed square region: four near the corners and one near
 * the centre.
 */
using UnityEngine;

public class ObstacleManager : MonoBehaviour
{
    GameObject obstacle;
    int maxCount = 5;

    /// <summary>
    /// 障碍物生成的八个位置
    /// </summary>
    public Vector2[] obstaclesPos = new Vector2[8];

    private void Awake()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            // obstaclesPos has eight slots, so this loop expects at most eight children; positions
            // are stored in child order.
            obstaclesPos[i] = child.localPosition;
            i++;
        }
    }

    void RandomIns()
    {
        // The prefab is loaded again on each call; each copy keeps the prefab's name and is reset
        // to unit scale under this transform.
        obstacle = Resources.Load("Prefab/obstacle", typeof(GameObject)) as GameObject;
        for (int i = 0; i < maxCount; i++)
        {
            GameObject go = Instantiate(obstacle, transform);
            go.name = obstacle.name;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            // The loop index picks the region, so with maxCount at 5 each case runs exactly once;
            // a larger maxCount would leave the extra copies at the prefab's own local position.
            switch (i)
            {
                case 0:
                    // Integer Random.Range excludes its upper bound, so x falls in -900..-701 and
                    // y in 700..899, the upper-left corner region.
                    go.transform.localPosition = new Vector2(Random.Range(-900, -700), Random.Range(700, 900));
                    break;
                case 1:
                    go.transform.localPosition = new Vector2(Random.Range(-900, -700), Random.Range(-900, -700));
                    break;
                case 2:
                    go.transform.localPosition = new Vector2(Random.Range(700, 900), Random.Range(-900, -700));
                    break;
                case 3:
                    go.transform.localPosition = new Vector2(Random.Range(700, 900), Random.Range(700, 900));
                    break;
                case 4:
                    // The fifth obstacle lands within 200 units of the parent's origin.
                    go.transform.localPosition = new Vector2(Random.Range(-200, 200), Random.Range(-200, 200));
                    break;
            }
        }
    }
}
