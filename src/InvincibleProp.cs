/*
 * A pickup that gives a role one invincibility charge, up to two held, then moves to another free
 * spot. When that role is the player, the on-screen count is refreshed.
 */
using UnityEngine;

public class InvincibleProp : MonoBehaviour
{
    //贴图
    private UISprite sprite;

    //碰撞器
    private BoxCollider2D box;

    //障碍物/道具管理类
    private ObstacleManager obstacleManager;
    private PropManager propManager;

    //序列
    public int index;

    //最大道具个数
    private int maxPropCount = 2;

    void Start()
    {
        sprite = GetComponent<UISprite>();
        box = GetComponent<BoxCollider2D>();
        obstacleManager = transform.parent.parent.Find("obstacleManager").GetComponent<ObstacleManager>();
        propManager = transform.parent.GetComponent<PropManager>();
        sprite.enabled = true;
        box.enabled = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "head")
        {
            //如果当前拥有的道具数小于一定量
            if (other.transform.parent.GetComponent<RoleFunction>().invincibleCount < maxPropCount)
            {
                other.transform.parent.GetComponent<RoleFunction>().invincibleCount += 1;
                if (other.transform.parent.tag == "Player")
                {
                    other.transform.parent.GetComponent<PlayerController>().UpdateInvincibleLabel();
                }
            }
            // Relocates even when the role is already full, so the pickup is used up either way.
            RandomPos();
        }
    }

    /// <summary>
    /// Swaps this prop's slot with a random free position. resultPos[index] holds where the prop is
    /// and otherPos holds untaken spots, so the old spot returns to otherPos for later moves. index
    /// must be this prop's slot in resultPos.
    /// </summary>
    private void RandomPos()
    {
        int serialNum = Random.Range(0, propManager.otherPos.Length);
        transform.localPosition = propManager.otherPos[serialNum];
        Vector2 temp = propManager.resultPos[index];
        propManager.resultPos[index] = propManager.otherPos[serialNum];
        propManager.otherPos[serialNum] = temp;
    }
}
