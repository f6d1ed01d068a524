using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The game scene's jobs played through the host (aim, fire, animation events sent as the clips would),
/// then the rules they rest on. Enemies spawn at random points and roll their shots, so the checks aim by name and
/// read what the shows print.
/// </summary>
public class GameTests
{
    const string F = "Canvas/FriePanel(Clone)/";
    const string Tap = "click " + F + "PlayerFrieBut";
    const string Pear = "PearEnemy(Clone)";
    const string Box = "SupplyHpBox_01(Clone)";
    const string Bag = "Canvas/PlayerBagPanel(Clone)/BackPanel/";
    const string Level = "Canvas/LevelPanel(Clone)/LevelImageBack/";

    /// <summary>From the menu into level 1-1; at the end the game has run about 1.4 s and its first enemies are still falling.</summary>
    static readonly string[] Level11 = { "click Canvas/HomePanel(Clone)/LevelBut", "wait 1",
        "click " + Level + "LeftBack/ViewPort/Content/LevelBigCell(Clone)1/ShowCellPanel/LevelSmallCell(Clone)1-1",
        "click " + Level + "RightBack/StartBut", "wait 3" };

    /// <summary>Boot, then level 1-1.</summary>
    static readonly string[] Start = new[] { "wait 4" }.Concat(Level11).ToArray();

    /// <summary>Commands from strings and lists of strings, in order.</summary>
    static string[] C(params object[] parts) =>
        parts.SelectMany(p => p is string s ? new[] { s } : ((IEnumerable)p).Cast<string>()).ToArray();

    static IEnumerable<string> Rep(int times, params string[] commands) => Enumerable.Repeat(commands, times).SelectMany(c => c);

    /// <summary>Aims at the first enemy of that name before each shot, as a player follows a moving target.</summary>
    static IEnumerable<string> Shoot(int times) => Rep(times, "aim " + Pear, Tap, "wait 0.75");

    /// <summary>
    /// The pistol's first shot, and any within 0.72 s of the last steady one, scatter up to 50 pixels from the crosshair:
    /// so one shot first, into the ground at the player's feet, then shots 0.75 s apart go where the crosshair is.
    /// Done about 1.4 s into a game, it also waits for the first enemies to land (a falling one drops under a bullet).
    /// </summary>
    static readonly string[] Steady = { "aim Plane(Clone)", Tap, "wait 1.5" };

    /// <summary>The pistol shots a pear (3) and the pear king (9) take.</summary>
    static readonly string[] KillPear = Shoot(3).ToArray(), KillKing = Shoot(9).ToArray();

    /// <summary>Attack events from the first pear, each followed by a look at the player's HP bar.</summary>
    static IEnumerable<string> Attacks(int times) => Rep(times, "send " + Pear + " ForAnimatorAttackEvent", "show " + F + "PlayerHp");

    static void Level11Set(Play play, string column, string value) => play.Sql("update LevelGameCfg set " + column + " = @p0 where ID = '1-1'", value);

    static string PlayerRow(Play play) => play.Sql("select Exp, GoldNum, DiamondNum from PlayerData where ID = '1001'")[0];

    static string Progress(Play play, string task) => play.Sql("select LimitProgress from DailyTaskCfg where ID = @p0", task)[0];

    /// <summary>Today's daily tasks chosen beforehand, as DailyTaskPanel keeps them in PlayerPrefs.</summary>
    static void DailyTasks(Play play, params string[] ids) => play.SavePrefs(
        new[] { "DayTime=" + DateTime.Now.Date, "IsClone=true" }.Concat(ids.Select((id, i) => (i + 1) + "=" + id)).ToArray());

    /// <summary>The fills shown for an Image line with this name, in order ("1" when shown full).</summary>
    static string[] Fills(string text, string name) =>
        Regex.Matches(text, "\n *" + Regex.Escape(name) + " \\[Image( fill=([-\\d.]+))?").Select(m => m.Groups[2].Success ? m.Groups[2].Value : "1").ToArray();

