/*
 * Reacts to this head's trigger contacts on behalf of the parent's RoleFunction, with the other
 * collider's tag choosing the outcome. Running into an invincible role kills this role and rewards
 * that one. Eating another role's trail kills its owner and rewards this role. Head-on hits and
 * walls reached while invincible reverse this role, while other obstacles kill it. Bombs trigger
 * PropSkill. After a kill, NPC AI is reinitialised, while for the player a kill label and sound
 * play instead.
 */
using UnityEngine;

public class Head : MonoBehaviour
{
    private RoleFunction roleFunction;//角色功能类
    private NpcAI npcAI;
    private ViewFace viewFace;

    private AudioSource eatAudio;//吃到其他玩家板块的音效
    private AudioSource hitAudio;//撞到静态障碍物的音效
    private float reduceSpeed_propObstacle = -0.15f;//炸弹炸到减速比例

    void Start()
    {
        roleFunction = transform.parent.GetComponent<RoleFunction>();
        viewFace = transform.parent.parent.Find("Camera").GetComponent<ViewFace>();

        // Audio is cached only for the player when musicEffect is on; otherwise both sources stay
        // null and the later null checks skip playback.
        if(transform.parent.tag == "npc")
        {
            npcAI = transform.parent.GetComponent<NpcAI>();
        }
        else
        {
            if (PlayerPrefs.GetInt("musicEffect") == 0)
                return;
            eatAudio = GetComponent<AudioSource>();
            hitAudio = FindObjectOfType<UIRoot>().transform.GetComponent<AudioSource>();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //撞到处于无敌状态的角色
        if (other.tag == "invincible")
        {
            //若当前角色处于免疫状态,就不进行任何操作
            if (roleFunction.isImmune)
                return;
            RoleFunction otherRoleFunc = other.transform.parent.GetComponent<RoleFunction>();
            // Reward grows with this role's speed and falls as its ranking number rises, e.g.
            // curSpeed 1, ranking 1 gives (10-5)/0.11*0.001 ≈ 0.045.
            otherRoleFunc.RewardSpeed(((roleFunction.curSpeed * 10 - 5) / (0.1f + roleFunction.ranking * 0.01f)) * 0.001f);
            otherRoleFunc.killCount++;
            roleFunction.Death();
            // Death runs before Rebirth so the role is cleared before it respawns.
            roleFunction.Rebirth();
            if (otherRoleFunc.tag == "npc")
            {
                otherRoleFunc.GetComponent<NpcAI>().Init();
            }
            else
            {                
                viewFace.ShowKillLabel(otherRoleFunc.killCount);
                if (PlayerPrefs.GetInt("musicEffect") == 1)
                    otherRoleFunc.transform.Find("head").GetComponent<AudioSource>().Play();
            }
        }
        //撞到其他角色车的头部
        else if (other.tag == "head")
        {
            RoleFunction otherRoleFunction = other.transform.parent.GetComponent<RoleFunction>();
            // Either side being immune or dead cancels the collision.
            if(otherRoleFunction.isImmune||roleFunction.isImmune||otherRoleFunction.isDeath||roleFunction.isDeath)
                return;

            roleFunction.ReverseStart(roleFunction.transform.localPosition);
            if (transform.parent.tag == "npc")
                npcAI.Init();
        }
        //击中其他角色的板块
        else if (other.tag == "trail")
        {
            RoleFunction otherRoleFunction = other.GetComponent<Trail>().roleFunction;
            // The last check ignores contact with this role's own trail.
            if (otherRoleFunction.isImmune || otherRoleFunction.isDeath || roleFunction.isImmune || roleFunction.isDeath || otherRoleFunction.transform == transform.parent)
                return;
            // Same formula as the invincible case but with factor 0.01, so eating a trail pays ten
            // times more: curSpeed 1, ranking 1 gives ≈ 0.45.
            roleFunction.RewardSpeed(((otherRoleFunction.curSpeed * 10 - 5) / (0.1f + otherRoleFunction.ranking * 0.01f)) * 0.01f);
            roleFunction.killCount++;
            otherRoleFunction.Death();
            otherRoleFunction.Rebirth();
            if (transform.parent.tag == "npc")
            {
                npcAI.Init();
            }
            else
            {                
                viewFace.ShowKillLabel(roleFunction.killCount);            
                if (eatAudio != null)
                    eatAudio.Play();
            }
        }             
        //撞到障碍物
        else if (other.tag == "obstacle" || other.tag == "wall")
        {
            if(hitAudio!=null)
                hitAudio.Play();
            if (roleFunction.isInvincible)
            {
                roleFunction.ReverseStart(roleFunction.transform.localPosition);
            }
            else
            {
                roleFunction.Death();
                roleFunction.Rebirth();
            }
        }
        //撞到如炸弹的公共障碍物
        else if (other.tag == "propObstacle")
        {
            //移除当前炸弹
            Destroy(other.gameObject);
            // The bomb is destroyed even when an invincible role hits it; only the skill effect is
            // skipped.
            if (roleFunction.isInvincible)
            {
                return;
            }
            roleFunction.PropSkill();
        }
    }
}
