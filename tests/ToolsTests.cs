/*
 * Drives the game two ways: through Play, which runs the host as its own process and reads what it
 * prints, and here in this process, where Engine advances frames and time and the tests call game
 * types directly. Each test gets a new instance, so the constructor resets Engine, points the
 * data-path variable at a fresh temp folder and captures the console before every test. Dispose
 * undoes those steps and fails the test if anything printed the word Exception. The helpers build
 * the SDK bridge's message strings, count their occurrences, and read on-screen messages and level
 * cells.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The ad SDK's answers, the developer keys and the timers through the host; the pools, the state machine,
/// the small tools and the components no scene holds driven here, in this process, as their only caller.
/// </summary>
public class ToolsTests : IDisposable
{
    /// <summary>
    /// Resources path prefix of the bullet prefabs that the pool tests spawn.
    /// </summary>
    const string Bullets = "Prefabs/GameObject/Bullet/";
    /// <summary>
    /// The first big level cell's panel on the level screen; a "show" of it prints every small
    /// level cell with its children indented beneath.
    /// </summary>
    const string Cells = "Canvas/LevelPanel(Clone)/LevelImageBack/LeftBack/ViewPort/Content/LevelBigCell(Clone)1/ShowCellPanel";
    /// <summary>
    /// Kept so Dispose can restore the real console.
    /// </summary>
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// Collects everything the in-process code prints during a test; some asserts search it for
    /// logged errors.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public ToolsTests()
    {
        Engine.Reset();
        // A fresh folder per test, so saves, prefs and the database copy never carry over from one
        // test to the next.
        Environment.SetEnvironmentVariable(Application.DataPathVariable, Directory.CreateTempSubdirectory("tools-save-").FullName);
        Console.SetOut(log);
    }

    public void Dispose()
    {
        // The console is restored before the final assert, so a failing assert does not leave
        // later tests writing into this test's log.
        Console.SetOut(console);
        Engine.Reset();
        // Only the scene test sets this; clearing it keeps its recorder out of later tests.
        Engine.SceneBuilder = null;
        Environment.SetEnvironmentVariable(Application.DataPathVariable, null);
        // Fails a test that logged an exception even when all of its asserts passed.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>
    /// Regex.Escape makes braces, quotes and parentheses match literally; matches never overlap, so
    /// Count("a(b)a(b)", "a(b)") is 2.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    /// <summary>
    /// Only the start of the line the game prints for a bridge call, ending after the FucID and its
    /// comma, so the fields that follow may be anything; Request(6) is UnityCallBack:
    /// {"TypeID":1,"Data":{"FucID":6,
    /// </summary>
    static string Request(int fucId) => "UnityCallBack: {\"TypeID\":1,\"Data\":{\"FucID\":" + fucId + ",";

    /// <summary>
    /// The JSON sent to SDKResponse; Answer(10, "false") gives
    /// {"TypeID":1,"Data":{"FucID":10,"Code":"false"}}.
    /// </summary>
    static string Answer(int fucId, string code = "true") => "{\"TypeID\":1,\"Data\":{\"FucID\":" + fucId + ",\"Code\":\"" + code + "\"}}";

    /// <summary>
    /// Looks only under the object named Canvas, so any test that uses it must create a Canvas
    /// first.
    /// </summary>
    static List<string> Messages() =>
        GameObject.Find("Canvas").GetComponentsInChildren<Text>().Where(t => t.name == "MessageTool").Select(t => t.text).ToList();

    /// <summary>
    /// Repeats the same four commands, then flattens them, so three visits give twelve commands.
    /// </summary>
    static IEnumerable<string> VisitLevelPanel(int times) => Enumerable.Repeat(new[] {
        "click Canvas/HomePanel(Clone)/LevelBut", "wait 0.5", "click Canvas/LevelPanel(Clone)/LevelImageBack/CloseBut", "wait 0.5" }, times).SelectMany(c => c);

    // ---------- 1. the ad SDK ----------

    [Fact]
    public void AdRequestsReachTheBridgeAndTheMaskAnswerSwitchesAdverts()
    {
        // The wait lets the host finish loading before the first answer, with FucID 10 and Code
        // false, arrives.
        var commands = new List<string> { "wait 4", "send SDKTool(Instance) SDKResponse " + Answer(10, "false") };
        commands.AddRange(VisitLevelPanel(3));  // the third entry passes LevelPanel's counter
        commands.Add("send SDKTool(Instance) SDKResponse " + Answer(10, "true"));
        commands.AddRange(VisitLevelPanel(1));
        commands.Add("send SDKTool(Instance) SDKResponse " + Answer(10, "false"));
        commands.AddRange(VisitLevelPanel(1));
        commands.AddRange(new[] { "click Canvas/HomePanel(Clone)/LevelBut", "wait 1", "click Canvas/LevelPanel(Clone)/LevelImageBack/RightBack/StartBut",
            "wait 4", "click Canvas/FriePanel(Clone)/PauseBut", "click Canvas/PausePanel(Clone)/ExitBtn", "wait 4" });
        commands.Add("send SDKTool(Instance) SDKResponse " + Answer(10, "false"));
        commands.AddRange(VisitLevelPanel(1));  // a new level panel after the game
        // Every command goes to a single host process, so the answers and the panel's visit
        // counter persist across all the steps.
        string output = new Play().Run(commands.ToArray()).Output;
        // Text before the first start of a level, so the load-time counts exclude the game and its
        // pause panel.
        string menu = output.Split("StartBut")[0];

        Assert.Equal(1, Count(menu, Request(6)));  // Init at load
        Assert.Equal(2, Count(menu, Request(3)));  // Banner from Player and HomePanel
        // Splitting on the send command gives one segment per answer, holding the visits that
        // follow it: after false, 1 advert request; after true, none; after false plus the game
        // and pause panel, 3; after the last false, 1.
        Assert.Equal(new[] { 1, 0, 3, 1 }, output.Split("> send").Skip(1).Select(s => Count(s, Request(1))));  // Advert (and the pause panel's)
    }

    [Fact]
    public void WatchedAdvertsPayUntilTheDailyCapsThenShowTheCapMessage()
    {
        // Messages searches under this Canvas.
        new GameObject("Canvas");
        GameObject sdk = SDKTool.Instance.gameObject;
        // A video with no award type is expected to pay nothing and show no message.
        SDKTool.Instance.doAction.SDKAction(SDKActionType.Video);
        sdk.SendMessage("SDKResponse", Answer(2));
        Assert.Empty(Messages());

        SDKTool.Instance.doAction.SDKAction(SDKActionType.Video, AwardType.Gold);
        // Twelve answers: the first ten pay 50 each and the last two meet the daily gold cap.
        for (int i = 0; i < 12; i++) sdk.SendMessage("SDKResponse", Answer(2));
        Assert.Equal(Enumerable.Repeat("获得金币:50", 10).Concat(Enumerable.Repeat("当日金币收益已经达到上限", 2)), Messages());
        // After 1.1 s only the two cap messages are gone; after another second the ten award
        // messages are gone too.
        Engine.Run(1.1f);
        Assert.Equal(10, Messages().Count);  // the cap message shows 1 s, the award 2 s
        Engine.Run(1);
        Assert.Empty(Messages());

        SDKTool.Instance.doAction.SDKAction(SDKActionType.Video, AwardType.SNH);
        // Sixteen answers: fifteen pay 4 each and the sixteenth meets the daily cap.
        for (int i = 0; i < 16; i++) sdk.SendMessage("SDKResponse", Answer(2));
        Assert.Equal(Enumerable.Repeat("获得体力:4", 15).Append("当日体力收益已经达到上限"), Messages());
        Assert.DoesNotContain("UnityCallBack", log.ToString());  // a video asks the bridge nothing
    }

    // ---------- 2. developer keys ----------

    [Fact]
    public void DeveloperKeysPassAndStarLevelsAndResetThem()
    {
        // One Play keeps its save folder across all three runs, so each run reads the database the
        // previous run left.
        var play = new Play();
        string[] open = { "wait 4", "click Canvas/HomePanel(Clone)/LevelBut", "wait 1" };
        // The keys act in this order, and the show after them prints the cells' state.
        play.Run(open.Concat(new[] { "key O", "key Q", "key H", "show " + Cells }).ToArray());
        Assert.Equal(3, Stars(play.Shown, "1-1"));  // Q on 1-1
        Assert.Equal(1, Stars(play.Shown, "1-2"));  // H on 1-2
        Assert.Contains("Pressing(Instance)", Cell(play.Shown, "1-2"));  // O passed 1-1, opened 1-2 and chose it
        Assert.DoesNotContain("ItemLockBack", Cell(play.Shown, "1-2"));
        Assert.Contains("ItemLockBack", Cell(play.Shown, "1-3"));

        play.Run(open.Concat(new[] { "show " + Cells, "key Q", "key Q", "key A", "show " + Cells, "key Q", "show " + Cells, "key Space" }).ToArray());
        // before is the show that precedes the first Q of this run; reset is the text between A
        // and the following Q, holding the show taken right after A.
        string before = play.Output.Split("> key Q")[0], reset = play.Output.Split("> key A")[1].Split("> key Q")[0];
        Assert.Equal(3, Stars(before, "1-1"));  // kept in the database
        Assert.Equal(0, Stars(reset, "1-1"));
        Assert.Equal(0, Stars(reset, "1-2"));  // A resets from 1-1, whatever Q passed
        // Shown is the last show, taken after the third Q.
        Assert.Equal(3, Stars(play.Shown, "1-1"));  // and Q starts again at 1-1
        Assert.Equal(0, Stars(play.Shown, "1-2"));

        // A fresh run after the second run ended with Space expects 1-2 locked again and no star
        // in any cell.
        play.Run(open.Concat(new[] { "show " + Cells }).ToArray());
        Assert.Contains("ItemLockBack", Cell(play.Shown, "1-2"));
        Assert.DoesNotContain("i4_star", play.Shown);
    }

    /// <summary>The lines of one level cell in a "show" of the level panel's cells.</summary>
    static string Cell(string shown, string id)
    {
        // Reads only the last show in the given text. The trailing space keeps "1-1" from matching
        // "1-10", and the cell's block is its own line plus the lines indented four spaces below
        // it. When no line matches, start is -1, Skip treats that as 0, and the result is the
        // show's first line alone.
        string[] lines = shown.Substring(shown.LastIndexOf("> show")).Split('\n');
        int start = Array.FindIndex(lines, l => l.Contains("LevelSmallCell(Clone)" + id + " "));
        return string.Join("\n", lines.Skip(start).TakeWhile((l, i) => i == 0 || l.StartsWith("    ")));
    }

    /// <summary>
    /// Counts the star sprites among the cell's lines; a cell that isn't found gives 0.
    /// </summary>
    static int Stars(string shown, string id) => Count(Cell(shown, id), "i4_star");

    // ---------- 3. timers ----------

    [Fact]
    public void TimersRunTheTestTimerTheBagsFirstTabAndTheDailyRewardMessage()
    {
        var play = new Play();
        string bag = "Canvas/PlayerBagPanel(Clone)/BackPanel/ShowCardView/Contents";
        // The two bag shows come about 0.04 s and 0.34 s after the click.
        play.Run("wait 8", "click Canvas/HomePanel(Clone)/PlayerBagBut", "wait 0.04", "show " + bag, "wait 0.3", "show " + bag);
        // Eight seconds of running should print the start line once and the repeating line at
        // least twice.
        Assert.Equal(1, Count(play.Output, "\nstart\n"));
        Assert.True(Count(play.Output, "\n1111") >= 2);  // every 2 s
        // The first show, shortly after opening, holds all four tab contents; 0.3 s later only the
        // pistol tab's remains.
        Assert.Equal(4, Count(play.Output.Split("> wait 0.3")[0], "Content\n"));  // all four tabs' contents
        Assert.Equal(1, Count(play.Shown, "Content\n"));
        Assert.Contains("  PistolContent\n", play.Shown);

        // Needs the sqlite3 command-line tool on the PATH. It runs between runs, while no host
        // process holds the database, and it updates every row of DailyTaskCfg.
        using (var sql = Process.Start("sqlite3", new[] { Path.Combine(play.SaveFolder, "PlayerDataBase.sqlite"), "update DailyTaskCfg set LimitProgress = '1'" }))
        {
            sql.WaitForExit();
            Assert.Equal(0, sql.ExitCode);  // a task at progress 1, as a won game leaves it
        }
        // The task-reached message should appear three times by 3.3 s and the gold messages only
        // after the next 0.5 s.
        play.Run("wait 3.3", "show Canvas", "wait 0.5", "show Canvas");
        string reached = play.Output.Split("> wait 0.5")[0];
        Assert.Equal(3, Count(reached, "MessageTool [Text \"任务达成~！\""));
        Assert.DoesNotContain("获得金币x", reached);
        Assert.Equal(3, Count(play.Shown, "MessageTool [Text \"获得金币x"));
    }

    [Fact]
    public void OneShotTimersFireOnceAndRepeatingOnesEveryDelay()
    {
        // The timers are driven directly through Update(dt), without Engine; Clear drops timers
        // that earlier code left on the shared instance.
        TimerManager timers = TimerManager.instance;
        timers.Clear();
        int once = 0, repeated = 0;
        timers.Invoke(1, () => once++);
        timers.Invoke(1, () => repeated++, true);
        var fired = new List<(int, int)>();
        // Twenty updates of 0.25 s cover 5 s, and fired[i] is recorded after update i+1. Both
        // timers first fire on the fifth update, fired[4], and the repeating one fires again on
        // updates 9, 13 and 17, so it stands at 4 by fired[19].
        for (int i = 0; i < 20; i++) { timers.Update(0.25f); fired.Add((once, repeated)); }
        Assert.Equal((0, 0), fired[3]);
        Assert.Equal((1, 1), fired[4]);  // due once 1 s has passed before this update
        Assert.Equal((1, 2), fired[8]);
        Assert.Equal((1, 4), fired[19]);
        // Clear also removes the repeating timer, so 5 more seconds add no calls.
        timers.Clear();
        timers.Update(5);
        Assert.Equal(4, repeated);
    }

    // ---------- 4. pools ----------

    [Fact]
    public void PoolsHandBackReturnedObjectsByNameBeforeMakingNew()
    {
        ObjectPoolManager pools = ObjectPoolManager.instance;
        // Starts from empty pools, since the instance is shared across tests.
        pools.Clear();
        // With nothing returned yet, both spawns make new objects, named without Unity's clone
        // suffix.
        GameObject a = pools.Spawn(Bullets, "EnemyEasyBullet_01"), b = pools.Spawn(Bullets, "EnemyEasyBullet_01");
        Assert.NotSame(a, b);
        Assert.Equal("EnemyEasyBullet_01", a.name);
        // Returned in the order b, then a; each is expected to be deactivated and parked at (1000,
        // 1000, 1000).
        pools.UnSpawn(b);
        pools.UnSpawn(a);
        Assert.False(a.activeSelf);
        Assert.Equal(new Vector3(1000, 1000, 1000), a.transform.position);
        // A different name never gets back an object returned under another name.
        GameObject other = pools.Spawn(Bullets, "EnemyHardBullet_01");
        Assert.NotSame(a, other);
        Assert.NotSame(b, other);
        // Returned objects come back first in, first out, and are reactivated; once both are out,
        // the pool makes a new one.
        Assert.Same(b, pools.Spawn(Bullets, "EnemyEasyBullet_01"));
        Assert.True(b.activeSelf);
        Assert.Same(a, pools.Spawn(Bullets, "EnemyEasyBullet_01"));
        GameObject c = pools.Spawn(Bullets, "EnemyEasyBullet_01");
        Assert.DoesNotContain(c, new[] { a, b, other });
    }

    [Fact]
    public void CurvedShotsFlyEachToItsOwnEndAndARunnerEndsWithItsBullet()
    {
        Transform near = new GameObject("NearShell").transform, far = new GameObject("FarShell").transform;
        // Both shells get the same speed with targets at different distances; 2 s is enough for
        // both to land.
        HeavyCurve.Instance.HeavyFrie(near, new Vector3(0, 0, 5), 50);
        HeavyCurve.Instance.HeavyFrie(far, new Vector3(0, 0, 40), 50);
        Engine.Run(2);
        Assert.True(Vector3.Distance(near.position, new Vector3(0, 0, 5)) < 0.05f);
        Assert.True(Vector3.Distance(far.position, new Vector3(0, 0, 40)) < 0.05f);  // the near one's arrival stops only itself

        GameObject coconut = new GameObject("Coconut");
        CocoCurve.Instance.CocoFrie(coconut.transform, new Vector3(0, 0, 40), 60);
        // The coconut is destroyed after one frame, and the runner object is then expected to be
        // gone within 0.1 s.
        Engine.Step();
        UnityEngine.Object.Destroy(coconut);  // hit something on the way
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("CocoCurve(Instance)"));
    }

    [Fact]
    public void ABulletPassesOtherBulletsAndEndsOnTheFirstOtherThingItTouches()
    {
        // Set on the shared MediatorTools before any bullet is made.
        MediatorTools.Instance.bulletType = "BaseWeapon";
        MediatorTools.Instance.EffectPath = "PistolHitEff";
        GameObject prefab = Resources.Load<GameObject>(Bullets + "PistolBullet");
        // This bullet sits at z 2, between the fired bullet and the ground at z 6.
        UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0, 2), Quaternion.identity);  // another bullet in the way
        GameObject ground = new GameObject("Ground") { tag = "Plane" };
        ground.AddComponent<BoxCollider>();
        ground.transform.position = new Vector3(0, 0, 6);
        GameObject bullet = UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Engine.Step();
        bullet.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
        Engine.Run(1);
        // Uses == rather than Assert.Null, because a destroyed Unity object is still a C#
        // reference and only Unity's overloaded == reports it as null. At 10 per second it passes
        // the other bullet at about 0.2 s and reaches the ground at about 0.6 s.
        Assert.True(bullet == null);
    }

    [Fact]
    public void AFailedStatementLeavesTheDatabaseReadyForTheNext()
    {
        // Copies the build's database into this test's data folder, as the game does, so
        // SqliteTools works on a copy.
        File.Copy(Path.Combine(Play.HostDirectory, "assets", "PlayerDataBase.sqlite"), Path.Combine(Application.persistentDataPath, "PlayerDataBase.sqlite"));
        // The failed select must throw, and the next query on the same tool must still return the
        // first PlayerData ID.
        Assert.ThrowsAny<Exception>(() => SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, "select * from NoSuchTable"));
        Assert.Equal("1001", SqliteTools.Instance.ForExecutePlayerMessage(SqliteEnum.Select, "select ID from PlayerData")[0]);
    }

    [Fact]
    public void PoolManagerKeepsTenPerWeaponHandsThemOutInTurnAndHidesEachFiveSecondsLater()
    {
        PoolManager pool = PoolManager.Instance;
        var all = new List<GameObject>();
        foreach (WeaponEnum weapon in new[] { WeaponEnum.BaseWeapon, WeaponEnum.MainWeapon, WeaponEnum.RocketWeapon, WeaponEnum.HeavyWeapon })
        {
            // The first ten spawns per weapon make new objects; the next thirteen hand back those
            // ten in order and then the first three again, so the cursor wraps at ten.
            List<GameObject> made = Enumerable.Range(0, 10).Select(_ => pool.Spawn(weapon, Bullets + "EnemyEasyBullet_01")).ToList();
            all.AddRange(made);
            List<GameObject> handed = Enumerable.Range(0, 13).Select(_ => pool.Spawn(weapon, Bullets + "EnemyEasyBullet_01")).ToList();
            Assert.True(made.Concat(made.Take(3)).SequenceEqual(handed), weapon + ": the ten in turn");
        }
        // Forty distinct objects means no two weapons share pooled objects.
        Assert.Equal(40, all.Distinct().Count());

        // Each object stays active for just under 5 s after it is handed out; then it is hidden,
        // parked at (1000, -100, 1000) and stripped of its Rigidbody.
        Engine.Run(4.9f);
        Assert.All(all, go => Assert.True(go.activeSelf));
        Engine.Run(0.2f);
        Assert.All(all, go => Assert.False(go.activeSelf));
        Assert.Equal(new Vector3(1000, -100, 1000), all[0].transform.position);
        Assert.Null(all[0].GetComponent<Rigidbody>());
        // The base cursor has made 23 hand-outs, and 23 mod 10 is 3, so all[3] comes next; its 5 s
        // countdown restarts from this spawn.
        GameObject again = pool.Spawn(WeaponEnum.BaseWeapon, Bullets + "EnemyEasyBullet_01");
        Assert.Same(all[3], again);  // the base cursor went on from the thirteenth hand-out
        Assert.True(again.activeSelf);
        Engine.Run(4.9f);
        Assert.True(again.activeSelf);
        Engine.Run(0.2f);
        Assert.False(again.activeSelf);
    }

    // ---------- 5. the state machine ----------

    (FSMSystem fsm, GameObject npc, GameObject player) StateMachine()
    {
        // Two waypoints under Path, at (0,0,6) and (6,0,6); the player starts far away at
        // (50,0,50), so no state sees it at first.
        GameObject path = new GameObject("Path");
        foreach (Vector3 point in new[] { new Vector3(0, 0, 6), new Vector3(6, 0, 6) })
        {
            GameObject waypoint = new GameObject("Point");
            waypoint.transform.SetParent(path.transform, false);
            waypoint.transform.position = point;
        }
        GameObject player = new GameObject("PlayerCube");
        player.transform.position = new Vector3(50, 0, 50);
        var fsm = new FSMSystem();
        var patrol = new Patrol(fsm);
        patrol.AddTransition(Transition.SeePlayer, StateID.Chase);
        var chase = new Chase(fsm);
        chase.AddTransition(Transition.LostPlayer, StateID.Patrol);
        // Patrol, added first, is expected to be the current state without being set.
        fsm.AddState(patrol);
        fsm.AddState(chase);
        return (fsm, new GameObject("Npc"), player);
    }

    /// <summary>
    /// Runs round(seconds / FrameTime) frames. In each one Reason runs before Act, so a transition
    /// made in Reason already changes which state acts in that frame.
    /// </summary>
    static void Frames(FSMSystem fsm, GameObject npc, float seconds)
    {
        for (int i = 0; i < (int)Math.Round(seconds / Engine.FrameTime); i++)
        {
            Engine.Step();
            fsm.CurrentState.Reason(npc);
            fsm.CurrentState.Act(npc);
        }
    }

    [Fact]
    public void StateMachinePatrolsThePathChasesThePlayerAndGoesBackToPatrol()
    {
        var (fsm, npc, player) = StateMachine();
        // At 3 per second, one second takes the NPC from the origin to z 3.
        Frames(fsm, npc, 1);  // 3 a second toward the first point
        Assert.Equal(StateID.Patrol, fsm.CurrentState.ID);
        Assert.Equal(3, npc.transform.position.z, 1);
        // Once the NPC is within 1 of the first point, it heads for the second, so x grows while z
        // stays near 6.
        Frames(fsm, npc, 1.5f);  // within 1 of the first point, then on to the second
        Assert.InRange(npc.transform.position.x, 2, 3);
        Assert.InRange(npc.transform.position.z, 5, 6);

        // 2.5 ahead is within the chase distance of 3; closing at 2 per second for 0.5 s leaves
        // 1.5 between them.
        player.transform.position = npc.transform.position + new Vector3(0, 0, 2.5f);
        Frames(fsm, npc, 0.5f);  // chases at 2 a second
        Assert.Equal(StateID.Chase, fsm.CurrentState.ID);
        Assert.Equal(1.5f, Vector3.Distance(npc.transform.position, player.transform.position), 1);

        // Twenty further is well beyond 6, so a single frame's Reason is enough to return to
        // Patrol.
        player.transform.position += new Vector3(0, 0, 20);
        Frames(fsm, npc, 0.1f);
        Assert.Equal(StateID.Patrol, fsm.CurrentState.ID);
    }

    [Fact]
    public void StateMachineChangesToChaseAtThreeAndBackOnlyBeyondSix()
    {
        var (fsm, npc, player) = StateMachine();
        var steps = new List<StateID>();
        // With the NPC at the origin: 3.01 stays in Patrol, 3 starts the chase, 6 and 3.01 keep
        // chasing, 6.01 returns to Patrol, and 5.9 does not chase again, because the start
        // distance is 3 and the lose distance only goes above 6.
        foreach (float distance in new[] { 3.01f, 3, 6, 3.01f, 6.01f, 5.9f })
        {
            player.transform.position = new Vector3(0, 0, distance);
            fsm.CurrentState.Reason(npc);
            steps.Add(fsm.CurrentState.ID);
        }
        Assert.Equal(new[] { StateID.Patrol, StateID.Chase, StateID.Chase, StateID.Chase, StateID.Patrol, StateID.Patrol }, steps);
        // Patrol has no LostPlayer transition, so the state stays and an error is logged; its text
        // lacks the word Exception, so Dispose still passes.
        fsm.PerformTransition(Transition.LostPlayer);  // none from Patrol: stays
        Assert.Equal(StateID.Patrol, fsm.CurrentState.ID);
        Assert.Contains("Error: 状态Patrol没有转换条件LostPlayer", log.ToString());
    }

    // ---------- 6. the small tools ----------

    [Fact]
    public void HelpPlayerPrefsCountsLevelAndEndlessGames()
    {
        HelpPlayerPrefs help = HelpPlayerPrefs.Instance;
        // Two level games, one daily-task game and one endless game; the daily one is expected to
        // add to neither count.
        foreach (GameModeEnum mode in new[] { GameModeEnum.LevelGame, GameModeEnum.DailyTaskGame, GameModeEnum.LevelGame, GameModeEnum.EndLessGame })
            help.ForSavePlayerPrefs(mode);
        Assert.Equal("2", PlayerPrefs.GetString("LevelGameNum"));
        Assert.Equal("1", PlayerPrefs.GetString("EndLessGameNum"));
        // The prefs are expected on disk as key=value lines in the data folder.
        Assert.Contains("LevelGameNum=2", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
    }

    [Fact]
    public void RandomSequenceGivesDistinctNumbersCoveringOneToTotal()
    {
        var seen = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            // Three hundred draws of 3 from 1 to 6: each must have three distinct values in range,
            // and between them the draws must cover all six.
            int[] drawn = RandomTools.Instance.GetRandomSequence(6, 3);
            Assert.Equal(3, drawn.Distinct().Count());
            Assert.All(drawn, n => Assert.InRange(n, 1, 6));
            seen.UnionWith(drawn);
        }
        Assert.Equal(Enumerable.Range(1, 6), seen.OrderBy(n => n));
        // Drawing all 40 must give a permutation of 1 to 40, and drawing 0 an empty array.
        Assert.Equal(Enumerable.Range(1, 40), RandomTools.Instance.GetRandomSequence(40, 40).OrderBy(n => n));
        Assert.Empty(RandomTools.Instance.GetRandomSequence(5, 0));
    }

    [Fact]
    public void DayRunsFromFiveToEighteenOClock()
    {
        // The original TZ is restored in the finally block, and the cache is cleared both times so
        // DateTime.Now follows the variable.
        string zone = Environment.GetEnvironmentVariable("TZ");
        try
        {
            foreach (var (hour, day) in new[] { (4, false), (5, true), (18, true), (19, false), (0, false), (12, true) })
            {
                bool result;
                do
                {
                    // For UTC hour 10 and target hour 4, ((4 - 10) % 24 + 24) % 24 is 18, which
                    // becomes -6 and yields Etc/GMT+6, local time 4. The loop repeats if the UTC
                    // hour rolled over before DateTime.Now was read.
                    int offset = ((hour - DateTime.UtcNow.Hour) % 24 + 24) % 24;
                    if (offset > 14) offset -= 24;  // Etc/GMT-14 .. Etc/GMT+12; the sign is POSIX's
                    Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + Math.Abs(offset));
                    TimeZoneInfo.ClearCachedData();
                    result = BatteryTimeTools.Instance.ForCheckTime();
                } while (DateTime.Now.Hour != hour);
                // Hours 5 and 18 both count as day, so the range includes both ends.
                Assert.True(day == result, hour + " h");
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void ClipLengthIsTheNamedClipsOrZero()
    {
        AnimatorTools tools = AnimatorTools.Instance;
        Animator animator = new GameObject("Enemy").AddComponent<Animator>();
        // A lookup with no clip list, a differently cased name, an unknown name, an empty name or
        // a null animator must all give 0.
        Assert.Equal(0, tools.GetClipLength(animator, "atk"));  // no controller
        // The test animator takes its clips as comma-separated name=length pairs.
        animator.clipLengths = "stand=2.5,atk=0.8,death=1.2";
        Assert.Equal(0.8f, tools.GetClipLength(animator, "atk"));
        Assert.Equal(1.2f, tools.GetClipLength(animator, "death"));
        Assert.Equal(0, tools.GetClipLength(animator, "Death"));
        Assert.Equal(0, tools.GetClipLength(animator, "walk"));
        Assert.Equal(0, tools.GetClipLength(animator, ""));
        Assert.Equal(0, tools.GetClipLength(null, "atk"));
    }

    // ---------- 7. components no scene holds ----------

    [Fact]
    public void UnheldComponentsDoTheirPartOnceAdded()
    {
        var loaded = new List<string>();
        Engine.SceneNames.Add("Scenes/Game");
        Engine.SceneNames.Add("Scenes/Main");
        // Scene loads go to the recorder instead of the engine, so the test can read their order.
        Engine.SceneBuilder = loaded.Add;

        new GameObject("Init").AddComponent<InitScene>();
        // InitScene should load Scenes/Game after 0.08 s and by 0.12 s, then destroy its own
        // object.
        Engine.Run(0.08f);
        Assert.Empty(loaded);
        Engine.Run(0.04f);
        Assert.Equal(new[] { "Scenes/Game" }, loaded);
        Assert.Null(GameObject.Find("Init"));

        new GameObject("GoGame").AddComponent<GoGame>();
        // Pressing B is expected to log this error; then ForGoTest loads Main, and a new GoGame's
        // ForGoGame loads Game again.
        Engine.KeyDown(KeyCode.B);
        Engine.Step();
        Assert.Contains("Error: 调用销毁了+++", log.ToString());
        GameObject.Find("GoGame").GetComponent<GoGame>().ForGoTest();
        Engine.Step();
        new GameObject("GoGame").AddComponent<GoGame>().ForGoGame();
        Engine.Step();
        Assert.Equal(new[] { "Scenes/Game", "Scenes/Main", "Scenes/Game" }, loaded);

        GameObject controller = new GameObject("Controller");
        controller.SetActive(false);
        GameObject bar = new GameObject("Bar");
        Image fill = bar.AddComponent<Image>();
        bar.AddComponent<MyTest>().controller = controller;
        // Half full at 3 s means the bar fills over 6 s. The controller turns on once the fill
        // passes 0.6, at about 3.6 s, and the bar hides when it reaches 1 at 6 s.
        Engine.Run(3);
        Assert.Equal(0.5f, fill.fillAmount, 2);
        Engine.Run(0.5f);
        Assert.False(controller.activeSelf);
        Engine.Run(0.2f);  // past 0.6
        Assert.True(controller.activeSelf);
        Engine.Run(2.2f);
        Assert.True(bar.activeSelf);
        Engine.Run(0.2f);  // 1 at 6 s
        Assert.False(bar.activeSelf);

        Image frame = new GameObject("Loading").AddComponent<Image>();
        frame.gameObject.AddComponent<QQFlyCarLoadTest>().image = frame;
        var frames = new List<string>();
        // The 0.09 s offset keeps every 0.18 s sample clear of a frame change; each sample
        // advances one sprite, and the sequence wraps from 5 back to 1.
        Engine.Run(0.09f);
        for (int i = 0; i < 6; i++) { Engine.Run(0.18f); frames.Add(frame.sprite.name); }
        Assert.Equal(new[] { "2", "3", "4", "5", "1", "2" }, frames);

        GameObject mover = new GameObject("Mover");
        var agent = mover.AddComponent<UnityEngine.AI.NavMeshAgent>();
        mover.AddComponent<EasyTouchTest>();
        // The agent starts stopped so that only the swipe's release can resume it.
        agent.Stop();
        Engine.Swipe(0);  // the left button's release resumes the mover's agent
        Engine.Step();
        Assert.False(agent.isStopped);
        Engine.Run(1);
        // After 1 s the mover is partway along the diagonal toward (1,1,1), with x equal to z, and
        // it arrives within 5 s.
        Vector3 midway = mover.transform.position;
        Assert.InRange(midway.x, 0.8f, 0.9f);
        Assert.Equal(midway.x, midway.z);
        Engine.Run(4);
        Assert.True(Vector3.Distance(Vector3.one, mover.transform.position) < 0.001f);
    }
}
