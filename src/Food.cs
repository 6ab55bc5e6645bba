/*
 * A food pellet sits at a random spot clear of obstacles. When a role's head touches it, it jumps
 * to a new spot and raises that role's speed; npc-tagged contacts are ignored.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    //贴图
    private UISprite sprite;

    //障碍物管理类
    private ObstacleManager obstacleManager;

    //角色类
    private RoleFunction rf;

    void Start()
    {
        sprite = GetComponent<UISprite>();
        obstacleManager = transform.parent.parent.Find("obstacleManager").GetComponent<ObstacleManager>();
        transform.localPosition = RandomPos();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "npc")
            return;

        if (other.tag == "head")
        {
            rf = other.transform.parent.GetComponent<RoleFunction>();
            transform.localPosition = RandomPos();
            // The reward shrinks as speed rises to 1.5: at 1.0 it is (int)(16 − 10) × 0.001 =
            // 0.006, and at 1.5 it is 0.001. Above 1.5 it is a flat 0.01.
            if (rf.curSpeed <=1.5f)
            {
                rf.RewardSpeed((int)(16 - rf.curSpeed * 10) * 0.001f);
            }
            else
            {
                rf.RewardSpeed(0.01f);
            }
        }

    }

    /// <summary>
    /// Picks integer coordinates in −1300..1299 and recursively retries while the point lies inside
    /// the open 100×100 square around any obstacle. The sprite changes to one of food_0..food_6
    /// only once a point is accepted.
    /// </summary>
    private Vector2 RandomPos()
    {
        Vector2 result = new Vector2(Random.Range(-1300, 1300), Random.Range(-1300, 1300));
        for (int i = 0; i < obstacleManager.obstaclesPos.Length; i++)
        {
            if (result.x > obstacleManager.obstaclesPos[i].x -50 &&
                result.y < obstacleManager.obstaclesPos[i].y +50&&
                result.x < obstacleManager.obstaclesPos[i].x +50&&
                result.y > obstacleManager.obstaclesPos[i].y -50)
            {
                return RandomPos();
            }
        }
        sprite.spriteName = "food_" + Random.Range(0, 7);
        return result;
    }
}