    /// <summary>The positions shown for objects of this name, in order.</summary>
    static Vector[] Positions(string text, string name) =>
        Regex.Matches(text, Regex.Escape(name) + " \\[[^\\n]*pos=\\(([-\\d.]+), ([-\\d.]+), ([-\\d.]+)\\)")
            .Select(m => new Vector(Num(m.Groups[1].Value), Num(m.Groups[2].Value), Num(m.Groups[3].Value))).ToArray();

    record Vector(double X, double Y, double Z);

    static double Num(string s) => double.Parse(s, CultureInfo.InvariantCulture);

    static string F2(double d) => d.ToString("0.00", CultureInfo.InvariantCulture);

    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    // ---------- the jobs ----------

    [Fact]
    public void StartingALevelWritesTheDressedWeaponsAndOpensTheLevelsGame()
    {
        var play = new Play();
        play.Sql("insert into HavedWeaponData values (@p0, @p1, @p2)", "2001", "MainWeapon", "0");
        play.Run(C("wait 4", "click Canvas/HomePanel(Clone)/PlayerBagBut", "wait 1", "click " + Bag + "WeaponTypeToggle/MainToggle", "wait 0.5",
            "click " + Bag + "ShowCardView/Contents/MainContent/WeaponCard(Clone)/ClickBut", "click " + Bag + "CloseBut", "wait 1",
            Level11.Take(4), "wait 1", "show Canvas/LoadingPanel(Clone)", "wait 2", "show", "wait 2", "show", "wait 5", "show"));
        string[] shows = play.Shows;

        Assert.Matches("LoadingImageRun \\[Image fill=0\\.[1-9]", shows[0]);
        Assert.Equal("2001|MainWeapon|1", play.Sql("select * from HavedWeaponData where ID = '2001'")[0]);
        Assert.Contains("Scene loaded: Scenes/Game", play.Output);
        Assert.Contains("FriePanel(Clone) [CanvasGroup alpha=1] [FriePanel]", shows[1]);
        Assert.Contains("MainCamera [Camera]", shows[1]);
        Assert.Contains("    PistolWeapon(Clone) [PistolWeapon]", shows[1]);
        Assert.Contains("BaseGunBut [Toggle on]\n      MainGunBut [Toggle off]\n", shows[1]);  // the main weapon is there, put away
        Assert.Contains("Directional Light [Light intensity=1 color=RGBA(1.000, 1.000, 1.000, 1.000)]", shows[1]);  // 1-1 is by day
        Assert.Contains("Plane(Clone) [BoxCollider]", shows[1]);
        Assert.Contains("GameLevelWaveText [Text \"第1波\"]", shows[1]);
        // WaveGroupCfg 1001 then 1002: two pears two seconds apart, then after a wait the pear king.
        Assert.Equal(new[] { 1, 2, 3 }, shows.Skip(1).Select(s => Count(s, "\n" + Pear + " [")));
        Assert.Contains("GameLevelWaveText [Text \"第2波\"]", shows[3]);
        Assert.Equal("1", Fills(shows[3], "Progress")[0]);
    }

    [Fact]
    public void EndlessPlaysItsWavesAtNightAndStartsThemAgainAfterTheLast()
    {
        var play = new Play().Run("wait 4", "click Canvas/HomePanel(Clone)/DailyTaskGameBut", "wait 4", "show", "wait 22", "show");
        string[] shows = play.Shows;

        Assert.Contains("EndLessGame我进入了这个模式", play.Output);
        Assert.Contains("Directional Light [Light intensity=2 color=RGBA(0.000, 0.239, 1.000, 1.000)]", shows[0]);
        Assert.Contains("GameLevelWaveText [Text \"第1波\"]", shows[0]);
        Assert.Contains("TomatoEnemy(Clone) [", shows[1]);  // EndLessGameCfg 1001's second wave, 1005
        Assert.Equal(2, Count(play.Output, "执行敌人开始出生开关"));  // after its three waves, wave 1 again
        Assert.Contains("GameLevelWaveText [Text \"第4波\"]", shows[1]);
    }

