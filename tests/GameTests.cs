using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// UI Root of the scene in play; it is looked up again after a restart, since loading a scene
    /// replaces every object.
    /// </summary>
    Transform root;
    RoleFunction player;
    RoleFunction npc;
    /// <summary>
    /// Takes console output from Play on, so printed "sound: parent/name" lines and coroutine
    /// exception reports can be searched; a second Play appends to it.
    /// </summary>
    StringWriter output = new StringWriter();

    // The Game scene as the example builds it, after its first frame; the NPCs not named are taken out of play,
    // and with them the food and props, which tests that need them spawn where they are wanted.
    void Play(string[] keep, params string[] prefs)
    {
        // Each setting is split at '=' into key and value; the defaults come first so extras such
        // as "musicEffect=0" replace them, and because PlayerPrefs outlive a test, every Play
        // restores the defaults.
        foreach (string setting in new[] { "playerName=Tester", "useRole=role_3", "id=7", "musicEffect=1", "musicSound=1" }.Concat(prefs))
            PlayerPrefs.SetString(setting.Split('=')[0], setting.Split('=')[1]);
        Console.SetOut(output);
        // A pointer left held by an earlier test would otherwise steer the player.
        Input.mouseHeld = false;
        GameScene.Load();
        // Engine.Frame keeps calling Awake and Start until none are left, so every role, label and
        // manager is set up for the lookups below.
        Engine.Frame();
        root = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
        player = Role("player");
        npc = Role("npc1");
        for (int i = 1; i < GameScene.Roles; i++)
        {
            if (!keep.Contains("npc" + i))
                Role("npc" + i).Death();
        }
        // Food and props are removed only when some NPC was dropped; keeping every NPC leaves them
        // in place.
        if (keep.Length < GameScene.Roles - 1)
        {
            foreach (string tag in new[] { "food", "prop", "invincibleProp" })
                foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
                    UnityEngine.Object.Destroy(go);
        }
    }

    RoleFunction Role(string name) => root.Find(name).GetComponent<RoleFunction>();

    string Text(string path) => root.Find(path).GetComponent<UILabel>().text;

    // Moves a role, and the trail that it drags, so that its part stands on the target.
    static void Put(RoleFunction rf, Transform part, Vector3 target)
    {
        // With the part at (1, 0) and the target at (3, 1), role and trail both move by (2, 1).
        Vector3 offset = target - part.position;
        rf.transform.position += offset;
        rf.trail.position += offset;
    }

    // Sets a role down at a local position, heading right at its lowest speed, with one prop of each kind.
    static void Place(RoleFunction rf, float x, float y)
    {
        rf.curSpeed = 0.5f;
        rf.propCount = rf.invincibleCount = 1;
        rf.transform.up = new Vector2(1, 0);
        // x and y count in pixels of the 720-pixel-high screen, 2/720 world units each, from the
        // parent's position: (-600, 400) lands about (-1.67, 1.11) away.
        Put(rf, rf.transform, rf.transform.parent.position + new Vector3(x, y) * (2 / 720f));
    }

    // Sets the player and npc1 down far apart, in lanes that no obstacle crosses.
    void SetApart()
    {
        Place(player, -600, 400);
        Place(npc, -600, -400);
    }

    /// <summary>
    /// Returns the first billboard row, from rank0 up, whose name matches; First throws if none
    /// does.
    /// </summary>
    string RowOf(string name) => Enumerable.Range(0, GameScene.Roles).Select(i => "Camera/Billboard/rank" + i).First(row => Text(row + "/nameLabel") == name);

    static Transform Head(RoleFunction rf) => rf.transform.Find("head");

    GameObject Spawn(string prefab, Vector3 at)
    {
        // One frame runs the new object's Awake and Start, and the position is set only
        // afterwards, so it stands at the given point whatever those did.
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load(prefab, typeof(GameObject)) as GameObject, root.Find("propManager"));
        Engine.Frame();
        go.transform.position = at;
        return go;
    }

    [Fact]
    public void StartPlacesRolesFoodAndProps()
    {
        Play(new[] { "npc1", "npc2", "npc3", "npc4", "npc5", "npc6", "npc7", "npc8" });
        Assert.Equal("Tester", player.nameLabel.text);
        Assert.Equal("role_3_head", player.GetComponent<UISprite>().spriteName);
        // Every NPC must take a name from ChineseName.txt, one per line, and the eight kept NPCs
        // eight different ones.
        string[] names = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "ChineseName.txt"));
        RoleFunction[] roles = Enumerable.Range(0, GameScene.Roles).Select(i => Role(i == 0 ? "player" : "npc" + i)).ToArray();
        Assert.All(roles.Skip(1), rf => Assert.Contains(rf.nameLabel.text, names));
        Assert.Equal(8, roles.Skip(1).Select(rf => rf.nameLabel.text).Distinct().Count());
        Assert.All(roles, rf => Assert.True(rf.isImmune && Vector2.Distance(rf.transform.localPosition, rf.originalPos) < 290));
        Assert.Equal(0.5f, player.noteSpeed[0]);
        // The speed label is curSpeed times ten with two decimals: 0.5 reads "5.00m/s".
        Assert.Equal((player.curSpeed * 10).ToString("f2") + "m/s", Text("Camera/curSpeedLabel"));
        Assert.Equal(player.propCount.ToString(), Text("Camera/propBtn/propLabel"));
        Assert.Equal(player.invincibleCount.ToString(), Text("Camera/invincibleBtn/invincibleLabel"));

        // 1.1 seconds is 66 frames, past the start-up immunity of every living role.
        Engine.Run(1.1f);
        Assert.All(roles.Where(rf => !rf.isDeath), rf => Assert.False(rf.isImmune));
        GameObject[] food = GameObject.FindGameObjectsWithTag("food");
        Assert.Equal(150, food.Length);
        Vector2[] obstacles = root.Find("obstacleManager").GetComponent<ObstacleManager>().obstaclesPos;
        // No food may stand within 50 units on both axes of an obstacle position.
        Assert.All(food, f => Assert.DoesNotContain(obstacles, o => Mathf.Abs(f.transform.localPosition.x - o.x) < 50 && Mathf.Abs(f.transform.localPosition.y - o.y) < 50));
        Assert.Equal(5, root.Find("propManager").Cast<Transform>().Count(p => roles.Any(rf => (Vector2)p.localPosition == rf.originalPos)));
        Transform obstacle = root.Find("obstacleManager/obstacle");
        Vector3 up = obstacle.up;
        Engine.Frame();
        Assert.NotEqual((Vector2)up, (Vector2)obstacle.up);
    }

    [Fact]
    public void PointerSteersThePlayerAndTheCameraFollows()
    {
        Play(new string[0]);
        Transform player = root.Find("player");
        Transform thumb = root.Find("Camera/joystick/thumb");
        Input.mousePosition = new Vector3(50, 700);
        Input.mouseHeld = true;
        Vector3 heading = player.up;
        Engine.Run(0.5f);
        Assert.Equal((Vector2)heading, (Vector2)player.up);

        // Held right of and below the centre (640, 360), the thumb settles 80 to the right and the
        // player turns right, with the camera on it.
        Input.mousePosition = new Vector3(900, 160);
        Engine.Run(1);
        Assert.Equal(new Vector2(80, 0), (Vector2)thumb.localPosition);
        Assert.True(player.up.x > 0.99f);
        Assert.True(Vector2.Distance(root.Find("Camera").position, player.position) < 0.1f);
        Input.mousePosition = new Vector3(190, 150);
        Engine.Run(1);
        Assert.True(Mathf.Abs(player.up.x) < 0.01f && player.up.y < 0);
        Input.mouseHeld = false;
        Engine.Frame();
        Assert.Equal(Vector2.zero, (Vector2)thumb.localPosition);
    }

    [Fact]
    public void FoodSpeedsUpByItsRule()
    {
        Play(new string[0]);
        Place(player, -600, 400);
        GameObject food = Spawn("Prefab/food", Head(player).position);
        Vector3 at = food.transform.position;
        Engine.Frame();
        // Food at the lowest speed adds 0.011, 0.5 to 0.511, shown as "5.11m/s" and "5.11" on the
        // billboard; the eaten food moves away.
        Assert.Equal(0.511f, player.curSpeed, 4);
        Assert.Equal("5.11m/s", Text("Camera/curSpeedLabel"));
        Assert.Equal("5.11", Text(RowOf("Tester") + "/speedLabel"));
        Assert.NotEqual((Vector2)at, (Vector2)food.transform.position);

        Engine.Frame();
        player.curSpeed = 1.6f;
        food.transform.position = Head(player).position;
        Engine.Frame();
        // At 1.6 the same food adds 0.01, giving 1.61.
        Assert.Equal(1.61f, player.curSpeed, 4);
    }

    [Fact]
    public void PropsRaiseTheirCountUpToTwoAndJump()
    {
        Play(new string[0]);
        Place(player, 0, 300);
        foreach (string prefab in new[] { "Prefab/prop", "Prefab/invincibleProp" })
        {
            GameObject prop = Spawn(prefab, Head(player).position);
            PropManager manager = root.Find("propManager").GetComponent<PropManager>();
            // Each kind is picked up twice from the one that Place gave; the count ends at two,
            // not three, and each time the prop moves to one of the manager's positions.
            for (int i = 0; i < 2; i++)
            {
                prop.transform.position = Head(player).position;
                Engine.Frame();
                Engine.Frame();
                Assert.Contains((Vector2)prop.transform.localPosition, manager.resultPos.Concat(manager.otherPos));
            }
        }
        Assert.Equal(2, player.propCount);
        Assert.Equal(2, player.invincibleCount);
        Assert.Equal("2", Text("Camera/propBtn/propLabel"));
        Assert.Equal("2", Text("Camera/invincibleBtn/invincibleLabel"));
    }

    [Fact]
    public void BombStopsAHeadForTwoSecondsUnlessInvincible()
    {
        Play(new[] { "npc1" });
        SetApart();
        Engine.Run(1.1f);
        // After immunity the prop button drops a bomb on the player's trail position and uses the
        // one prop.
        Program.Click("Camera/propBtn");
        GameObject bomb = GameObject.FindGameObjectsWithTag("propObstacle").Single(b => (Vector2)b.transform.localPosition == player.trail.localPosition);
        Assert.Equal(0, player.propCount);
        Assert.Equal("0", Text("Camera/propBtn/propLabel"));
        Place(player, 300, 400);

        // A head on the bomb consumes it and stops npc1: speed 0, head collider off.
        Put(npc, Head(npc), bomb.transform.position);
        Engine.Frame();
        Assert.DoesNotContain(bomb, GameObject.FindGameObjectsWithTag("propObstacle"));
        Assert.True(npc.isStasis && npc.curSpeed == 0 && !Head(npc).GetComponent<PolygonCollider2D>().enabled);
        // Invincibility during the stop: at 0.15 s the sprite is faded, at 1.15 s invincibility
        // and the trail collider are off, and at 2.15 s the stop has ended with speed 0.5 and both
        // colliders back.
        npc.UseInvincibleSkill();
        Engine.Run(0.15f);
        Assert.True(npc.GetComponent<UISprite>().color.a < 1);
        Engine.Run(1);
        Assert.False(npc.isInvincible || npc.trail.GetComponent<CircleCollider2D>().enabled);
        Engine.Run(1);
        Assert.True(!npc.isStasis && npc.curSpeed == 0.5f && Head(npc).GetComponent<PolygonCollider2D>().enabled && npc.trail.GetComponent<CircleCollider2D>().enabled);

        // An invincible head still clears a bomb but is not stopped.
        player.UseInvincibleSkill();
        bomb = Spawn("Prefab/propObstacle", Head(player).position);
        Put(player, Head(player), bomb.transform.position);
        Engine.Frame();
        Assert.False(player.isStasis);
        Assert.DoesNotContain(bomb, GameObject.FindGameObjectsWithTag("propObstacle"));
    }

    [Fact]
    public void InvincibilityKillsAHeadThatTouchesIt()
    {
        Play(new[] { "npc1" });
        Place(player, -600, 400);
        Engine.Run(1.1f);
        Program.Click("Camera/invincibleBtn");
        Assert.True(player.isInvincible);
        Assert.Equal("0", Text("Camera/invincibleBtn/invincibleLabel"));
        npc.curSpeed = 1;
        // npc1's head goes 55 pixels, about 0.15 world units, below the invincible player's
        // centre.
        Put(npc, Head(npc), player.transform.position + new Vector3(0, -55) * (2 / 720f));
        Engine.Frame();
        Assert.True(npc.isDeath);
        Assert.Equal(1, player.killCount);
        Assert.True(player.curSpeed > 0.5f);
        Engine.Run(1);
        Assert.False(player.isInvincible);
    }

    [Fact]
    public void HeadOnAnotherTrailKillsItAndItComesBack()
    {
        Play(new[] { "npc1" });
        SetApart();
        Engine.Run(1.1f);
        npc.curSpeed = 1;
        // The player's head on npc1's trail kills and hides npc1, counts a kill, raises speed and
        // plays the player's head sound.
        Put(player, Head(player), npc.trail.position);
        Engine.Frame();
        Assert.True(npc.isDeath && !npc.gameObject.activeInHierarchy);
        Assert.Equal(1, player.killCount);
        Assert.True(player.curSpeed > 0.5f);
        Assert.Equal("x 1", Text("Camera/killCountLabel"));
        Assert.Contains("sound: player/head", output.ToString());
        Engine.Run(1.1f);
        Assert.False(root.Find("Camera/killCountLabel").GetComponent<UILabel>().enabled);
        Assert.True(!npc.isDeath && npc.gameObject.activeInHierarchy && npc.nameLabel.text != "");
    }

    [Fact]
    public void HeadsTurnBackAndObstaclesKill()
    {
        Play(new[] { "npc1" });
        Place(player, -250, 400);
        Place(npc, -600, -400);
        Engine.Run(1.1f);
        // Heads meeting after immunity turn both roles back, with negative speed, and stop the
        // player.
        Put(npc, Head(npc), Head(player).position);
        Engine.Frame();
        Assert.True(player.curSpeed < 0 && npc.curSpeed < 0 && player.isStasis);
        npc.Death();
        Engine.Run(3);
        Assert.Equal(0.5f, player.curSpeed, 4);
        Assert.False(player.isStasis);

        Transform obstacle = root.Find("obstacleManager/obstacle");
        // An invincible head bounces off the obstacle; three seconds later, invincibility over,
        // the same obstacle kills.
        player.UseInvincibleSkill();
        Put(player, Head(player), obstacle.position);
        Engine.Frame();
        Assert.True(!player.isDeath && player.curSpeed < 0);
        Engine.Run(3);
        Put(player, Head(player), obstacle.position);
        Engine.Frame();
        Assert.True(player.isDeath);
        Assert.Contains("sound: UI Root", output.ToString());
    }

    [Fact]
    public void NpcGoesForFoodFleesFasterTrailsAndTurnsBackAtTheBorder()
    {
        Play(new[] { "npc1", "npc2" });
        NpcAI ai = root.Find("npc1").GetComponent<NpcAI>();
        SetApart();
        Place(Role("npc2"), 600, -400);
        Engine.Run(1.1f);
        Spawn("Prefab/food", npc.transform.position + new Vector3(0.3f, 0));
        Engine.Frame();
        Assert.Equal(NpcAI.NpcState.Eat, ai.npcState);

        // A fast player whose trail passes 0.4 above npc1 makes it flee: it turns invincible and,
        // a frame later, has spent its prop.
        player.curSpeed = 1.8f;
        player.transform.up = new Vector2(0, 1);
        Put(player, player.trail, npc.transform.position + new Vector3(0, 0.4f));
        Engine.Frame();
        Assert.Equal(NpcAI.NpcState.Avoid, ai.npcState);
        Assert.True(npc.isInvincible);
        Engine.Frame();
        Assert.Equal(0, npc.propCount);

        // Set 1250 pixels right of centre, npc2 must head left within a second and stay alive.
        Place(Role("npc2"), 1250, 0);
        Engine.Run(1);
        Assert.True(Role("npc2").transform.up.x < 0 && !Role("npc2").isDeath);
    }

    [Fact]
    public void ImmuneDeadAndInvincibleRolesAreSkippedByHeads()
    {
        Play(new[] { "npc1" });
        SetApart();
        // Straight after Play every role is still immune, so neither a head on a trail nor two
        // heads meeting has any effect.
        Put(player, Head(player), npc.trail.position);
        Engine.Frame();
        Assert.False(npc.isDeath);
        Put(npc, Head(npc), Head(player).position);
        Engine.Frame();
        Assert.True(player.curSpeed > 0 && npc.curSpeed > 0);

        Engine.Run(1.1f);
        SetApart();
        Engine.Frame();
        npc.isDeath = true;
        Put(player, Head(player), npc.trail.position);
        Engine.Frame();
        Assert.Equal(0, player.killCount);

        SetApart();
        Engine.Frame();
        npc.isDeath = false;
        npc.isImmune = true;
        player.UseInvincibleSkill();
        Put(npc, Head(npc), player.transform.position + new Vector3(0, -55) * (2 / 720f));
        Engine.Frame();
        Assert.True(!npc.isDeath && player.killCount == 0);
    }

    // The player, with these kills and top speed, dies on an obstacle, and the account screen opens.
    void DieOnObstacle(int killCount, float maxSpeed)
    {
        // After immunity the head is put on the obstacle, and 0.1 s, six frames, is left for the
        // death and the account screen.
        Place(player, -250, 400);
        Engine.Run(1.1f);
        player.killCount = killCount;
        player.playerMaxSpeed = maxSpeed;
        Put(player, Head(player), root.Find("obstacleManager/obstacle").position);
        Engine.Run(0.1f);
    }

    // Needs the game server stand-in, reached through http_proxy (the README's test command starts both).
    [Fact]
    public void DeathOpensTheAccountThatReportsToTheServer()
    {
        // A new id keeps this test's totals on the server apart from every other run.
        string id = Guid.NewGuid().ToString("N");
        Play(new string[0], "id=" + id);
        DieOnObstacle(2, 0.734f);
        // Two kills give +2 and a top speed of 0.734, shown as 7.34m/s, gives +3, so the reward is
        // 5.
        Assert.Equal(new[] { "2", "+2", "7.34m/s", "+3", "5" }, new[] { "killCountLabel", "killCountRewardLabel", "speedLabel", "speedRewardLabel", "rewardLabel" }.Select(l => Text("Camera/accountFace/" + l)));
        string expected = "{\"id\":\"" + id + "\",\"kill\":2,\"gold\":5}", record = null;
        // Posting a kill of "0" adds nothing and returns the record; bytes blocks until each
        // answer, and polling goes on until kill 2 and gold 5 show or five seconds pass.
        SpinWait.SpinUntil(() => (record = Encoding.UTF8.GetString(new WWW("http://game-server.example/users/" + id + "/kill", Encoding.UTF8.GetBytes("{\"kill\":\"0\"}")).bytes)) == expected, 5000);
        Assert.Equal(expected, record);

        Program.Click("Camera/accountFace/shareBtn");
        Assert.Contains("sound: accountFace/shareBtn", output.ToString());
        // Restart loads a new Game scene, so UI Root is found again before checking that the
        // player moves and the account screen is gone.
        Program.Click("Camera/accountFace/restartBtn");
        Engine.Run(0.5f);
        root = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
        Vector3 at = root.Find("player").position;
        Engine.Run(0.5f);
        Assert.NotEqual((Vector2)at, (Vector2)root.Find("player").position);
        Assert.False(root.Find("Camera/accountFace").gameObject.activeInHierarchy);
    }

    // A server that takes the posts and never answers, then goes away.
    [Fact]
    public void AccountNeitherWaitsForNorFailsOnTheServer()
    {
        // A loopback listener that accepts connections but never answers; http_proxy points the
        // game's posts at it, since WWW reads the variable when each post is made.
        TcpListener stalled = new TcpListener(IPAddress.Loopback, 0);
        stalled.Start();
        string proxy = Environment.GetEnvironmentVariable("http_proxy");
        Environment.SetEnvironmentVariable("http_proxy", "http://" + stalled.LocalEndpoint);
        try
        {
            Play(new string[0]);
            // Dying runs on a background thread with a five-second limit, so a frame that waited
            // on the post fails the test rather than hanging it.
            Thread dying = new Thread(() => DieOnObstacle(1, 0.6f)) { IsBackground = true };
            dying.Start();
            Assert.True(dying.Join(5000));
            Assert.Equal("2", Text("Camera/accountFace/rewardLabel"));
            // After the listener stops and half a second passes, one frame resumes any coroutine
            // whose post has finished, and no exception may have been printed.
            stalled.Stop();
            Thread.Sleep(500);
            Engine.Frame();
            Assert.DoesNotContain("Exception", output.ToString());
        }
        finally
        {
            stalled.Stop();
            Environment.SetEnvironmentVariable("http_proxy", proxy);
        }
    }

    [Fact]
    public void RewardIsKillsPlusTheSpeedRewardRoundedUp()
    {
        Play(new string[0], "id=" + Guid.NewGuid().ToString("N"));
        DieOnObstacle(3, 0.5f);
        // Three kills at the lowest top speed give +0 for speed and a reward of 3.
        Assert.Equal("+0", Text("Camera/accountFace/speedRewardLabel"));
        Assert.Equal("3", Text("Camera/accountFace/rewardLabel"));
        Program.Click("Camera/accountFace/backBtn");
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BillboardRanksBySpeedAndMarksThePlayer()
    {
        Play(new[] { "npc1", "npc2", "npc3", "npc4", "npc5", "npc6", "npc7", "npc8" });
        // After RewardSpeed(2) the player heads the billboard at "20.00" in red, others in gray;
        // ranking counts from 1 where rows count from rank0.
        Role("player").RewardSpeed(2);
        Assert.Equal("Tester", Text("Camera/Billboard/rank0/nameLabel"));
        Assert.Equal("20.00", Text("Camera/Billboard/rank0/speedLabel"));
        Assert.Equal(Color.red, root.Find("Camera/Billboard/rank0/nameLabel").GetComponent<UILabel>().color);
        Assert.Equal(Color.gray, root.Find("Camera/Billboard/rank1/nameLabel").GetComponent<UILabel>().color);
        float[] speeds = Enumerable.Range(0, GameScene.Roles).Select(i => float.Parse(Text("Camera/Billboard/rank" + i + "/speedLabel"))).ToArray();
        Assert.Equal(speeds.OrderByDescending(s => s), speeds);
        Assert.Equal(1, Role("player").ranking);

        Role("player").RewardSpeed(-2);
        Assert.Equal("5.00", Text("Camera/Billboard/rank8/speedLabel"));
        Assert.Equal("Tester", Text("Camera/Billboard/rank8/nameLabel"));
    }

    [Fact]
    public void PauseFreezesThePlayerUntilContinue()
    {
        Play(new string[0]);
        Transform player = root.Find("player");
        // Pausing deactivates the player, so its position stays put until continue.
        Program.Click("Camera/pauseBtn");
        Engine.Run(0.5f);
        Vector3 at = player.position;
        Assert.True(root.Find("Camera/pauseFace").gameObject.activeInHierarchy && !player.gameObject.activeInHierarchy);
        Engine.Run(0.5f);
        Assert.Equal((Vector2)at, (Vector2)player.position);
        Program.Click("Camera/pauseFace/continueBtn");
        Engine.Run(0.5f);
        Assert.NotEqual((Vector2)at, (Vector2)player.position);
        Assert.False(root.Find("Camera/pauseFace").gameObject.activeInHierarchy);

        Program.Click("Camera/pauseBtn");
        Engine.Frame();
        Program.Click("Camera/pauseFace/backBtn");
        Engine.Frame();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SoundSettingsSilenceClicksHitsAndMusic()
    {
        // With both sound settings 0 the camera's AudioSource starts disabled, and clicks, a kill
        // and a death print no sound.
        Play(new[] { "npc1" }, "musicEffect=0", "musicSound=0");
        Assert.False(root.Find("Camera").GetComponent<AudioSource>().enabled);
        Engine.Run(1.1f);
        Program.Click("Camera/pauseBtn");
        Engine.Frame();
        Program.Click("Camera/pauseFace/continueBtn");
        SetApart();
        Put(player, Head(player), npc.trail.position);
        Engine.Frame();
        Put(player, Head(player), root.Find("obstacleManager/obstacle").position);
        Engine.Frame();
        Assert.Equal(1, player.killCount);
        Assert.True(player.isDeath);
        Assert.DoesNotContain("sound:", output.ToString());

        // A second Play restores the defaults of 1, and the camera's sound then shows in the
        // shared output.
        Play(new string[0]);
        Assert.Contains("sound: UI Root/Camera", output.ToString());
    }
}
