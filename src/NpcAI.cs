/*
 * Steers an NPC car with a four-state machine. Trigger callbacks pick a target and a heading
 * (targetDir) and switch state, and each Update turns transform.up toward targetDir at
 * roleFunction.turnSpeed. Leaving the ±1300 square overrides everything: the car heads for the
 * world origin until it is back inside. A pursuit ends after a random 3–7 s, when a targeted role
 * dies, or when the target leaves the trigger. In Avoid the car drops prop obstacles and may spend
 * an invincibility charge.
 */
using UnityEngine;

public class NpcAI : MonoBehaviour
{
    public NpcState npcState;//枚举型常量

    private Transform head;//角色车头Transform
    private RoleFunction roleFunction;//角色车功能类

    private float pursuitTime;//追逐状态的限定时间
    private float pursuitTimer;//追逐状态的计时器

    private float avoidTimer;//避让状态下计时器

    private Transform target;//追逐目标
    private Vector2 targetDir;//目标方向

    private float usePropInterval;//使用道具的间隔
    private float usePropTimer;//道具计时器

    private UISprite headSprite;
    private UISprite midSprite;
    private UISprite trailSprite;

    private float boundary = 1300;
    private bool arriveBoundary;//抵达边界板块的判断值

    private int attackRateMax = 10;
    /// <summary>
    /// An attack happens when Random.Range(0, 10) &gt; 4, that is, on a roll of 5–9, which is a 50%
    /// chance.
    /// </summary>
    private int attackRate = 6;

    private float useInvincibleDis = 100;

    /// <summary>
    /// The sprites are fetched here because Start calls RandomRole, which writes to them.
    /// </summary>
    void Awake()
    {
        headSprite = GetComponent<UISprite>();
        midSprite = transform.Find("mid").GetComponent<UISprite>();
        trailSprite = transform.Find("trail").GetComponent<UISprite>();
    }

    void Start()
    {
        RandomRole();
        roleFunction = GetComponent<RoleFunction>();
        head = transform.Find("head");
        Init();
    }

    public void Init()
    {
        target = null;
        npcState = NpcState.Idle;
        pursuitTime = Random.Range(3f, 7f);
        pursuitTimer = 0;
        usePropInterval = Random.Range(1f, 4f);
        // Starting the timer equal to the interval makes the first Avoid frame drop an obstacle
        // straight away.
        usePropTimer = usePropInterval;
        arriveBoundary = false;
    }

    public void RandomRole()
    {
        // Picks one of role_0..role_7 and applies it to all three sprites so the parts match.
        string role = "role_" + Random.Range(0, 8).ToString();
        headSprite.spriteName = role + "_head";
        midSprite.spriteName = role + "_mid";
        trailSprite.spriteName = role + "_trail";
    }

    void Update()
    {
        // While in stasis the car neither updates its state nor turns.
        if (roleFunction.isStasis) return;

        AIState();
    }

