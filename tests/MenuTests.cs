/*
 * Drives the game through a `Play` host and checks what the start and the main menu do. Each test
 * gives `Run` a script of `wait`, `click`, `show`, `key` and `swipe` commands, then asserts on the
 * resulting text. `Output` holds the whole transcript with each command echoed after "> ", `Shown`
 * is the latest show, and `Shows` lists the shows in script order. `Sql` reads and writes the
 * game's database through @p0, @p1 parameters and returns each row as its columns joined by '|'.
 * `Prefs` and `SavePrefs` read and write the saved key=value settings, so a test can set the state
 * first and check it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.Common;
using System.Reflection;
using Xunit;

/// <summary>The start and the main menu's jobs, played through the host, then the rules they rest on.</summary>
public class MenuTests
{
    /// <summary>
    /// Path prefixes of objects under Canvas, in the form the host's `click` and `show` commands
    /// take them; the other paths are built from them by concatenation.
    /// </summary>
    const string Home = "Canvas/HomePanel(Clone)/";
    const string Sign = "Canvas/SignPanel(Clone)/BackImage/";
    const string Store = "Canvas/StorePanel(Clone)/BackPanel/";
    const string StoreCard = Store + "ShowCardView/Contents/WeaponContent/WeaponCard(Clone)/ClickBut";
    const string Bag = "Canvas/PlayerBagPanel(Clone)/BackPanel/";
    const string Level = "Canvas/LevelPanel(Clone)/LevelImageBack/";

    /// <summary>
    /// Builds the path of one level cell from its id: the first character picks the big-level row,
    /// so Cell("1-3") ends in "LevelBigCell(Clone)1/ShowCellPanel/LevelSmallCell(Clone)1-3". This
    /// works only while the big-level number is a single digit.
    /// </summary>
    static string Cell(string id) => Level + "LeftBack/ViewPort/Content/LevelBigCell(Clone)" + id[0] + "/ShowCellPanel/LevelSmallCell(Clone)" + id;

    /// <summary>Another day's date, as the game writes dates (DateTime.Date.ToString()).</summary>
    static readonly string Yesterday = DateTime.Now.Date.AddDays(-1).ToString();

    /// <summary>
    /// One row of the player as "Exp|GoldNum|DiamondNum"; fresh data gives "0|1000|10", the base
    /// that the gold and diamond sums in these tests start from.
    /// </summary>
    static string Player(Play play) => play.Sql("select Exp, GoldNum, DiamondNum from PlayerData where ID = '1001'")[0];

    /// <summary>The weapon cards shown, as "name:button sprite".</summary>
    static string[] Cards(string shown) =>
        Regex.Matches(shown, " NameText \\[Text \"(.*?)\"\\][\\s\\S]*?ClickBut \\[Image sprite=(\\w+)\\]").Select(m => m.Groups[1].Value + ":" + m.Groups[2].Value).ToArray();

    /// <summary>
    /// Counts non-overlapping literal occurrences; the part is escaped, so brackets and parentheses
    /// in names match as plain text.
    /// </summary>
    static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

    // ---------- the jobs ----------

    [Fact]
    public void BootOpensTheHomePanelWithThePlayersData()
    {
        // Takes LoadCanvas at two moments of the loading bar, then shows the whole scene once the
        // Game scene has loaded.
        var play = new Play().Run("wait 1", "show LoadCanvas", "wait 2.02", "show LoadCanvas", "wait 1", "show");
        Assert.Contains("LoadingText [Text \"33%\"]", play.Output);
        Assert.Contains("LoadingText [Text \"100%\"]", play.Output);
        Assert.Contains("\"FucID\":6", play.Output);
        Assert.Contains("Scene loaded: Scenes/Game", play.Output);
        // `Shown` is only the last show, so LoadCanvas is gone from it while `Output` still holds
        // the earlier percentages.
        Assert.DoesNotContain("LoadCanvas", play.Shown);
        Assert.Contains("SaberPanel(Clone)", play.Shown);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1] [HomePanel]", play.Shown);
        Assert.Contains("PlayerNameText [Text \"水果猎人\"]", play.Shown);
        Assert.Contains("GoldNumText [Text \"1000\"]", play.Shown);
        Assert.Contains("TitleTxt [Text \"果园飘香\"]", play.Shown);
        Assert.Contains("DailyTaskPanel(Clone) [CanvasGroup alpha=1 blocks=off]", play.Shown);
        Assert.Contains("clip=Bgm playing", play.Shown);
    }

    [Fact]
    public void SettingsButtonShowsTwoButtonsThatSwitchSoundAndMusic()
    {
        // The two inner buttons exist only while the settings panel is open, which the last show
        // checks after clicking the settings button a second time.
        string set = Home + "SettingPanelBut";
        var play = new Play().Run("wait 4", "click " + set, "show " + set,
            "click " + set + "/SettingPanelBut01", "show " + set, "show Player",
            "click " + set + "/SettingPanelBut02", "show " + set, "show Player",
            "click " + set + "/SettingPanelBut01", "show " + set, "show Player", "click " + set, "show " + set);
        // Indexes follow the show order: 0 after opening, then a settings show and a Player show
        // after each of three clicks (1–6), and 7 after closing.
        string[] shows = play.Shows;
        // Fresh state: b26 on the sound button and b24 on the music button.
        Assert.Contains("SettingPanelBut01 [Image sprite=b26_sound] [Button]\n  SettingPanelBut02 [Image sprite=b24_music] [Button]", shows[0]);
        Assert.Contains("SettingPanelBut01 [Image sprite=b27_sound] [Button]\n  SettingPanelBut02 [Image sprite=b24_music] [Button]", shows[1]);
        // Turning sound off sets the second AudioSource, the one without a clip, to volume 0 and
        // leaves the Bgm source at 1.
        Assert.Contains("[AudioSource clip=Bgm playing volume=1] [AudioSource volume=0]", shows[2]);
        Assert.Contains("SettingPanelBut01 [Image sprite=b27_sound] [Button]\n  SettingPanelBut02 [Image sprite=b25_music] [Button]", shows[3]);
        // Turning music off sets the Bgm source to 0 and keeps the track playing.
        Assert.Contains("[AudioSource clip=Bgm playing volume=0] [AudioSource volume=0]", shows[4]);
        Assert.Contains("SettingPanelBut01 [Image sprite=b26_sound] [Button]\n  SettingPanelBut02 [Image sprite=b25_music] [Button]", shows[5]);
        // Turning sound back on restores only the second source; music stays off, so each button
        // acts on its own source.
        Assert.Contains("[AudioSource clip=Bgm playing volume=0] [AudioSource volume=1]", shows[6]);
        Assert.DoesNotContain("SettingPanelBut01", shows[7]);
    }

    [Fact]
    public void SignInClaimsTodaysAwardOnce()
    {
        // Claims once, then clicks the sign button again to check that a second claim is refused.
        var play = new Play().Run("wait 4", "click " + Home + "SignBut", "wait 0.5", "show Canvas/SignPanel(Clone)",
            "click " + Sign + "SignBut", "wait 0.5", "show " + Sign + "RightImage", "show " + Home + "PlayerPanelBut",
            "click " + Sign + "SignBut", "show Canvas");
        string[] shows = play.Shows;
        // Fifteen award items make up the sign panel's whole list.
        Assert.Equal(15, Count(shows[0], "SignAwardItem(Clone)"));
        Assert.Contains("ShowAward03\n        SignAwardItem(Clone) [Image sprite=i1_gold]\n          Text [Text \"x200\"]\n" +
            "        SignAwardItem(Clone) [Image sprite=i2_gems]\n          Text [Text \"x1\"]\n      ShowAward04", shows[0]);
        // Before claiming, RightImage holds only the button and no day marks.
        Assert.Contains("RightImage\n    SignBut", shows[0]);
        // The claim adds exactly one mark, Sign01, under RightImage.
        Assert.Contains("RightImage\n  Sign01\n", shows[1]);
        Assert.DoesNotContain("Sign02", shows[1]);
        // Fresh gold 1000 plus the day-one award gives 1100 on the home panel.
        Assert.Contains("GoldNumText [Text \"1100\"]", shows[2]);
        Assert.Contains("MessageTool [Text \"今天已经签到过的了!\"]", play.Shown);
        Assert.Contains("GoldNumText [Text \"1100\"]", play.Shown);
        // Exp 0→10, gold 1000→1100 and diamonds unchanged at 10, paid only once although the
        // button was clicked twice.
        Assert.Equal("10|1100|10", Player(play));
        Assert.Equal("1", play.Sql("select SignNum from SignData")[0]);
    }

    [Fact]
    public void DailyTasksDrawThreeDifferentTasksOnceADay()
    {
        // Maps each task ID to the title the panel shows, so the drawn IDs can be checked against
        // the displayed cards.
        var names = new Dictionary<string, string> { ["1001"] = "初出茅庐", ["1002"] = "无尽挑战", ["1003"] = "身经百战",
            ["1004"] = "手枪达人", ["1005"] = "火龙克星", ["1006"] = "机枪扫射" };
        var play = new Play().Run("wait 4", "click " + Home + "DailyTaskBut", "wait 0.5", "show Canvas/DailyTaskPanel(Clone)");
        // The pref keys "1", "2" and "3" hold the three drawn task IDs in card order.
        var prefs = play.Prefs();
        string[] ids = { prefs["1"], prefs["2"], prefs["3"] };
        Assert.Equal(3, ids.Distinct().Count());
        Assert.Contains("DailyTaskPanel(Clone) [CanvasGroup alpha=1]", play.Shown);
        // Collects the trimmed TitleName lines in display order, to compare them with the drawn
        // IDs and, later, with a second run.
        string cards = string.Join("\n", play.Shown.Split('\n').Where(l => l.Contains("TitleName")).Select(l => l.Trim()));
        Assert.Equal(string.Join("\n", ids.Select(id => "TitleName [Text \"" + names[id] + "\"]")), cards);
        foreach (string id in ids)
        {
            // Reads the task's row so that its description and gold award can be looked for on the
            // panel; row[1] is not checked.
            string[] row = play.Sql("select Desc, AwardExpNum, AwardGoldNum, LimitProgress from DailyTaskCfg where ID = @p0", id)[0].Split('|');
            Assert.Contains("MessageText [Text \"" + row[0] + "\"]", play.Shown);
            Assert.Contains("Text [Text \"X" + row[2] + "\"]", play.Shown);
            // Fresh data has every task at progress 0.
            Assert.Equal("0", row[3]);
        }
        // Only tasks 1003, 1005 and 1006 carry a diamond icon, so the icon count must equal how
        // many of them were drawn: for example, drawing 1001, 1003 and 1006 gives 2.
        Assert.Equal(ids.Count(id => id == "1003" || id == "1005" || id == "1006"), Count(play.Shown, "AwardDiamondIcon"));
        // No PrassBack appears while every drawn task is at progress 0.
        Assert.DoesNotContain("PrassBack", play.Shown);

        // A second Run on the same Play must show the same titles in the same order, so no new
        // draw happens on the same day.
        play.Run("wait 4", "show Canvas/DailyTaskPanel(Clone)");
        Assert.Equal(cards, string.Join("\n", play.Shown.Split('\n').Where(l => l.Contains("TitleName")).Select(l => l.Trim())));
    }

    [Fact]
    public void StoreSellsEachUnownedWeaponForGoldIntoTheBagUndressed()
    {
        var play = new Play();
        // Sets gold to 1100, so the 300 purchase leaves 800, and 800 is exactly enough for the
        // next card.
        play.Sql("update PlayerData set GoldNum = @p0 where ID = '1001'", "1100");
        string buyPanel = "Canvas/BuyPanel(Clone)";
        // The card addressed with "#3" is refused, then the first card is bought; the bag has not
        // been opened yet, so the following `show Canvas` holds store cards only.
        play.Run("wait 4", "click " + Home + "StoreBut", "wait 1", "show Canvas/StorePanel(Clone)",
            "click " + StoreCard.Replace("WeaponCard(Clone)", "WeaponCard(Clone)#3"), "wait 0.5", "show " + buyPanel, "click " + buyPanel + "/Panel/CloseBut", "wait 0.5",
            "click " + StoreCard, "wait 0.5", "show " + buyPanel, "click " + buyPanel + "/Panel/CloseBut", "wait 0.5", "show Canvas",  // the bag not opened yet
            "click " + Store + "CloseBut", "wait 0.5", "click " + Home + "PlayerBagBut", "wait 0.5", "click " + Bag + "CloseBut", "wait 0.5",
            "click " + Home + "StoreBut", "wait 1", "click " + StoreCard, "wait 0.5", "show " + buyPanel, "click " + buyPanel + "/Panel/CloseBut", "click " + Store + "CloseBut", "wait 0.5",
            "click " + Home + "PlayerBagBut", "wait 0.5", "show " + Bag, "click " + Bag + "WeaponTypeToggle/MainToggle", "wait 0.5", "show " + Bag);
        string[] shows = play.Shows;
        // All four unowned weapons are for sale, each with the b6 buy sprite.
        Assert.Equal(new[] { "沙漠之鹰:b6_buy", "机枪:b6_buy", "火箭筒:b6_buy", "迫击炮:b6_buy" }, Cards(shows[0]));
        // The card's stats are drawn as fill fractions of their progress bars.
        Assert.Contains("NameText [Text \"沙漠之鹰\"]\n            PriceText [Text \"300金币\"]\n            Atk\n              ProgressBack\n                Progress [Image fill=0.60]\n" +
            "            AtkDef\n              ProgressBack\n                Progress [Image fill=0.30]\n            AtkTimer\n              ProgressBack\n                Progress [Image fill=0.40]\n" +
            "            Capacity\n              ProgressBack\n                Progress [Image fill=0.47]\n            ClickBut [Image sprite=b6_buy] [Button]", shows[0]);
        // shows[1] belongs to the "#3" card, whose message differs from the success message in
        // shows[2].
        Assert.Contains("MessageText [Text \"金币不足\"]", shows[1]);
        Assert.Contains("MessageText [Text \"购买成功\"]", shows[2]);
        Assert.Contains("GoldNumText [Text \"800\"]", shows[3]);
        // Cuts the text at StorePanel so that home-panel lines before it cannot match; the bought
        // weapon has left the list.
        Assert.Equal(new[] { "机枪:b6_buy", "火箭筒:b6_buy", "迫击炮:b6_buy" }, Cards(shows[3].Substring(shows[3].IndexOf("StorePanel(Clone)", StringComparison.Ordinal))));
        Assert.Contains("MessageText [Text \"购买成功\"]", shows[4]);
        // Equal gold and price buys, leaving none.
        Assert.Equal("0|0|10", Player(play));
        // The bought weapon lands in the bag with b9_equip, while the pistol that was already
        // owned keeps b8_equipd, the dressed mark.
        Assert.Equal(new[] { "手枪:b8_equipd", "沙漠之鹰:b9_equip" }, Cards(shows[5]));
        Assert.Equal(new[] { "机枪:b9_equip" }, Cards(shows[6]));
        // Both new rows are stored with IsDress 0, and 1001 stays dressed.
        Assert.Equal(new[] { "1001|BaseWeapon|1", "1002|BaseWeapon|0", "2001|MainWeapon|0" }, play.Sql("select * from HavedWeaponData"));
    }

    [Fact]
    public void BagDressesOneWeaponPerTypeAndSavesItWhenAGameLoads()
    {
        var play = new Play();
        // Starts with weapon 1002 owned but undressed and weapons 1001 and 2001 dressed, replacing
        // the default rows.
        play.Sql("delete from HavedWeaponData; insert into HavedWeaponData values (@p0, 'BaseWeapon', '0'), (@p1, 'BaseWeapon', '1'), (@p2, 'MainWeapon', '1')", "1002", "1001", "2001");
        string cards = Bag + "ShowCardView/Contents/";
        play.Run("wait 4", "click " + Home + "PlayerBagBut", "wait 0.5", "show " + Bag,
            "click " + cards + "PistolContent/WeaponCard(Clone)/ClickBut", "wait 0.5", "show " + Bag + "ShowCardView",
            "click " + Bag + "WeaponTypeToggle/MainToggle", "wait 0.5", "show " + Bag,
            "click " + cards + "MainContent/WeaponCard(Clone)/ClickBut", "wait 0.5", "show " + Bag + "ShowCardView",
            "click " + Bag + "CloseBut", "click " + Home + "EndLessBut", "wait 1", "show Canvas/LoadingPanel(Clone)");
        string[] shows = play.Shows;
        // The bag opens on the base-weapon tab, and the main-weapon content is not built until its
        // toggle is used.
        Assert.Contains("BaseToggle [Toggle on]", shows[0]);
        Assert.DoesNotContain("MainContent", shows[0]);
        // Inside the bag the price text stays present but fully transparent (alpha 0).
        Assert.Contains("PriceText [Text \"300金币\" color=RGBA(1.000, 1.000, 1.000, 0.000)]", shows[0]);
        Assert.Equal(new[] { "沙漠之鹰:b9_equip", "手枪:b8_equipd" }, Cards(shows[0]));
        // Dressing 1002 undresses 1001, so only one base weapon carries b8_equipd.
        Assert.Equal(new[] { "沙漠之鹰:b8_equipd", "手枪:b9_equip" }, Cards(shows[1]));
        Assert.Contains("MainToggle [Toggle on]", shows[2]);
        Assert.DoesNotContain("PistolContent", shows[2]);
        Assert.Equal(new[] { "机枪:b8_equipd" }, Cards(shows[2]));
        // Clicking the main weapon that is already dressed leaves it with b9_equip.
        Assert.Equal(new[] { "机枪:b9_equip" }, Cards(shows[3]));
        // The endless button loads a game, whose loading panel has a fill bar.
        Assert.Contains("LoadingImageRun [Image fill=", shows[4]);
        // After the load the table holds the new choices: 1002 dressed, and 1001 and 2001
        // undressed.
        Assert.Equal(new[] { "1002|1", "1001|0", "2001|0" }, play.Sql("select ID, IsDress from HavedWeaponData"));
    }

    [Fact]
    public void LevelSelectShowsTheLevelsAndTheChosenLevelsGoals()
    {
        var play = new Play();
        // Marks 1-1 passed, with two of its three goals reached (time and kills), to drive its
        // stars and goal marks.
        play.Sql("update LevelGameCfg set IsPass = '1', OverTimeProgress = '1', OverNumProgress = '1' where ID = @p0", "1-1");
        string page = "show " + Level + "LeftBack/PageObj/PageText";
        play.Run("wait 4", "click " + Home + "LevelBut", "wait 1", "show Canvas/LevelPanel(Clone)",
            "click " + Cell("1-1"), "show " + Level + "RightBack", "click " + Cell("1-3"), "show " + Level + "RightBack", "show " + Cell("1-1"),
            "click " + Level + "LeftBack/PageObj/RightBut", "wait 0.5", page, "click " + Level + "LeftBack/PageObj/LeftBut", "wait 0.5", page,
            "swipe -200", "wait 0.5", page, "swipe 200", "wait 0.5", page);
        string[] shows = play.Shows;
        // Five pages of eight cells give the 40 cells; 38 locked cells means only 1-1 and 1-2 are
        // open.
        Assert.Equal(40, Count(shows[0], "[LevelSmallCell]"));
        Assert.Equal(38, Count(shows[0], "ItemLockBack ["));
        Assert.Contains("LevelSmallCell(Clone)5-8 [Button disabled] [LevelSmallCell]\n                ItemNum [Text \"5-8\"]\n                ItemImage [Image sprite=5]", shows[0]);
        // The two reached goals give two i4 stars and the missed one gives an i3 star.
        Assert.Contains("LevelSmallCell(Clone)1-1 [Button] [LevelSmallCell]\n                ItemNum [Text \"1-1\"]\n                ItemImage [Image sprite=1]\n" +
            "                ItemStar01 [Image sprite=i4_star]\n                ItemStar02 [Image sprite=i4_star]\n                ItemStar03 [Image sprite=i3_star]\n", shows[0]);
        Assert.Contains("LevelSmallCell(Clone)1-2 [Button] [LevelSmallCell]\n                Pressing(Instance)", shows[0]);
        Assert.Contains("LevelSmallCell(Clone)1-3 [Button disabled]", shows[0]);
        Assert.Contains("LevelName [Text \"1-2 果园\"]", shows[0]);
        Assert.Contains("PageText [Text \"1/5\"]", shows[0]);
        string goals = "LevelName [Text \"1-1 果园\"]\n  RightCell01\n    LevelOverText [Text \"在150S内通关\"]\n    IsOverImage [Image sprite=i2_ok]\n" +
            "  RightCell02\n    LevelOverText [Text \"通关血量不低于50\"]\n    IsOverImage [Image sprite=i1_no]\n" +
            "  RightCell03\n    LevelOverText [Text \"击杀3个怪物\"]\n    IsOverImage [Image sprite=i2_ok]\n";
        Assert.Contains(goals, shows[1]);
        Assert.Contains("GoldText [Text \"60\"]", shows[1]);
        // Clicking the locked 1-3 leaves the goals of 1-1 on the right.
        Assert.Contains(goals, shows[2]);
        // The selection marker has moved to 1-1.
        Assert.Contains("LevelSmallCell(Clone)1-1 [Button] [LevelSmallCell]\n  Pressing(Instance) [Pressing]", shows[3]);
        // The right button then the left button, and a swipe of -200 then 200, each turn one page:
        // 2/5, 1/5, 2/5, 1/5.
        Assert.Equal(new[] { "2/5", "1/5", "2/5", "1/5" }, shows.Skip(4).Select(s => Regex.Match(s, "PageText \\[Text \"(.*)\"\\]").Groups[1].Value));
    }

    [Fact]
    public void PlayerAndRankingPanelsOpenOverThePausedHomePanel()
    {
        var play = new Play().Run("wait 4",
            "click " + Home + "PlayerPanelBut", "wait 0.5", "click " + Home + "RankingBut", "show Canvas",
            "click Canvas/PlayerPanel(Clone)/CloseBut", "wait 0.5", "show Canvas",
            "click " + Home + "RankingBut", "wait 0.5", "show Canvas",
            "click Canvas/RankingPanel(Clone)/CloseBut", "wait 0.5", "show Canvas");
        // Splits the transcript at each echoed "show Canvas", so element i is the output of the
        // i-th show and the commands that follow it.
        string[] shows = play.Output.Split("> show Canvas").Skip(1).ToArray();
        // A covered panel goes to alpha 0 with blocking off; the open panel on top stays at alpha
        // 1.
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[0]);
        Assert.Contains("PlayerPanel(Clone) [CanvasGroup alpha=1]", shows[0]);
        Assert.DoesNotContain("RankingPanel", shows[0]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1]", shows[1]);
        Assert.Contains("PlayerPanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[1]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[2]);
        Assert.Contains("RankingPanel(Clone) [CanvasGroup alpha=1]", shows[2]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1]", shows[3]);
        Assert.Contains("RankingPanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[3]);
    }

    [Fact]
    public void EscapeOpensTheCloseGamePanelOnceAndItsQuitButtonEndsTheProgram()
    {
        // Escape is pressed twice before the panel opens, to check that only one close-game panel
        // appears.
        var play = new Play().Run("wait 4", "key Escape", "key Escape", "wait 0.5", "show Canvas",
            "click Canvas/CloseGamePanel(Clone)/CloseBut", "wait 0.5", "show Canvas",
            "key Escape", "wait 0.5", "click Canvas/CloseGamePanel(Clone)/CloseGameBut", "show Canvas");
        string[] shows = play.Output.Split("> show Canvas").Skip(1).ToArray();
        // Only two shows are echoed although the script has three, so the script ends at the quit
        // button before the last show.
        Assert.Equal(2, shows.Length);
        Assert.Contains("Application.Quit", shows[1]);
        Assert.Contains("CloseGamePanel(Clone) [CanvasGroup alpha=1]", shows[0]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[0]);
        Assert.Contains("CloseGamePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[1]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1]", shows[1]);
    }

    // ---------- the rules the jobs rest on ----------

    [Fact]
    public void SignInDayNPaysThatDaysAwardAndAFullWeekStartsAgain()
    {
        // Opens the sign panel, takes RightImage, claims, and takes it again, so the marks before
        // and after the claim can be compared.
        string[] claim = { "wait 4", "click " + Home + "SignBut", "wait 0.5", "show " + Sign + "RightImage", "click " + Sign + "SignBut", "wait 0.5", "show " + Sign + "RightImage" };

        var third = new Play();
        // Two days signed with the last sign yesterday makes today day three.
        third.Sql("update SignData set SignNum = @p0, NowSignData = @p1", "2", Yesterday);
        third.Run(claim);
        // The echoed "> " right after Sign02 proves that there were exactly two marks before the
        // claim.
        Assert.Contains("RightImage\n  Sign01\n  Sign02\n>", third.Output);
        Assert.Contains("RightImage\n  Sign01\n  Sign02\n  Sign03\n", third.Shown);
        // Day three pays 200 gold and one gem and no exp: 1000+200 and 10+1 give "0|1200|11".
        Assert.Equal("0|1200|11", Player(third));
        string[] signData = third.Sql("select SignNum, NowSignData from SignData")[0].Split('|');
        Assert.Equal("3", signData[0]);
        Assert.NotEqual(Yesterday, signData[1]);

        var week = new Play();
        // Seven days already signed: the count starts again at one and pays day one, 10 exp and
        // 100 gold, as on a fresh start.
        week.Sql("update SignData set SignNum = @p0, NowSignData = @p1", "7", Yesterday);
        week.Run(claim);
        // The next command's echo follows RightImage directly, so there are no marks before the
        // claim.
        Assert.Contains("RightImage\n> click", week.Output);  // the new week shows no ticks
        Assert.Equal("10|1100|10", Player(week));
        Assert.StartsWith("1|", week.Sql("select SignNum, NowSignData from SignData")[0]);
    }

    [Fact]
    public void DailyTaskAtFullProgressPaysOnceAndANewDayDrawsAfresh()
    {
        var play = new Play().Run("wait 4");
        var ids = play.Prefs();
        // Sets the first drawn task to full progress and the second to half, so only the first can
        // pay.
        play.Sql("update DailyTaskCfg set LimitProgress = @p1 where ID = @p0", ids["1"], "1");
        play.Sql("update DailyTaskCfg set LimitProgress = @p1 where ID = @p0", ids["2"], "0.5");
        string[] award = play.Sql("select AwardExpNum, AwardGoldNum, AwardDiamondNum from DailyTaskCfg where ID = @p0", ids["1"])[0].Split('|');
        // Expected player row from fresh 0|1000|10 plus the first task's awards; for example,
        // awards 20|50|1 give "20|1050|11".
        string paid = int.Parse(award[0]) + "|" + (1000 + int.Parse(award[1])) + "|" + (10 + int.Parse(award[2]));
        play.Run("wait 4", "show Canvas");
        // Only the full task gets a PrassBack.
        Assert.Equal(1, Count(play.Shown, "PrassBack"));
        Assert.Contains("GoldNumText [Text \"" + paid.Split('|')[1] + "\"]", play.Shown);
        Assert.Equal(paid, Player(play));
        // Pays once and records it under isDailyAward<id> as "true".
        Assert.Equal("true", play.Prefs()["isDailyAward" + ids["1"]]);
        // Another run with the flag set keeps one PrassBack and the same totals, so nothing is
        // paid twice.
        play.Run("wait 4", "show Canvas");
        Assert.Equal(1, Count(play.Shown, "PrassBack"));
        Assert.Equal(paid, Player(play));

        var nextDay = new Play();
        // Every task is at full progress, but the drawn tasks and flags belong to yesterday.
        nextDay.Sql("update DailyTaskCfg set LimitProgress = @p0", "1");
        nextDay.SavePrefs("DayTime=" + Yesterday, "1=1001", "2=1002", "3=1003", "IsClone=true",
            "isDailyAward1001=true", "isDailyAward1002=false", "isDailyAward1003=false", "LevelGameNum=3");
        // On the first run the day rolls over: DayTime is renewed, LevelGameNum is dropped, and
        // three new distinct tasks are drawn with their flags false.
        nextDay.Run("wait 4", "show Canvas");
        var prefs = nextDay.Prefs();
        Assert.NotEqual(Yesterday, prefs["DayTime"]);
        Assert.False(prefs.ContainsKey("LevelGameNum"));
        Assert.Equal(3, new[] { prefs["1"], prefs["2"], prefs["3"] }.Distinct().Count());
        Assert.All(new[] { prefs["1"], prefs["2"], prefs["3"] }, id => Assert.Equal("false", prefs["isDailyAward" + id]));
        Assert.DoesNotContain("PrassBack", nextDay.Shown);
        // No award is paid on the new day, even though every task is at full progress.
        Assert.Equal("0|1000|10", Player(nextDay));
    }

    [Fact]
    public void PassedLevelsOpenTheNextOnesAcrossBigLevelsAndNameTheTitle()
    {
        var play = new Play();
        string[] passed = { "1-1", "1-2", "1-3", "1-4", "1-5", "1-6", "2-8", "4-8", "5-8" };
        // The nine IDs fill @p0 to @p8 in order.
        play.Sql("update LevelGameCfg set IsPass = '1' where ID in (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)", passed);
        play.Run("wait 4", "show " + Home + "TitleTxt", "click " + Home + "LevelBut", "wait 1", "show " + Level.TrimEnd('/'));
        Assert.Contains("TitleTxt [Text \"绿皮红壤\"]", play.Output);
        // Passed levels stay open, and each passed level opens the next one, across big levels
        // too: 1-6 opens 1-7, 2-8 opens 3-1, and 4-8 opens 5-1.
        foreach (string open in passed.Concat(new[] { "1-7", "3-1", "5-1" }))
            Assert.Contains("LevelSmallCell(Clone)" + open + " [Button] [LevelSmallCell]", play.Shown);
        // Levels with no passed level before them stay locked, even those ahead of a passed one,
        // such as 2-1 and 5-7.
        foreach (string locked in new[] { "1-8", "2-1", "3-2", "4-1", "5-2", "5-7" })
            Assert.Contains("LevelSmallCell(Clone)" + locked + " [Button disabled] [LevelSmallCell]", play.Shown);
        // The selection goes to 5-1, the last open level not yet passed, and the pager moves to
        // its page 5/5.
        Assert.Contains("LevelSmallCell(Clone)5-1 [Button] [LevelSmallCell]\n              Pressing(Instance)", play.Shown);
        Assert.Contains("LevelName [Text \"5-1 ", play.Shown);
        Assert.Contains("PageText [Text \"5/5\"]", play.Shown);
    }

    [Fact]
    public void PushingAPanelPausesTheOneBelowAndPoppingResumesIt()
    {
        // Stacks three panels, home then sign then close-game, before the first show.
        var play = new Play().Run("wait 4", "click " + Home + "SignBut", "wait 0.5", "key Escape", "wait 0.5", "show Canvas",
            "click " + Sign + "SignBut", "click Canvas/CloseGamePanel(Clone)/CloseBut", "wait 0.5", "show Canvas",
            "click " + Sign + "CloseBut", "wait 0.5", "show Canvas",
            "click " + Home + "SignBut", "wait 0.5", "show Canvas");
        string[] shows = play.Output.Split("> show Canvas").Skip(1).ToArray();
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[0]);
        Assert.Contains("SignPanel(Clone) [CanvasGroup alpha=1 blocks=off]", shows[0]);
        Assert.Contains("CloseGamePanel(Clone) [CanvasGroup alpha=1]", shows[0]);
        // Popping close-game brings the sign panel back to alpha 1 with blocking on, while home
        // stays covered.
        Assert.Contains("SignPanel(Clone) [CanvasGroup alpha=1] [SignPanel]", shows[1]);
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[1]);
        Assert.DoesNotContain("Sign01", shows[1]);
        // Popping the sign panel resumes home.
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=1]", shows[2]);
        Assert.Contains("SignPanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[2]);
        // Reopening the sign panel reuses the one clone, and its award list is not built twice (15
        // items, not 30).
        Assert.Equal(1, Count(shows[3], "SignPanel(Clone)"));
        Assert.Equal(15, Count(shows[3], "SignAwardItem(Clone)"));
        Assert.Contains("HomePanel(Clone) [CanvasGroup alpha=0 blocks=off]", shows[3]);
    }
}
