// The engine's part for the Game scene: its objects and the prefabs, built in code with the names, tags and components that the scripts look up.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameScene
{
    /// <summary>
    /// Role count shared by the billboard rows and the spawned roles: index 0 is the player, 1 to 8
    /// the npcs. The spawn angle i * 360 / Roles uses integer maths, which is exact for 9 (40
    /// degrees apart) but would truncate for 7, since 1 * 360 / 7 = 51.
    /// </summary>
    public const int Roles = 9;

    /// <summary>
    /// Fills Resources.assets and registers Build under "Game" before LoadScene("Game") is called,
    /// so both are in place when the scene loads.
    /// </summary>
    public static void Load()
    {
        Resources.assets["Prefab/food"] = Prefab("food", "food").AddComponent<Food>().gameObject;
        Resources.assets["Prefab/prop"] = Prefab("prop", "prop").AddComponent<Prop>().gameObject;
        Resources.assets["Prefab/invincibleProp"] = Prefab("invincibleProp", "invincibleProp").AddComponent<InvincibleProp>().gameObject;
        Resources.assets["Prefab/propObstacle"] = Prefab("propObstacle", "propObstacle");
        SceneManager.scenes["Game"] = Build;
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Makes a named, tagged object with a sprite and picks its collider by tag: "prop" gets a
    /// polygon of radius 30, "invincibleProp" a 60 by 60 box, and any other tag a circle of radius
    /// 15 for "food" or 25 otherwise.
    /// </summary>
    static GameObject Prefab(string name, string tag)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<UISprite>();
        if (tag == "prop")
            go.AddComponent<PolygonCollider2D>().radius = 30;
        else if (tag == "invincibleProp")
            go.AddComponent<BoxCollider2D>().size = new Vector2(60, 60);
        else
            go.AddComponent<CircleCollider2D>().radius = tag == "food" ? 15 : 25;
        return go;
    }

    static void Build()
    {
        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        root.AddComponent<AudioSource>();
        // 720 UI units span 2 world units, so a child at local y 360 sits at world y 1.
        root.transform.localScale = new Vector3(2 / 720f, 2 / 720f, 1);
        Transform r = root.transform;

        // Every label the HUD shows hangs under Camera. PrintScreen walks this subtree, and Click
        // reaches buttons by paths such as Camera/pauseFace/continueBtn.
        GameObject camera = Add(r, "Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        camera.AddComponent<ViewFace>();
        camera.AddComponent<ReadData>();
        camera.AddComponent<CameraFollow>();
        camera.AddComponent<AudioSource>().playOnAwake = true;
        Transform c = camera.transform;

        GameObject speed = Label(c, "curSpeedLabel", 0, 320).gameObject;
        // Both tweens start disabled (see Tween). Once played, they grow the speed label to 1.5
        // times its size and fade it to 0.3 alpha in 0.2 seconds.
        Tween<TweenScale>(speed, 0.2f).to = new Vector3(1.5f, 1.5f, 1);
        Tween<TweenAlpha>(speed, 0.2f).to = 0.3f;
        Add(c, "mark").AddComponent<UISprite>().gameObject.SetActive(false);

        GameObject pauseFace = Add(c, "pauseFace");
        pauseFace.AddComponent<PauseFace>();
        Button(pauseFace.transform, "continueBtn");
        Button(pauseFace.transform, "backBtn");
        // Deactivated after its buttons are built, so those buttons keep their own active flag but
        // are not activeInHierarchy, and Click reports them as not shown until the face is
        // activated.
        pauseFace.SetActive(false);

        GameObject accountFace = Add(c, "accountFace");
        accountFace.AddComponent<AccountFace>();
        // Scales from (0,0,1) up to the default of (1,1,1) in 0.3 seconds when played forward.
        Tween<TweenScale>(accountFace, 0.3f).from = new Vector3(0, 0, 1);
        foreach (string name in new[] { "killCountLabel", "killCountRewardLabel", "speedLabel", "speedRewardLabel", "rewardLabel" })
            Label(accountFace.transform, name);
        foreach (string name in new[] { "shareBtn", "backBtn", "restartBtn" })
            Button(accountFace.transform, name);
        accountFace.SetActive(false);

        Button(c, "pauseBtn", -580, 300);
        UILabel kill = Label(c, "killCountLabel", 0, 100);
        // Starts disabled, so PrintLabels skips it. Its three one-second tweens fade it to 0, lift
        // it from y 100 to 200 and double its size.
        kill.enabled = false;
        Tween<TweenAlpha>(kill.gameObject, 1).to = 0;
        TweenPosition move = Tween<TweenPosition>(kill.gameObject, 1);
        move.from = new Vector3(0, 100);
        move.to = new Vector3(0, 200);
        Tween<TweenScale>(kill.gameObject, 1).to = new Vector3(2, 2, 1);

        GameObject joystick = Add(c, "joystick", -450, -200);
        joystick.AddComponent<UISprite>();
        joystick.AddComponent<Joystick>();
        Add(joystick.transform, "thumb").AddComponent<UISprite>();
        foreach (string name in new[] { "prop", "invincible" })
        {
            // Makes propBtn at x 400 and invincibleBtn at x 520, both at y -250. They get
            // UIEventListener rather than UIButton, so a click runs a single onClick delegate
            // instead of a list.
            GameObject btn = Add(c, name + "Btn", name == "prop" ? 400 : 520, -250);
            btn.AddComponent<UIEventListener>();
            btn.AddComponent<AudioSource>();
            Label(btn.transform, name + "Label");
        }

        GameObject billboard = Add(c, "Billboard", 500, 300);
        for (int i = 0; i < Roles; i++)
        {
            // Rows step 30 units down, from rank0 at y 0 to rank8 at y -240, and each rankLabel
            // shows the 1-based place.
            Transform row = Add(billboard.transform, "rank" + i, 0, -30 * i).transform;
            row.gameObject.AddComponent<Rank>();
            Label(row, "rankLabel").text = (i + 1).ToString();
            Label(row, "nameLabel");
            Label(row, "speedLabel");
            Label(row, "killCountLabel");
        }

        Add(r, "propManager").AddComponent<PropManager>();
        GameObject obstacleManager = Add(r, "obstacleManager");
        // Places four obstacles at the corners (plus or minus 800) and one at the centre, each
        // tagged "obstacle" with a circle of radius 60.
        foreach (Vector2 p in new[] { new Vector2(-800, 800), new Vector2(-800, -800), new Vector2(800, -800), new Vector2(800, 800), new Vector2(0, 0) })
        {
            GameObject obstacle = Add(obstacleManager.transform, "obstacle", p.x, p.y, "obstacle");
            obstacle.AddComponent<CircleCollider2D>().radius = 60;
            obstacle.AddComponent<Obstacle>();
            Add(obstacle.transform, "Sprite").AddComponent<UISprite>();
        }
        obstacleManager.AddComponent<ObstacleManager>();

        Transform walls = Add(r, "walls").transform;
        // k from -7 to 7 gives 15 walls per side, 60 in all. Centres at plus or minus 1550 with
        // 300-wide boxes put the inner faces at plus or minus 1400, and centres 200 apart overlap
        // by 100, so no gaps are left.
        for (int k = -7; k <= 7; k++)
        {
            foreach (Vector2 p in new[] { new Vector2(1550, k * 200), new Vector2(-1550, k * 200), new Vector2(k * 200, 1550), new Vector2(k * 200, -1550) })
                Add(walls, "wall", p.x, p.y, "wall").AddComponent<BoxCollider2D>().size = new Vector2(300, 300);
        }
        Add(r, "foodManager").AddComponent<FoodManager>();

        for (int i = 0; i < Roles; i++)
        {
            // Rotates (0, 700) counter-clockwise by i times 40 degrees: i = 0 gives (0, 700), and
            // i = 1 gives about (-450, 536).
            Vector2 start = Quaternion.Euler(0, 0, i * 360 / Roles) * new Vector3(0, 700);
            // Only index 0 is named player and tagged "Player". The rest become npc1 to npc8,
            // tagged "npc", which is the tag Role checks.
            Role(r, i == 0 ? "player" : "npc" + i, i == 0 ? "Player" : "npc", start);
        }
        billboard.AddComponent<Billboard>();
    }

    /// <summary>
    /// An "npc" tag adds NpcAI and a 250-radius circle, and any other tag adds PlayerController.
    /// The body's blink pings between full and 0.2 alpha every 0.1 seconds once played.
    /// </summary>
    static void Role(Transform parent, string name, string tag, Vector2 start)
    {
        GameObject body = Add(parent, name, start.x, start.y, tag);
        body.AddComponent<UISprite>();
        TweenAlpha blink = Tween<TweenAlpha>(body, 0.1f);
        blink.to = 0.2f;
        blink.style = UITweener.Style.PingPong;
        body.AddComponent<Rigidbody2D>();
        if (tag == "npc")
        {
            body.AddComponent<NpcAI>();
            body.AddComponent<CircleCollider2D>().radius = 250;
        }
        else
        {
            body.AddComponent<PlayerController>();
        }
        body.AddComponent<RoleFunction>();
        Transform b = body.transform;

        GameObject head = Add(b, "head", 0, 40, "head");
        head.AddComponent<PolygonCollider2D>().radius = 20;
        head.AddComponent<Head>();
        head.AddComponent<AudioSource>();
        GameObject mid = Add(b, "mid");
        mid.AddComponent<UISprite>();
        mid.AddComponent<CircleCollider2D>().radius = 25;
        GameObject trail = Add(b, "trail", 0, -60, "trail");
        trail.AddComponent<UISprite>();
        trail.AddComponent<CircleCollider2D>().radius = 25;
        trail.AddComponent<Trail>();
        Add(b, "node", 0, -60);
        Label(b, "nameLabel", 0, 70);
        Add(b, "immuneSprite").AddComponent<UISprite>();
        // Both the shield's sprite and its 60-radius collider start disabled.
        GameObject invincible = Add(b, "invincibleSprite", 0, 0, "invincible");
        invincible.AddComponent<UISprite>().enabled = false;
        CircleCollider2D shield = invincible.AddComponent<CircleCollider2D>();
        shield.radius = 60;
        shield.enabled = false;
    }

    /// <summary>
    /// The parent setter keeps world position, but the next line overwrites localPosition, so x and
    /// y end up relative to the parent.
    /// </summary>
    static GameObject Add(Transform parent, string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector2(x, y);
        return go;
    }

    static UILabel Label(Transform parent, string name, float x = 0, float y = 0)
    {
        return Add(parent, name, x, y).AddComponent<UILabel>();
    }

    static void Button(Transform parent, string name, float x = 0, float y = 0)
    {
        GameObject go = Add(parent, name, x, y);
        go.AddComponent<UIButton>();
        go.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Every tween starts disabled, and PlayForward or PlayReverse set enabled back to true.
    /// </summary>
    static T Tween<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }
}