    [Fact]
    public void FireButtonShootsWhereTheCrosshairIsReloadsAndSwitchesWeapons()
    {
        var play = new Play();
        play.Sql("insert into HavedWeaponData values (@p0, 'MainWeapon', '1'), (@p1, 'HeavyWeapon', '1')", "2001", "4001");
        play.Run(C(Start, "click " + F + "WeaponToggle/HeavyGunBut", "wait 0.3", Tap, "click " + F + "WeaponToggle/BaseGunBut", "wait 2", Steady, "aim " + Pear, Tap, "show " + F + "CapacityPic", "show PistolBullet(Clone)", "wait 0.5", "show " + Pear,
            "press " + F + "PlayerFrieBut", "wait 2.5", "release " + F + "PlayerFrieBut", "show " + F + "CapacityPic/BaseBack",
            "click " + F + "CapacityBut", "wait 0.5", "show " + F + "CapacityPic/BaseBack", "wait 0.6", "show " + F + "CapacityPic/BaseBack",
            "click " + F + "WeaponToggle/MainGunBut", "wait 1", "show Player", "show " + F + "CapacityPic", "show " + F + "WeaponToggle"));
        string[] shows = play.Shows;

        Assert.DoesNotContain("必须击中东西", play.Output);  // the level camera's crosshair ray and shot reach the terrain's walls
        Assert.Contains("BaseBack\n    Text [Text \"28/90\"]", shows[0]);
        Assert.Contains("AudioSource MainCamera: play PistolShot", play.Output);
        Assert.Contains("PistolBullet(Clone) [PistolBullet] [Rigidbody] [SphereCollider] pos=", shows[1]);
        Assert.True(Positions(shows[1], "PistolBullet(Clone)")[0].Y > -1, "the shot into the ground ended there");
        Assert.Matches("Hp \\[Image fill=0\\.", shows[2]);  // the bullet reached the pear the camera looked at
        int held = int.Parse(Regex.Match(shows[3], "Text \\[Text \"(\\d+)/90\"").Groups[1].Value);
        Assert.InRange(held, 19, 26);  // holding fires again and again
        Assert.Contains("Text [Text \"" + held + "/90\"]", shows[4]);  // still loading
        Assert.Contains("Text [Text \"30/" + (90 - 30 + held) + "\"]", shows[5]);  // after a second, from the reserve
        Assert.Contains("MainWeapon(Clone) [MainWeapon]", shows[6]);
        Assert.DoesNotContain("PistolWeapon(Clone)", shows[6]);
        Assert.Contains("MainBack\n    Text [Text \"50/150\"]", shows[7]);
        Assert.DoesNotContain("BaseBack", shows[7]);
        Assert.Contains("BaseGunBut [Toggle off]\n  MainGunBut [Toggle on]", shows[8]);
    }

    [Fact]
    public void BulletsHurtEnemiesThatDieOnceAndBossesDropAHealthBox()
    {
        var play = new Play();
        Level11Set(play, "WavesID", "1002|1001");  // the pear king (2001) first, then two pears
        Level11Set(play, "WavesWaitTime", "20");
        play.Run(C(Start, Steady, KillKing, "aim " + Pear, Tap, "wait 0.3", "show " + F + "EnemyProgress", "show " + Pear,
            "send " + Pear + " ForAnimatorDeathEvent", "show " + Pear, "wait 0.5", "show " + Box, "wait 1.5", "show", "wait 13", KillPear, "show",
            "send " + Pear + " ForAnimatorDeathEvent", "show"));
        string[] shows = play.Shows;

        Assert.Equal("0.67", Fills(shows[0], "Progress")[0]);  // one more shot at the dying king, still one death
        Assert.Contains("Hp [Image fill=0.00]", shows[1]);
        Assert.Contains("[BoxCollider]", shows[1]);
        Assert.DoesNotContain("BoxCollider", shows[2]);  // the death event takes the body out of the fight
        Assert.Contains(Box + " [SupplyHpBox] [Rigidbody] [BoxCollider] [SphereCollider]", shows[3]);
        Assert.DoesNotContain("fill=0.00", shows[4].Substring(shows[4].IndexOf("\nPlayer [")));  // the king's body is gone
        Assert.Equal("0.33", Fills(shows[6], "Progress")[0]);
        Assert.Equal(Count(shows[5], "\n" + Box + " ["), Count(shows[6], "\n" + Box + " ["));  // a pear (1001) drops nothing

        // The heavy weapon's blast hurts every enemy near it: a cherry and the three it splits into.
        play = new Play();
        Level11Set(play, "WavesID", "1014");
        play.Sql("insert into HavedWeaponData values (@p0, @p1, @p2)", "4001", "HeavyWeapon", "1");
        play.Run(C(Start, "wait 3", "send CherryEnemy(Clone) ForAnimatorStopAgentEvent", "send CherryEnemy(Clone) ForAnimatorSummonEvent",
            "wait 2.5", "show", "click " + F + "WeaponToggle/HeavyGunBut", "wait 1", "aim CherryEnemy(Clone)", Tap, "wait 3"));
        Assert.Equal(3, Count(play.Shows[0], "SplitCherryEnemy(Clone) [CherryEnemy]"));
        Assert.Equal(1, Count(play.Output, "play HeavyShot"));
        Assert.Contains("我被杀死了，枪的类型是HeavyWeapon", play.Output);
        Assert.Contains("所有波数打完了", play.Output);  // all four dead: the level is won
    }

