/*
 * Runs one racing role, either the player or an npc as chosen by tag. Each frame it moves the role
 * along its up axis at curSpeed, pulls the detached trail toward the node and keeps the name label
 * at a fixed offset. Init respawns the role near its start position with a short immunity. Death
 * hides it, and Rebirth schedules the respawn for npcs. All speed changes go through RewardSpeed,
 * which clamps the speed, updates the player's UI and speed history, and refreshes the billboard.
 * The stasis, reverse, invincible and prop-stop effects toggle colliders and speed, using Invoke
 * timers to end.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleFunction : MonoBehaviour
{
    ReadData readData;
    Billboard billboard;
    /// <summary>
    /// 速度阶段，用来分档棋的，没实际意义。
    /// </summary>
    const float speedStage = 1.5f;
    public float curSpeed;
    public float turnSpeed;
    public Vector3 dir;
    public Vector2 originalPos;
    /*最小速度*/
    float minSpeed = 0.5f;
    /*最大速度*/
    float maxSpeed = 2f;
    //人物重生时间
    int rebirthTime = 1;
    NpcAI npcAI;
    public bool isDeath;
    public bool isImmune;
    //免疫时间
    float immuneTime = 1f;
    UISprite immuneSprite;
    ViewFace viewFace;
    public Transform trail;
    Transform node;
    public UILabel nameLabel;
    Vector3 offsetNameLabel;
    public int ranking;
    public int killCount;
    public float playerMaxSpeed;
    public int propCount;
    /// <summary>
    /// 当前使用的道具持续时间
    /// </summary>
    float propTime = 2f;
    public bool isStasis;
    TweenAlpha tweenAlpha;
    UISprite bodySprite;
    PolygonCollider2D headCol;
    CircleCollider2D midCol;
    CircleCollider2D trailCol;
    public bool isInvincible;
    CircleCollider2D invincibleCircle;
    UISprite invincibleSprite;
    public int invincibleCount;
    float invincibleTime = 1f;

    float gameTime;
    GameObject propObstacle;

    //记录速度
    public List<float> noteSpeed = new List<float>();
    //记录速度对应的时间
    public List<float> noteTime = new List<float>();
    private void Start()
    {
        // The tag decides which Camera components are fetched: an npc gets NpcAI and ReadData, any
        // other tag gets ViewFace.
        if (transform.tag == "npc")
        {
            npcAI = GetComponent<NpcAI>();
            readData = transform.parent.Find("Camera").GetComponent<ReadData>();
        }
        else
        {
            viewFace = transform.parent.Find("Camera").GetComponent<ViewFace>();
        }
        billboard = transform.parent.Find("Camera/Billboard").GetComponent<Billboard>();

        trail = transform.Find("trail");
        originalPos = transform.localPosition;
        turnSpeed = 10f;
        immuneSprite = transform.Find("immuneSprite").GetComponent<UISprite>();

        invincibleSprite = transform.Find("invincibleSprite").GetComponent<UISprite>();
        invincibleCircle = invincibleSprite.GetComponent<CircleCollider2D>();

        headCol = transform.Find("head").GetComponent<PolygonCollider2D>();
        midCol = transform.Find("mid").GetComponent<CircleCollider2D>();
        trailCol = trail.GetComponent<CircleCollider2D>();

        tweenAlpha = GetComponent<TweenAlpha>();
        bodySprite = GetComponent<UISprite>();

        node = transform.Find("node");
        // The trail and name label are moved to the parent so they stop following this transform's
        // motion and rotation; Move and Update then reposition them by hand.
        trail.parent = transform.parent;

        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        nameLabel.transform.parent = transform.parent;

        // The offset is measured once in world space and reapplied every frame, so the label keeps
        // its place however the role turns.
        offsetNameLabel = nameLabel.transform.position - transform.position;
        Init();

        if (transform.tag == "npc")
        {
            // This overrides the minSpeed that Init set; the float range gives an npc a start
            // speed from 0.5 to 1.5.
            curSpeed = Random.Range(minSpeed, maxSpeed - minSpeed);
        }
        else
        {
            // The player's speed history starts with minSpeed at game time 0.
            noteSpeed.Add(curSpeed);
            noteTime.Add(gameTime);
        }
    }

    void Init()
    {
        propCount = 1;
        invincibleCount = 1;
        isInvincible = false;
        isStasis = false;
        isDeath = false;
        curSpeed = minSpeed;
        // Integer ranges put the spawn point between -200 and 199 units from the original position
        // on each axis.
        transform.localPosition = originalPos + new Vector2(Random.Range(-200, 200), Random.Range(-200, 200));
        // Snapping the trail to the node stops it from sliding over from where the role died.
        trail.position = node.position;
        dir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized;
        transform.up = dir.normalized;

        gameObject.SetActive(true);
        trail.gameObject.SetActive(true);

        isImmune = true;
        immuneSprite.enabled = true;
        // Immunity ends after immuneTime seconds through a by-name Invoke, so renaming Immune
        // would silently stop it from ever ending.
        Invoke("Immune", immuneTime);

        // The player path requires a PlayerController on the same object.
        if (transform.tag == "Player")
        {
            GetComponent<PlayerController>().UpdatePropLabel();
            GetComponent<PlayerController>().UpdateInvincibleLabel();
            nameLabel.text = PlayerPrefs.GetString("playerName");
            playerMaxSpeed = curSpeed;
            viewFace.ShowCurSpeed(curSpeed);
        }
        else
        {
            nameLabel.text = readData.GetName();
        }

        nameLabel.transform.position = transform.position + offsetNameLabel;
        nameLabel.gameObject.SetActive(true);
    }

    public void RewardSpeed(float rewardSpeed)
    {
        // The speed stays within 0.5..2; for example, 1.98 + 0.05 ends at 2.0. A negative curSpeed
        // would also be raised to minSpeed here.
        curSpeed += rewardSpeed;
        curSpeed = Mathf.Clamp(curSpeed, minSpeed, maxSpeed);
        if (transform.tag == "Player")
        {
            // A zero reward falls into the alpha branch, the same as a penalty.
            if (rewardSpeed > 0)
            {
                viewFace.ShowSpeedScale_PlayForward();
                StartCoroutine(viewFace.ShowSpeedScale_PlayReverse());
                if (curSpeed > playerMaxSpeed)
                {
                    playerMaxSpeed = curSpeed;
                }
            }
            else
            {
                viewFace.ShowSpeedAlpha_PlayForward();
                StartCoroutine(viewFace.ShowSpeedAlpha_PlayReverse());
            }
            viewFace.ShowCurSpeed(curSpeed);

            // Speed and time are appended in pairs, so both lists stay the same length.
            noteSpeed.Add(curSpeed);
            noteTime.Add(gameTime);

        }
        UpdateRank();
    }

    private void Update()
    {
        gameTime += Time.deltaTime;

        nameLabel.transform.position = transform.position + offsetNameLabel;

        if (isReverseMove)
        {
            ReverseMove();
        }

        Move();
    }

    void Move()
    {
        // The lerp factor is deltaTime × |curSpeed| × 14, roughly 0.23 per frame at speed 1 and 60
        // fps. The absolute value keeps the trail closing on the node while the role moves
        // backwards.
        trail.position = Vector2.Lerp(trail.position, node.position, Time.deltaTime * Mathf.Abs(curSpeed) * 14);
        // Translate works in local space by default, so the role moves along its own up axis, and
        // backwards when the speed is negative.
        transform.Translate(Vector2.up * Time.deltaTime * curSpeed);
    }

    public void Death()
    {
        isDeath = true;
        // The trail and label are separate objects after Start, so each is hidden on its own.
        trail.gameObject.SetActive(false);
        gameObject.SetActive(false);
        nameLabel.gameObject.SetActive(false);

        if (transform.tag == "npc")
        {
            // The npc's name is handed back to ReadData.
            readData.RemoveName(nameLabel.text);
        }
        else
        {
            viewFace.ShowAccountFace();
        }
    }

    public void Rebirth()
    {
        if (transform.tag == "npc")
        {
            ranking = 0;
            npcAI.Init();
            npcAI.RandomRole();
            Invoke("Init", rebirthTime);
        }
        else
        {
            // The player is not re-initialised here; only its speed is zeroed.
            curSpeed = 0f;
        }

        // The billboard refresh waits the same rebirthTime as an npc's Init.
        Invoke("UpdateRank", rebirthTime);
    }

    void Immune()
    {
        isImmune = false;
        immuneSprite.enabled = false;
    }

    #region 吃到道具相关逻辑

    public void InsPropObstacle()
    {
        // Each call loads the prefab and overwrites propObstacle; the obstacle is dropped at the
        // trail's position under the same parent, behind the role.
        propObstacle = Instantiate(Resources.Load("Prefab/propObstacle", typeof(GameObject)) as GameObject);
        propObstacle.transform.parent = transform.parent;
        propObstacle.transform.localScale = new Vector3(1f, 1f, 1f);
        propObstacle.transform.localPosition = trail.localPosition;
    }

    void UpdateRank()
    {
        billboard.UpdatePersonalInfo(nameLabel.text, curSpeed, killCount, transform);
        billboard.SortRank();
    }

    /// <summary>
    /// 角色进入抽搐状态
    /// </summary>
    public void StasisStart()
    {
        isStasis = true;
        tweenAlpha.PlayForward();
        // All three colliders are turned off for the whole stasis.
        headCol.enabled = false;
        midCol.enabled = false;
        trailCol.enabled = false;
    }

    /// <summary>
    /// 停止抽搐状态
    /// </summary>
    public void StasisEnd()
    {
        isStasis = false;
        // Instead of playing the tween back, it is disabled and the sprite reset to opaque white.
        tweenAlpha.enabled = false;
        bodySprite.color = new Color(1, 1, 1, 1);
        headCol.enabled = true;
        midCol.enabled = true;
        // The trail collider stays off while invincible; InvicibleSkillEnd performs the mirror
        // check against stasis, so whichever effect ends last turns it back on.
        if (!isInvincible)
        {
            trailCol.enabled = true;
        }
    }

    public void ReverseMove()
    {
        // Distance is measured from the pos passed to ReverseStart, not from where reversing
        // began. Once it reaches 500 the speed flips back and loses 0.05; for example, 1.0 becomes
        // -1.0, then 1.0, then 0.95.
        if (Vector2.Distance(transform.localPosition, reverseStartPos) >= reverseDis)
        {
            StasisEnd();
            isReverseMove = false;
            curSpeed *= -1f;
            RewardSpeed(-0.05f);
        }
    }
    #endregion

    #region 吃到反转道具
    bool isReverseMove;
    Vector2 reverseStartPos;
    float reverseDis = 500f;

    /// <summary>
    /// 使用反转道具
    /// </summary>
    /// <param name="pos">随机生成的位置</param>
    public void ReverseStart(Vector2 pos)
    {
        // Stasis is not restarted if it is already active.
        if (!isStasis)
        {
            StasisStart();
        }

        isReverseMove = true;
        reverseStartPos = pos;
        // A negative speed makes Move carry the role backwards until ReverseMove ends the
        // reversal.
        curSpeed *= -1;
    }
    #endregion

    #region 使用无敌道具的技能
    /// <summary>
    /// 无敌技能的持续时间
    /// </summary>
    public void UseInvincibleSkill()
    {
        // No count check is made here; PlayerController checks for remaining charges before
        // calling.
        invincibleCount--;
        isInvincible = true;
        invincibleCircle.enabled = true;
        invincibleSprite.enabled = true;
        //trail不可与障碍物碰撞的话，障碍物也不会与其他方的trail碰撞了
        trailCol.enabled = false;
        // The by-name Invoke must match the method's exact spelling.
        Invoke("InvicibleSkillEnd", invincibleTime);
    }

    /// <summary>
    /// 无敌技能结束。
    /// </summary>
    void InvicibleSkillEnd()
    {
        invincibleCircle.enabled = false;
        invincibleSprite.enabled = false;
        isInvincible = false;
        if (!isStasis)
        {
            trailCol.enabled = true;
        }
    }
    #endregion

    #region 使用道具停止技能

    float noteCurSpeed;
    public void PropSkill()
    {
        // A second call before PropSkillEnd runs saves the already-zeroed speed, so the restore
        // would give 0.
        noteCurSpeed = curSpeed;
        curSpeed = 0;
        StasisStart();
        Invoke("PropSkillEnd", propTime);
    }

    void PropSkillEnd()
    {
        StasisEnd();
        curSpeed = noteCurSpeed;
    }

    #endregion

    void NoteTxt()
    {
        string path_speed;
        string path_time;
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the files go under persistentDataPath; on other platforms they go under
            // the project's Assets folder.
            path_speed = Application.persistentDataPath + "//speed.txt";
            path_time = Application.persistentDataPath + "//time.txt";
        }
        else
        {
            path_speed = "Assets/speed.txt";
            path_time = "Assets/time.txt";
        }
        System.IO.StreamWriter sw;

        System.IO.FileInfo file = new System.IO.FileInfo(Application.persistentDataPath + "//speed.txt");
        // CreateText().Close() empties the file first, so AppendText then writes only the recorded
        // speeds, one per line.
        file.CreateText().Close();
        sw = file.AppendText();
        for (int i = 0; i < noteSpeed.Count; i++)
        {
            sw.WriteLine(noteSpeed[i]);
        }
        sw.Close();
    }
}
