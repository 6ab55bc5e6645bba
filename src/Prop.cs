/*
 * Collectible prop: a touching head gains one prop up to a cap, then the prop moves to a random
 * spot taken from the parent PropManager's pool.
 */
using UnityEngine;

public class Prop : MonoBehaviour
{
    UISprite sprite;
    PolygonCollider2D box;
    PropManager propManager;
    public int index;

    /// <summary>
    /// Cap on a role's propCount; at 2 the prop is still consumed and relocated but grants nothing.
    /// </summary>
    int maxPropCount = 2;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<UISprite>();
        box = GetComponent<PolygonCollider2D>();

        propManager = transform.parent.GetComponent<PropManager>();

        sprite.enabled = true;
        box.enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "head")
        {
            if (other.transform.parent.GetComponent<RoleFunction>().propCount < maxPropCount)
            {
                other.transform.parent.GetComponent<RoleFunction>().propCount++;
                if (other.transform.parent.tag == "Player")
                {
                    other.transform.parent.GetComponent<PlayerController>().UpdatePropLabel();
                }
            }

            RandomPos();
        }
    }

    void RandomPos()
    {
        if (propManager == null) { return; }
        int randomIndex = Random.Range(0, propManager.otherPos.Length);
        transform.localPosition = propManager.otherPos[randomIndex];
        //新的位置要被别的道具占用，就交换占用位置
        Vector2 temp = propManager.resultPos[index];
        propManager.resultPos[index] = propManager.otherPos[randomIndex];
        propManager.otherPos[randomIndex] = temp;
    }
}