    [Fact]
    public void EnemiesLandWalkAndAttackUntilThePlayerLosesOnce()
    {
        var play = new Play().Run(C(Start, Rep(6, "show", "wait 0.5"), "send " + Pear + " ForAnimatorAttackEvent",
            "show EnemyEasyBullet_01(Clone)", Attacks(12), Rep(15, "wait 0.1", "show " + F + "DamagePanel"), Rep(80, "send " + Pear + " ForAnimatorAttackEvent"),
            "wait 2", "show Canvas/LosePanel(Clone)"));
        string[] shows = play.Shows;
        Assert.Contains(shows.Take(6), s => Positions(s, Pear).Any(p => p.Y > 2));  // falling from BornHeight
        Vector[] landed = shows.Take(6).Select(s => Positions(s, Pear)[0]).Where(p => Math.Abs(p.Y - 1.5) < 0.01).ToArray();
        Assert.True(landed.Length >= 2 && landed.Last().Z < landed.First().Z, "a landed pear walks toward the player");
        Assert.Contains("EnemyEasyBullet_01(Clone) [Rigidbody] [SphereCollider] pos=", shows[6]);
        string[] fills = Fills(string.Concat(shows.Skip(7).Take(12)), "Hp").Distinct().ToArray();
        Assert.True(fills.Length > 1, "half the shots hurt");
        Assert.Matches("Hp \\[Image fill=0\\.\\d\\d color=RGBA\\(1\\.000, 0\\.\\d+, 0\\.\\d+, 1\\.000\\)\\]", play.Output);  // redder as it falls
        Assert.Contains(shows.Skip(19).Take(15), s => Regex.IsMatch(s, "DamagePanel \\[Image color=RGBA\\(1\\.000, 1\\.000, 1\\.000, 0\\.[1-9]"));  // the flash
        Assert.Equal(1, Count(play.Output, "猪脚：我死了"));
        Assert.Contains("LosePanel(Clone) [CanvasGroup alpha=1] [LosePanel]", shows[34]);
    }