    private void AIState()
    {
        if (arriveBoundary)
        {
            // Return-to-centre mode skips the state machine and ends only when the car is strictly
            // inside the square on both axes.
            transform.up = Vector2.Lerp(transform.up, targetDir, Time.deltaTime * roleFunction.turnSpeed);
            if (transform.localPosition.x < boundary && transform.localPosition.x > -boundary && transform.localPosition.y < boundary && transform.localPosition.y > -boundary)
            {
                arriveBoundary = false;
            }
            return;
        }
        if (transform.localPosition.x > boundary || transform.localPosition.x < -boundary || transform.localPosition.y > boundary || transform.localPosition.y < -boundary)
        {
            arriveBoundary = true;
            target = null;
            // The negated world position points at the world origin.
            targetDir = -transform.position;
            return;
        }
 
        switch (npcState)
        {
            case NpcState.Idle:
                break;
            case NpcState.Pursuit:
                pursuitTimer += Time.deltaTime;
                if (pursuitTimer >= pursuitTime)
                    Init();
                if (target != null)
                {
                    targetDir = (target.position - head.position).normalized;
                    if (target.tag == "npc" || target.tag == "Player")
                    {
                        if (target.GetComponent<RoleFunction>().isDeath)
                        {
                            Init();
                        }
                    }
                }
                break;
            case NpcState.Eat:
                break;
            case NpcState.Avoid:
                if (roleFunction.propCount > 0)
                {
                    // After each drop the timer counts down and is reset to exactly the interval.
                    // This places one obstacle per 1–4 s interval while charges remain.
                    if (usePropTimer == usePropInterval)
                    {
                        roleFunction.InsPropObstacle();
                        roleFunction.propCount--;
                    }
                    usePropTimer -= Time.deltaTime;
                    if (usePropTimer <= 0)
                    {
                        usePropTimer = usePropInterval;
                    }
                }
                if (roleFunction.invincibleCount > 0 && target != null && Vector2.Distance(target.localPosition, transform.localPosition) < 50 &&!roleFunction.isInvincible)
                {
                    roleFunction.UseInvincibleSkill();
                }
                break;
        }
        //转向到规定的方向
        transform.up = Vector2.Lerp(transform.up, targetDir, Time.deltaTime * roleFunction.turnSpeed);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "propObstacle")
        {
            // Only obstacles within 90° of the head's facing cause a swerve.
            float steerAngle = Vector2.Angle(head.up, other.transform.position - head.position);
            if (steerAngle > 90)
                return;
            target = other.transform;
            // The direction to the obstacle is rotated 40–80°, then kept or reversed at random by
            // RoundDir. There is no return here, so the state is left unchanged.
            targetDir = (Quaternion.Euler(0, 0, Random.Range(40, 80)) * (other.transform.position - head.position).normalized) * RoundDir();
        }
        // Walls are checked before the Pursuit guard, so they interrupt a chase: the car reverses
        // and goes Idle.
        if (other.tag == "wall")
        {
            target = other.transform;
            targetDir = -transform.up;
            npcState = NpcState.Idle;
            return;
        }
        // During a chase, only prop obstacles and walls are handled above this guard.
        if (npcState == NpcState.Pursuit) return;
        if (other.tag == "trail")
        {
            RoleFunction otherRoleFunction = other.GetComponent<Trail>().roleFunction;
            if (otherRoleFunction.transform == transform)
                return;
            // A role at equal speed falls through to the attack branch.
            if (otherRoleFunction.curSpeed > roleFunction.curSpeed)
            {
                //碰到比npc速度高的-躲避
                target = other.transform;
                targetDir = (Quaternion.Euler(0, 0, 180) * transform.up).normalized; 
                npcState = NpcState.Avoid;
                if(otherRoleFunction.curSpeed>1.5f&&roleFunction.invincibleCount>0&&!roleFunction.isInvincible)
                {
                    roleFunction.UseInvincibleSkill();
                }
            }
            else if (!otherRoleFunction.isDeath && !otherRoleFunction.isImmune && Random.Range(0, attackRateMax) > attackRateMax - attackRate)
            {
                //碰到比npc速度低的-攻击
                target = other.transform;
                npcState = NpcState.Pursuit;
            }
        }
        else if (other.tag == "prop" || other.tag == "invincibleProp")
        {
            target = other.transform;
            targetDir = (other.transform.position - head.position).normalized;
            npcState = NpcState.Eat;
        }
        else if (other.tag == "food")
        {
            // An existing food target is kept, so the car does not switch between pellets.
            if (target != null && target.tag == "food")
                return;
            target = other.transform;
            targetDir = (other.transform.position - transform.position).normalized;

            npcState = NpcState.Eat;
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "obstacle")
        {
            // avoidTimer is shared by all obstacles and is never reset on exit. Every 0.3 s of
            // contact, the heading is re-aimed 60–90° off the obstacle.
            avoidTimer += Time.deltaTime;
            if (avoidTimer > 0.3f)
            {
                float steerAngle = Vector2.Angle(head.up, other.transform.position - head.position);
                // Returning here leaves the timer unreset, so the swerve is retried next frame,
                // and the distance check below is also skipped.
                if (steerAngle > 70)
                    return;
                targetDir = (Quaternion.Euler(0, 0, Random.Range(60, 90)) * (other.transform.position - head.position).normalized);
                avoidTimer = 0;
            }
            if (Vector2.Distance(other.transform.localPosition, transform.localPosition) < 50)
            {
                if (roleFunction.invincibleCount > 0 && !roleFunction.isInvincible)
                {
                    roleFunction.UseInvincibleSkill();
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Losing the target ends any state, including Pursuit, and returns to Idle.
        if (other.transform == target)
        {
            target = null;
            npcState = NpcState.Idle;
        }
    }

    private int RoundDir()
    {
        // Random.Range(int, int) excludes the upper bound, so this returns 0 or 1, each half the
        // time.
        int i = Random.Range(0, 2);
        if (i == 0)
            return 1;
        return -1;
    }

    //我们定义了四种状态用于AI:空闲|追逐|躲避|吃
    public enum NpcState
    {
        Idle, Pursuit, Avoid, Eat
    }
}
