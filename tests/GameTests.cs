/*
 * Drives the whole game through xUnit facts, each on a fresh engine with wiped saved data, by
 * calling UI handlers and advancing frames as a player's taps and waiting would. The constructor
 * sends console output into a per-instance StringWriter, so tests can assert on what the game
 * logs, such as purchases, ads, sounds and quitting. Helpers find live objects by type or name,
 * copy named templates into the scene, and step frames until a named screen appears. Parallel runs
 * are turned off for the assembly because every test resets the same static engine, console and
 * prefs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game on a clean engine and no saved data, and plays it as a player would.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new class instance for each fact, so each test reads a log that starts empty.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // Redirected before the reset and build, so messages written during start-up, such as the
        // session start checked later, are captured.
        Console.SetOut(this.log);
        Engine.Reset();
        // Prefs are wiped before the scene is built, so managers boot with no gold, best score or
        // sound setting; Restart skips this step.
        PlayerPrefs.DeleteAll();
        Start();
    }

    private static UserDataManager Data => UserDataManager.Instance;

    /// <summary>
    /// Fill is a 0..1 fraction of the rocket's energy: SetEnergy(15, 100) gives 0.15.
    /// </summary>
    private static float Energy => Find<GaugeBar>().GetComponent<Image>().fillAmount;

    private static void Start()
    {
        Scene.Build();
        // One frame lets start-up code run, so the title and managers exist before a test looks
        // for them.
        Engine.Frame();
    }

    private static void Restart()
    {
        // Prefs are kept here, which models quitting and relaunching with saved data intact.
        Engine.Reset();
        Start();
    }

    private static T Find<T>() => Object.FindObjectOfType<T>();

    /// <summary>
    /// First throws if no found component has the name, so a missing screen fails at the lookup.
    /// </summary>
    private static T Named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

    /// <summary>
    /// A screen counts as shown only while some found Transform carries its name, so a hidden
    /// screen must not be returned by FindObjectsOfType.
    /// </summary>
    private static bool Shown(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);

    private static string Text(string name) => Named<Text>(name).text;

    /// <summary>
    /// Templates come from Engine.Objects by name rather than from shown objects; the returned copy
    /// is what the test checks.
    /// </summary>
    private static GameObject Drop(string prefab, Vector3 at) =>
        Object.Instantiate(Engine.Objects.First(g => g.name == prefab), at, Quaternion.identity);

    private static void Until(string screen)
    {
        // The 10000-frame cap turns a screen that never appears into a failed assertion instead of
        // a hang.
        for (int i = 0; i < 10000 && !Shown(screen); i++)
        {
            Engine.Frame();
        }
        Assert.True(Shown(screen));
    }

    // Title, play, and the first game's tutorial closed.
    private static RocketObject Play()
    {
        Find<MainTitleUI>().OnPlayButton();
        // The null-conditional call keeps Play usable on runs where no tutorial is open.
        Find<TutorialUI>()?.Hide();
        // Half a second lets screen changes finish before the rocket is looked up.
        Engine.Seconds(0.5f);
        return Find<RocketObject>();
    }

    // A fuel picked up, the run ended, the continue skipped, the result counted up.
    private static void ToResult()
    {
        // Gold from this pickup makes SaveGold nonzero, so the later double-gold checks change the
        // total.
        Drop("Fuel", Find<RocketObject>().transform.position);
        Until("Continue");
        // Skipping rather than continuing lets the run end and the result screen follow.
        Find<ContinueUI>().OnSkipButton();
        Until("Result");
        // Three seconds cover the result's count-up, so score texts hold their final values.
        Engine.Seconds(3f);
    }

    [Fact]
    public void StartShowsTheTitleWithSavedGoldAndFillsTheShop()
    {
        Data.AddGold(7);
        // The 7 gold survives because Restart keeps prefs.
        Restart();
        Assert.True(Shown("MainTitle"));
        Assert.Equal("7", Text("Gold"));
        // Nothing is in UnityPurchasing.Paid yet, so only the log lines are checked.
        Find<Purchaser>().BuyProductID(Purchaser.productId1);
        Assert.Contains("Purchasing product", this.log.ToString());
        Assert.Contains("session started", this.log.ToString());
        GUIManager.Instance.ShowShop();
        Engine.Frame();
        // The shop grid gets one child per rocket table row.
        Assert.Equal(RocketDataTable.Instance.GetCount(), Find<GridLayoutGroup>().transform.childCount);
    }

    [Fact]
    public void RunWaitsForTheTutorialThenClimbsAndATouchFlips()
    {
        Find<MainTitleUI>().OnPlayButton();
        // While the tutorial is open the run holds, so the score is still 0 after a second.
        Engine.Seconds(1f);
        Assert.True(Shown("Tutorial") && Shown("TouchToFlip") && !Shown("MainTitle"));
        Assert.Equal("0", Text("Score"));
        Find<TutorialUI>().Hide();
        Engine.Seconds(2f);
        RocketObject rocket = Find<RocketObject>();
        // Two seconds of climbing must give 8 to 10 points, about 4 to 5 a second.
        Assert.InRange(int.Parse(Text("Score")), 8, 10);
        Assert.True(Camera.main.transform.position.y > 5f && Energy < 1f);
        Assert.True(Shown("Planet") && Shown("Fuel"));
        // The rocket starts drifting right; a tap must flip the sign of its horizontal velocity
        // and clear the hint.
        Assert.True(rocket.rigidBody.velocity.x > 0f);
        Engine.Tap();
        Engine.Frames(2);
        Assert.True(rocket.rigidBody.velocity.x < 0f);
        Assert.False(Shown("TouchToFlip"));
    }

    [Fact]
    public void FuelRefillsAndEarnsOneGoldOrTwoWithDoubleCoin()
    {
        RocketObject rocket = Play();
        GameObject fuel = Drop("Fuel", rocket.transform.position);
        Engine.Frames(2);
        // A destroyed object compares equal to null, so this checks that the fuel was used up, the
        // effect spawned and energy refilled.
        Assert.True(fuel == null && Shown("FuelEffect") && Energy > 0.99f);
        Assert.Contains("upitem2_collect_item_22", this.log.ToString());
        Assert.Equal("1", Text("InGameGold"));
        // With doubleCoin the next fuel earns 2, so saved gold and SaveGold both reach 1 + 2 = 3.
        Data.doubleCoin = true;
        Drop("Fuel", rocket.transform.position);
        Engine.Frames(2);
        Assert.Equal(3, PlayerPrefs.GetInt("Gold"));
        Assert.Equal(3, GameManager.Instance.SaveGold);
    }

    [Fact]
    public void PlanetsWrapWarnAboveCrashAndLeaveBelow()
    {
        RocketObject rocket = Play();
        // Viewport y 1.3 places the planet 30% of a screen height above the top edge, 10 units in
        // front of the camera.
        GameObject planet = Drop("Planet", Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.3f, 10f)));
        Engine.Frames(2);
        // The three children sorted by x must sit exactly 9 apart, for example -9, 0 and 9.
        float[] xs = Enumerable.Range(0, 3).Select(i => planet.transform.GetChild(i).position.x).OrderBy(x => x).ToArray();
        Assert.Equal(9f, xs[1] - xs[0], 3);
        Assert.Equal(9f, xs[2] - xs[1], 3);
        Assert.True(Shown("Warning"));
        Assert.Equal(planet.transform.position.z, Named<Transform>("Warning").position.z);
        // Once the planet is in view at y 0.9, its warning must disappear.
        planet.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.9f, 10f));
        Engine.Frame();
        Assert.False(Shown("Warning"));
        // At y -2, well below the screen, the planet must be destroyed and the Warning count in
        // Engine.Objects must fall back to one.
        planet.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -2f, 10f));
        Engine.Frames(2);
        Assert.True(planet == null && Engine.Objects.Count(g => g.name == "Warning") == 1);

        float before = Energy;
        planet = Drop("Planet", rocket.transform.position);
        Engine.Frames(2);
        // A planet hit costs 0.2 of the bar, 20 of the default rocket's 100 energy.
        Assert.Equal(0.2f, before - Energy, 2);
        Assert.True(planet == null && Shown("Bomb"));
    }

    [Fact]
    public void OneBackgroundIsChosenAndItsObjectsDriftAndWrap()
    {
        Move[] moves = Object.FindObjectsOfType<Move>();
        // Exactly two Move objects means only one background set was built.
        Assert.Equal(2, moves.Length);
        Engine.Seconds(1f);
        Assert.NotEqual(0f, moves[0].transform.position.x);
        // Placed at ±4.6, just past ±4.5, each must reappear at the opposite edge on the next
        // frame with y unchanged.
        moves[0].transform.position = new Vector3(4.6f, 2f, 0f);
        moves[1].transform.position = new Vector3(-4.6f, 2f, 0f);
        Engine.Frame();
        Assert.Equal(-4.5f, moves[0].transform.position.x);
        Assert.Equal(4.5f, moves[1].transform.position.x);
        Assert.Equal(2f, moves[0].transform.position.y);
    }

    [Fact]
    public void RunEndOffersAContinueThenTheResult()
    {
        Play();
        Until("Continue");
        // Continuing must close the screen and refill energy above 0.85.
        Find<ContinueUI>().OnContinueButton();
        Engine.Seconds(1f);
        Assert.True(!Shown("Continue") && Shown("GameUI") && Energy > 0.85f);
        Until("Result");
        Engine.Seconds(3f);
        // Best is 0 after the wipe, so this run's score must become the shown and saved best.
        string score = GameManager.Instance.GetScore().ToString();
        Assert.Equal(score, Text("Score"));
        Assert.Equal("BEST " + score, Text("BestScore"));
        Assert.Equal(score, PlayerPrefs.GetInt("UserBestScore").ToString());
        Assert.False(Shown("RateUs"));
        Find<ResultUI>().OnRetryButton();
        Engine.Seconds(1f);
        Assert.True(Shown("GameUI") && !Shown("Result") && Find<RocketObject>() != null);
    }

    [Fact]
    public void ResultKeepsTheBestDoublesGoldAsksToRateOnceAndHonoursNoAds()
    {
        // A best of 100000 stays above this run's score, and four earlier plays make this result
        // ask for a rating.
        Data.UserBestScore = 100000;
        Data.GamePlayCount = 4;
        Play();
        ToResult();
        Assert.Equal("BEST 100000", Text("BestScore"));
        Assert.True(Shown("RateUs") && PlayerPrefs.GetInt("IsRateUs") == 1);
        Assert.Contains("interstitial shown", this.log.ToString());
        int gold = Data.Gold;
        Find<ResultUI>().OnDoubleAdsButton();
        Engine.Seconds(0.5f);
        // Doubling adds SaveGold once more and hides its button.
        Assert.Equal(gold + GameManager.Instance.SaveGold, Data.Gold);
        Assert.False(Shown("DoubleGoldButton"));

        Find<RateUsUI>().OnNoButton();
        // SaveGold now already holds doubled gold, so the button adds only half: one fuel worth 2
        // adds 1. NoAds must stop the interstitial, and the saved IsRateUs keeps rate-us from
        // showing again.
        Data.doubleCoin = Data.NoAds = true;
        Find<ResultUI>().OnRetryButton();
        Engine.Seconds(0.5f);
        // The log is cleared so the next checks see only the second run.
        this.log.GetStringBuilder().Clear();
        ToResult();
        Assert.False(Shown("RateUs"));
        Assert.DoesNotContain("interstitial shown", this.log.ToString());
        gold = Data.Gold;
        Find<ResultUI>().OnDoubleAdsButton();
        Engine.Seconds(0.5f);
        Assert.Equal(gold + GameManager.Instance.SaveGold / 2, Data.Gold);
    }

    [Fact]
    public void PauseStopsTimeAndSoundShowsHowToResumesAndGoesHome()
    {
        Play();
        GUIManager.Instance.ShowPause();
        // Half a second lets the pause open; after that, time and score are frozen and sounds are
        // not logged.
        Engine.Seconds(0.5f);
        int score = GameManager.Instance.GetScore();
        Engine.Seconds(1f);
        SoundManager.Instance.Play("Probe");
        Assert.True(Time.timeScale == 0f && GameManager.Instance.GetScore() == score);
        Assert.DoesNotContain("Probe", this.log.ToString());
        // How-to opens the tutorial over the pause, and hiding it returns to the pause.
        Find<PauseUI>().OnHowToButton();
        Engine.Seconds(0.5f);
        Assert.True(Shown("Tutorial"));
        Find<TutorialUI>().Hide();
        Engine.Seconds(0.5f);
        Assert.False(Shown("Tutorial"));
        Find<PauseUI>().OnResumeButton();
        Engine.Seconds(1f);
        Assert.True(Time.timeScale == 1f && GameManager.Instance.GetScore() > score && Shown("GameUI"));
        GUIManager.Instance.ShowPause();
        Engine.Seconds(0.5f);
        // Going home ends the run and destroys the rocket.
        Find<PauseUI>().OnHomeButton();
        Engine.Seconds(0.5f);
        Assert.True(Shown("MainTitle") && Find<RocketObject>() == null);
    }

    [Fact]
    public void SoundSwitchIsKeptAcrossARestart()
    {
        Play();
        GUIManager.Instance.ShowPause();
        Engine.Seconds(0.5f);
        // Turning sound off is saved, so after a restart a played sound still isn't logged.
        Find<PauseUI>().OnSoundButton(true);
        Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
        Restart();
        SoundManager.Instance.Play("Probe");
        Assert.DoesNotContain("Probe", this.log.ToString());
    }

    [Fact]
    public void ShopChoosesTheRocketUnderTheCursorAndSnapsBack()
    {
        GUIManager.Instance.ShowShop();
        Engine.Seconds(0.5f);
        // The default rocket 10001 shows these stats.
        Assert.Equal("ENERGY 100 SPEED 50 WEIGHT 1", Text("RocketInfo"));
        MySpringScroll scroll = Find<MySpringScroll>();
        // Each step moves one cell; once it snaps, the centred rocket is chosen and saved as
        // RocketID.
        scroll.Right();
        Engine.Seconds(1f);
        Assert.Equal(10002, PlayerPrefs.GetInt("RocketID"));
        Assert.StartsWith("ENERGY 100 SPEED 45", Text("RocketInfo"));
        scroll.Left();
        Engine.Seconds(1f);
        Assert.Equal(10001, PlayerPrefs.GetInt("RocketID"));
        // Going back left returns the scroll to its start, near 0.
        Assert.True(Find<ScrollRect>().horizontalNormalizedPosition < 0.01f);
        GUIManager.Instance.HideShop();
        Engine.Seconds(0.5f);
        Assert.True(Shown("MainTitle") && !Shown("Shop"));
    }

    [Fact]
    public void PackRocketIsChosenOnlyWhenOwnedAndTheNextRunFliesIt()
    {
        GUIManager.Instance.ShowShop();
        Engine.Seconds(0.5f);
        MySpringScroll scroll = Find<MySpringScroll>();
        // Twenty steps from index 0 reach index 20, the pack rocket 10203, which is locked and
        // must not be chosen.
        for (int i = 0; i < 20; i++)
        {
            scroll.Right();
        }
        Engine.Seconds(1f);
        Assert.Equal("LOCKED", Text("RocketInfo"));
        Assert.Equal(10001, Data.RocketID);
        // After the pack is owned, stepping away and back selects the centred rocket again.
        Data.SetLegendaryPack();
        scroll.Left();
        Engine.Frame();
        scroll.Right();
        Engine.Seconds(1f);
        Assert.Equal(10203, Data.RocketID);
        GUIManager.Instance.HideShop();
        RocketObject rocket = Play();
        float before = Energy;
        Drop("Planet", rocket.transform.position);
        Engine.Frames(2);
        // This rocket loses 0.18 to 0.19 of the bar per planet, less than the default 0.2.
        Assert.InRange(before - Energy, 0.18f, 0.19f);
    }

    [Fact]
    public void StoreGrantsEachProductOnlyWhenPaid()
    {
        GUIManager.Instance.ShowStoreUI();
        Engine.Seconds(0.5f);
        Assert.True(Shown("Store") && !Shown("MainTitle"));
        Purchaser purchaser = Find<Purchaser>();
        string[] ids = { Purchaser.productId1, Purchaser.productId2, Purchaser.productId3, Purchaser.productId4 };
        Func<bool>[] granted = { () => Data.doubleCoin, () => Data.UniquePack, () => Data.LegendaryPack, () => Data.NoAds };
        // An unpaid id grants nothing; once paid it grants only its own flag, so the granted count
        // climbs from 1 to 4.
        for (int i = 0; i < ids.Length; i++)
        {
            purchaser.BuyProductID(ids[i]);
            Assert.False(granted[i]());
            UnityPurchasing.Paid.Add(ids[i]);
            purchaser.BuyProductID(ids[i]);
            Assert.Equal(i + 1, granted.Count(g => g()));
            Assert.True(granted[i]());
        }
        GUIManager.Instance.HideStoreUI();
        Engine.Seconds(0.5f);
        Assert.True(Shown("MainTitle") && !Shown("Store"));
    }

    [Fact]
    public void RestoreGrantsWhatWasPaidOnIPhoneOnly()
    {
        UnityPurchasing.Paid.Add(Purchaser.productId4);
        Find<Purchaser>().RestorePurchase();
        Assert.False(Data.NoAds);
        // Restore grants paid products only on IPhonePlayer.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Find<Purchaser>().RestorePurchase();
        Assert.True(Data.NoAds);
        // A false result must grant nothing, and a true one must save UniquePack as 1.
        RestoreManager.Instance.OnUniquePack(false);
        Assert.False(Data.UniquePack);
        RestoreManager.Instance.OnUniquePack(true);
        Assert.True(PlayerPrefs.GetInt("UniquePack") == 1);
    }

    [Fact]
    public void BackKeyClosesTheNewestOpenScreenThenAsksToQuit()
    {
        // The shop is closed before the store opens, so Back meets only the store.
        GUIManager.Instance.ShowShop();
        Engine.Seconds(0.5f);
        GUIManager.Instance.HideShop();
        GUIManager.Instance.ShowStoreUI();
        Engine.Seconds(0.5f);
        Engine.Back();
        Engine.Seconds(0.5f);
        Assert.True(!Shown("Store") && Shown("MainTitle") && !Shown("Bye"));
        // With only the title left, Back must ask to quit instead of closing it.
        Engine.Back();
        Engine.Seconds(0.5f);
        Assert.True(Shown("Bye"));
        Find<ByeUI>().OnYesButton();
        Assert.Contains("quit", this.log.ToString());
        GUIManager.Instance.ShowRateUs();
        Engine.Seconds(0.5f);
        // Answering yes must close rate-us and log the store page it opens.
        Find<RateUsUI>().OnYesButton();
        Engine.Seconds(0.5f);
        Assert.False(Shown("RateUs"));
        Assert.Contains("play.google.com", this.log.ToString());
    }

    [Fact]
    public void HudShowsBarsScoreGoldAndEffectsWithinRange()
    {
        GUIManager gui = GUIManager.Instance;
        gui.ActiveGameUI(true);
        // A booster value of 9 must show the booster bar with the beam's x scale held at 5; -3
        // must switch back to the energy bar.
        gui.SetBoosterEnergy(9);
        Assert.True(Shown("BoosterBar") && !Shown("EnergyBar"));
        Assert.Equal(5f, Find<BeamEnergy>().transform.localScale.x);
        gui.SetBoosterEnergy(-3);
        Assert.True(Shown("EnergyBar") && !Shown("BoosterBar"));
        Animator effect = Find<Animator>();
        // The low-energy flag is set at 15 of 100 and cleared at 16.
        gui.SetEnergy(15f, 100f);
        Assert.True(effect.GetBool("nohp") && Energy == 0.15f);
        gui.SetEnergy(16f, 100f);
        Assert.False(effect.GetBool("nohp"));
        gui.SetScore(42);
        gui.SetGold(9);
        Assert.Equal("42", Text("Score"));
        Assert.Equal("9", Text("InGameGold"));
        // Out-of-range effect indexes are held in range: 99 shows sprite 2 and -1 shows sprite 0.
        gui.SetTextEffect(99);
        Assert.Equal("TextEffect2", Named<Image>("TextEffect").sprite.name);
        gui.SetTextEffect(-1);
        Assert.Equal("TextEffect0", Named<Image>("TextEffect").sprite.name);
        Transform gauge = Named<Transform>("Gauge");
        Vector3 rest = gauge.localPosition;
        // Damage shakes the gauge for a few frames, then puts it back at rest within half a
        // second.
        gui.SetDamageEffect();
        Engine.Frames(3);
        Assert.NotEqual(rest.x, gauge.localPosition.x);
        Engine.Seconds(0.5f);
        Assert.Equal(rest.x, gauge.localPosition.x);
        Assert.True(effect.GetBool("damage") && effect.GetBool("text"));
    }

    [Fact]
    public void CameraStopsAtAGivenPointButNeverGoesToOrBelowZero()
    {
        FollowCamera follow = Find<FollowCamera>();
        Play();
        // Precision 1 compares values rounded to one decimal, so the camera must settle near y 3.
        follow.SetTarget(new Vector3(0f, 3f, 0f));
        Engine.Seconds(3f);
        Assert.Equal(3f, follow.transform.position.y, 1);
        follow.transform.position = new Vector3(0f, 1f, -10f);
        // Starting at y 1 with a target below zero, the camera must stay above zero on each of 200
        // frames.
        follow.SetTarget(new Vector3(0f, -1f, 0f));
        for (int i = 0; i < 200; i++)
        {
            Engine.Frame();
            Assert.True(follow.transform.position.y > 0f);
        }
    }

    [Fact]
    public void RocketTableGivesIdsInOrderAndNullForAnUnknownId()
    {
        int[] ids = RocketDataTable.Instance.GetIDs();
        // Ids follow table order: index 13 is 10101 and index 20 is 10203.
        Assert.Equal(new[] { 10001, 10002, 10003 }, ids.Take(3));
        Assert.Equal(10101, ids[13]);
        Assert.Equal(10203, ids[20]);
        Assert.Null(RocketDataTable.Instance.GetData(1));
    }
}