    [Fact]
    public void ShootingAHealthBoxGivesThirtyHp()
    {
        var play = new Play();
        Level11Set(play, "WavesID", "1002|1001");
        Level11Set(play, "WavesWaitTime", "20");  // the pears come after the box; the king's bullets are gone (1.4 s) before ours fly
        play.Run(C(Start, Steady, Attacks(5), "wait 1.5", KillKing, "send " + Pear + " ForAnimatorDeathEvent", "wait 2", "show " + Box,
            "aim " + Box, Tap, "wait 0.5", "show " + F + "ShowAwardText", "wait 14", Attacks(12)));
        string[] shows = play.Shows;

        // The king's attack 15 against defence 10 takes 15 * 100 / 110 a hit.
        string before = Fills(string.Concat(shows.Take(5)), "Hp").Last();
        double hits = Math.Round((100 - 100 * Num(before)) / (1500.0 / 110));
        Assert.Equal(1.00, Positions(shows[5], Box)[0].Y, 2);  // landed
        Assert.Contains("ShowAwardText [Text \"血量恢复30滴\"", shows[6]);
        // The bar shows the raised HP at the next hit, a pear's 8 * 100 / 110.
        double healed = Math.Min(100, 100 - hits * 1500.0 / 110 + 30);
        Assert.Equal(F2((healed - 800.0 / 110) / 100), Fills(string.Concat(shows.Skip(7)), "Hp").First(f => f != before && f != "1"));

        // Boxes also come by themselves from 26 s into a game, and land.
        play = new Play().Run(C(Start, Rep(30, "show " + Box, "wait 3")));
        shows = play.Shows;
        Assert.DoesNotContain(shows.Take(8), s => s.Contains(Box + " ["));
        Assert.Contains(shows.Skip(8), s => Positions(s, Box).Any(p => Math.Abs(p.Y - 1) < 0.01));
    }

    [Fact]
    public void WinningALevelSavesItsGoalsPaysTheFirstWinAndUpdatesDailyTasks()
    {
        var play = new Play();
        DailyTasks(play, "1003", "1004", "1005");
        Level11Set(play, "AwardDiamond", "2");
        play.Run(C(Start, Steady, KillPear, "send " + Pear + " ForAnimatorDeathEvent", "wait 1.5", KillPear, "send " + Pear + " ForAnimatorDeathEvent",
            "wait 2", KillKing, "wait 1", "show Canvas/WinPanel(Clone)", "click Canvas/WinPanel(Clone)/CloseBut", "wait 4", "show Canvas/HomePanel(Clone)"));
        string[] shows = play.Shows;

        Assert.Contains("Start01\n      Start02\n      Start03", shows[0]);
        Assert.Contains("TimeText [Text \"在150s内通过\"]\n        UpRight\n      HpText [Text \"通过血量不低于50\"]\n        MidRight\n      KilledText [Text \"击杀3个怪物\"]\n        DownRight", shows[0]);
        Assert.Equal("1|1|1|1", play.Sql("select OverTimeProgress, OverHpProgress, OverNumProgress, IsPass from LevelGameCfg where ID = '1-1'")[0]);
        Assert.Equal("15|1060|12", PlayerRow(play));  // 1-1's exp 15, gold 60 and (here) 2 diamonds
        Assert.Equal("1", play.Prefs()["LevelGameNum"]);
        Assert.Equal("0.2", Progress(play, "1003"));  // one level game of five
        Assert.Equal("0.15", Progress(play, "1004"));  // three pistol kills of twenty, counted by enemy ID
        Assert.Equal("0.12", Progress(play, "1005"));  // three of twenty-five
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1] [HomePanel]", shows[1]);
        Assert.Contains("GoldNumText [Text \"1060\"]", shows[1]);
    }

    [Fact]
    public void LosingEndlessPaysTwoGoldAKillAndItsButtonsRestartOrGoHome()
    {
        var play = new Play();
        DailyTasks(play, "1002", "1004", "1003");
        play.Run(C("wait 4", "click Canvas/HomePanel(Clone)/EndLessBut", "wait 6", Steady, KillPear, "send " + Pear + " ForAnimatorDeathEvent", "wait 1.5",
            Rep(80, "send " + Pear + " ForAnimatorAttackEvent"), "wait 2", "show Canvas/LosePanel(Clone)", "click Canvas/LosePanel(Clone)/ReStartBut",
            "wait 5", "show Canvas", "wait 3", Rep(80, "send " + Pear + " ForAnimatorAttackEvent"), "wait 2", "click Canvas/LosePanel(Clone)/HomeBut",
            "wait 1", "show Canvas/HomePanel(Clone)"));
        string[] shows = play.Shows;

        Assert.Contains("LosePanel(Clone) [CanvasGroup alpha=1] [LosePanel]", shows[0]);
        Assert.Equal(3, Count(play.Output, "Scene loaded: Scenes/Game"));  // the menu, the game, the game again
        Assert.Contains("FriePanel(Clone) [CanvasGroup alpha=1] [FriePanel]", shows[1]);
        Assert.Contains("GameLevelWaveText [Text \"第1波\"]", shows[1]);
        Assert.Equal("1", Fills(shows[1], "Hp")[0]);
        Assert.DoesNotContain("LosePanel(Clone) [", shows[1]);
        Assert.Equal("0|1002|10", PlayerRow(play));  // one kill, then none
        Assert.Equal("2", play.Prefs()["EndLessGameNum"]);
        Assert.Equal("1", Progress(play, "1002"));  // two endless games of two
        Assert.Equal("0.4", Progress(play, "1003"));  // and of five
        Assert.Equal("0.05", Progress(play, "1004"));  // one pistol kill of twenty
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1] [HomePanel]", shows[2]);
        Assert.Contains("GoldNumText [Text \"1002\"]", shows[2]);
    }

    [Fact]
    public void PauseStopsTheGameUntilResumedAndExitGoesToTheMenu()
    {
        var play = new Play().Run(C(Start, "wait 1", "click " + F + "PauseBut", "show", "wait 10", "show", "click Canvas/PausePanel(Clone)/ResumeBtn",
            "wait 10", "show " + F + "EnemyProgress", "click " + F + "PauseBut", "click Canvas/PausePanel(Clone)/ExitBtn", "wait 4", "show Canvas"));
        string[] shows = play.Shows;

        Assert.Contains("PausePanel(Clone) [CanvasGroup alpha=1] [PausePanel]", shows[1]);
        Assert.Contains("FriePanel(Clone) [CanvasGroup alpha=1 blocks=off]", shows[1]);
        Assert.Equal(Positions(shows[0], Pear), Positions(shows[1], Pear));  // nothing moved, nothing spawned
        Assert.Contains("GameLevelWaveText [Text \"第1波\"]", shows[1]);
        Assert.Contains("GameLevelWaveText [Text \"第2波\"]", shows[2]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1] [HomePanel]", shows[3]);
        Assert.DoesNotContain("FriePanel", shows[3]);
    }

    // ---------- the rules ----------

    [Fact]
    public void EnemyDamageIsAttackTimesPiercingLessDefence()
    {
        // A pear (Hp 80, defence 10 scaled by the level's 10) hit by the pistol (attack 40, piercing 0.1):
        // (40 * 200 / (100 + 100 * 0.9)) * (1 - 100 / 200) = 21.05 a hit.
        var play = new Play();
        Level11Set(play, "EnemyDefenseAlpha", "10");
        play.Run(C(Start, Steady, Rep(3, "aim " + Pear, Tap, "wait 0.75", "show " + Pear)));
        Assert.Equal(new[] { "0.74", "0.47", "0.21" }, play.Shows.Select(s => Fills(s, "Hp")[0]));
    }

    [Fact]
    public void PlayerDamageIsAttackLessDefence()
    {
        // A pear's attack 8 scaled by the level's 5 against the player's defence 100: 40 * (1 - 100 / 200) = 20 a hit.
        var play = new Play();
        Level11Set(play, "EnemyAttackAlpha", "5");
        play.Sql("update PlayerData set Defense = '100'");
        play.Run(C(Start, "wait 2", Attacks(30)));
        Assert.Equal(new[] { "0.80", "0.60", "0.40", "0.20", "0.00" }, Fills(play.Output, "Hp").Where(f => f != "1").Distinct());
        Assert.Contains("Hp [Image fill=0.80 color=RGBA(1.000, 0.800, 0.800, 1.000)]", play.Output);
        Assert.Equal(1, Count(play.Output, "猪脚：我死了"));
    }

    [Fact]
    public void MagazineReloadsFromTheReserveAndAnEmptyWeaponOnlyWarns()
    {
        var play = new Play();
        play.Sql("update WeaponCfg set Capacity = '2/1' where ID = '1001'");
        string ammo = "show " + F + "CapacityPic/BaseBack/Text", warning = "show " + F + "ShowCapasityUI";
        play.Run(C(Start, "wait 1", Tap, "wait 0.5", Tap, "wait 0.5", ammo, Tap, "wait 0.1", warning, "wait 0.5", ammo, "wait 0.5", ammo,
            "wait 0.5", Tap, "wait 0.5", ammo, Tap, "wait 0.1", warning, "wait 1.5", ammo));
        string[] shows = play.Shows;

        Assert.Contains("\"0/1\"", shows[0]);
        Assert.Contains("sprite=t14_null", shows[1]);  // the small "reloading" message
        Assert.Contains("\"0/1\"", shows[2]);
        Assert.Contains("\"1/0\"", shows[3]);  // a second later: what the reserve had
        Assert.Contains("\"0/0\"", shows[4]);
        Assert.Contains("sprite=t13_null", shows[5]);  // the big "no ammo" message
        Assert.Contains("\"0/0\"", shows[6]);
        Assert.Equal(2, Count(play.Output, "play Player Death"));
        Assert.Equal(3, Count(play.Output, "play PistolShot"));
    }

    [Fact]
    public void WinStarsCountTheGoalsMetAndALaterWinPaysExpOnly()
    {
        // Passed before; two pears only, so three kills are not reached; HP 101 cannot be; the time counts from the game's start.
        var play = new Play();
        DailyTasks(play, "1004", "1005", "1006");
        Level11Set(play, "IsPass", "1");
        Level11Set(play, "WavesID", "1001");
        Level11Set(play, "OverHp", "101");
        play.Run(C("wait 4", "wait 160", Level11, Steady, KillPear, "send " + Pear + " ForAnimatorDeathEvent", "wait 1.5", KillPear,
            "wait 1", "show Canvas/WinPanel(Clone)/ShowUI", "show Canvas/WinPanel(Clone)/ShowData", "click Canvas/WinPanel(Clone)/GoonBut", "wait 4", "show Canvas"));
        string[] shows = play.Shows;

        Assert.Contains("StartBack\n    Start01\n", shows[0]);
        Assert.DoesNotContain("Start02", shows[0]);
        Assert.Contains("UpRight", shows[1]);
        Assert.DoesNotContain("MidRight", shows[1]);
        Assert.DoesNotContain("DownRight", shows[1]);
        Assert.Equal("1|0|0|1", play.Sql("select OverTimeProgress, OverHpProgress, OverNumProgress, IsPass from LevelGameCfg where ID = '1-1'")[0]);
        Assert.Equal("15|1000|10", PlayerRow(play));
        Assert.Contains("LevelPanel(Clone) [CanvasGroup alpha=1] [LevelPanel]", shows[2]);  // "continue" opens the level select
    }

    [Fact]
    public void LosingALevelPaysNoGoldAndMainGoesBackToTheMenu()
    {
        var play = new Play();
        DailyTasks(play, "1004", "1005", "1006");  // none done, so none pays in the menu
        play.Run(C(Start, Steady, KillPear, "send " + Pear + " ForAnimatorDeathEvent", "wait 1.5",
            Rep(80, "send " + Pear + " ForAnimatorAttackEvent"), "wait 2", "click Canvas/LosePanel(Clone)/MainBut", "wait 4", "show Canvas"));

        Assert.Equal("0|1000|10", PlayerRow(play));
        Assert.Equal("1", play.Prefs()["LevelGameNum"]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1] [HomePanel]", play.Shows[0]);
        Assert.DoesNotContain("FriePanel", play.Shows[0]);
    }

    [Fact]
    public void AHealthBoxNeverRaisesHpAbove100()
    {
        var play = new Play();
        Level11Set(play, "WavesID", "1002|1001");
        Level11Set(play, "WavesWaitTime", "20");
        play.Run(C(Start, Steady, KillKing, "send " + Pear + " ForAnimatorDeathEvent", "wait 2", "aim " + Box, Tap, "wait 0.5",
            "show " + F + "ShowAwardText", "wait 14", Attacks(12)));
        Assert.Contains("ShowAwardText [Text \"血量恢复30滴\"", play.Output);
        Assert.Equal("0.93", Fills(play.Output, "Hp").First(f => f != "1"));  // 100 less a pear's 8 * 100 / 110
    }
}
