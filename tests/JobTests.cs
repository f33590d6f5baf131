/*
 * Tests drive the game through the host's Game.Start and Game.Do commands (wait, press, aim,
 * click), then check the scene objects, the static player and market fields, the "Sound:" lines
 * printed to the console and the save file. Game.Start(0) starts the loading screen and
 * Game.Start(1) the grow room, as the tests use them. The constructor resets the static fields,
 * gives each test its own save folder and captures the console; Dispose deletes that folder.
 * Parallel runs are switched off because every test shares these statics, the console and
 * Time.timeScale.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    /// <summary>
    /// Receives all console output, so the "Sound: &lt;clip&gt;" lines from PlayOneShot can be
    /// searched.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly string saveFile;

    public JobTests()
    {
        // A fresh temp folder per test keeps one test's PlayerData.dat from being loaded by the
        // next test's start.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        saveFile = Application.persistentDataPath + "/PlayerData.dat";
        // xUnit builds a new instance per test but static fields persist, so each one is reset
        // here; TutorialShown true keeps the tutorial texts hidden in every test but the tutorial
        // test.
        PlayerScript.TutorialShown = true;
        PlayerScript.CurrentWeed = 0;
        PlayerScript.CurrentCash = 0;
        PlayerScript.HarvestCount = 0;
        MarketScript.LastMoneyEarned = 0;
        MarketScript.LastWeedEarned = 0;
        MarketScript.LampsChanged = true;
        MarketScript.LampsUpgraded = false;
        MarketScript.SoilAndFertilizerUpgraded = false;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        // saveFile sits directly in persistentDataPath, so its folder is the temp folder made in
        // the constructor.
        Directory.Delete(Path.GetDirectoryName(saveFile), true);
    }

    /// <summary>
    /// Game.Do returns a message, which is ignored here; tests that check it call Game.Do directly.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Do(line);
        }
    }

    static GameObject Find(string name) => Engine.Find(name);

    /// <summary>
    /// activeInHierarchy makes an object under a hidden parent count as hidden; a name that is not
    /// found throws NullReferenceException.
    /// </summary>
    static bool Shown(string name) => Find(name).activeInHierarchy;

    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// The stub's CrossFadeAlpha stores the faded alpha apart from the colour, so the visible alpha
    /// is the product of both.
    /// </summary>
    static float Alpha(string name) => Find(name).GetComponent<Text>().color.a * Find(name).GetComponent<Text>().FadeAlpha;

    [Fact]
    public void LoadingScreenTurnsAndLoadsTheGrowRoomOnAKeyOrAfter15Seconds()
    {
        Game.Start(0);
        Play("wait 14.9");
        // At 14.9 s the loading image is still there and turned, so the scene has not yet
        // switched.
        Assert.NotEqual(0f, Find("LoadingImage").transform.rotation.z);
        // 14.9 + 0.2 = 15.1 s passes the 15-second mark, so the grow room with its Player loads.
        Play("wait 0.2");
        Assert.NotNull(Find("Player"));
        foreach (string key in new[] { "Space", "Return", "KeypadEnter" })
        {
            Game.Start(0);
            Play("press " + key);
            Assert.NotNull(Find("Player"));
        }
    }

    [Fact]
    public void TitleAnimationsFinishAndTheFanTurns()
    {
        Game.Start(0);
        // Switching off the loading image's script keeps the loading screen on screen for the full
        // 30 s.
        Find("LoadingImage").GetComponent<LoadingImage>().enabled = false;
        Play("wait 29");
        // At 29 s the background has finished and the foreground has not; by 30.1 s it has.
        Assert.True(BackgroundAnimation.AnimationDone);
        Assert.False(ForegroundAnimation.AnimationDone);
        Play("wait 1.1");
        Assert.True(ForegroundAnimation.AnimationDone);
        Assert.True(Find("Foreground").transform.position.x < -250);
        Game.Start(1);
        Play("wait 0.1");
        Assert.NotEqual(0f, Find("Fan").transform.rotation.y);
    }

    [Fact]
    public void PlantingShowsThePlantOfTheAimedPot()
    {
        Game.Start(1);
        Play("aim WeedPlace3", "press E");
        Assert.True(Shown("WeedObject3"));
        Assert.False(Shown("WeedObject1"));
        Assert.Contains("Sound: WeedPlantAudio", output.ToString());
    }

    [Fact]
    public void GrowingStepsThroughTheStagesAndReplantStartsOver()
    {
        Game.Start(1);
        Play("aim WeedPlace1", "press E", "wait 2.5");
        for (int stage = 1; stage <= 7; stage++)
        {
            // Stage k is checked at 2.5 + 5(k − 1) s, so stage 1 at 2.5 s and stage 7 at 32.5 s;
            // exactly one stage may show each time.
            Assert.Equal(new[] { stage }, Enumerable.Range(1, 7).Where(s => Shown("WeedObject1Stage" + s)));
            Assert.False(Find("WeedObject1").GetComponent<WeedGrow>().GrowingFinished);
            Play("wait 5");
        }
        // After the seventh wait, 37.5 s in all, the plant counts as finished.
        WeedGrow plant = Find("WeedObject1").GetComponent<WeedGrow>();
        Assert.True(plant.GrowingFinished);
        plant.Replant();
        Assert.False(plant.GrowingFinished);
        Assert.Equal(new[] { 1 }, Enumerable.Range(1, 7).Where(s => Shown("WeedObject1Stage" + s)));
    }

    [Fact]
    public void HarvestAddsTheYieldHidesThePlantAndShowsItFading()
    {
        Game.Start(1);
        // E at 36 s harvests a finished plant; the yield then must lie between 45 and 109 g, both
        // ends included.
        Play("aim WeedPlace4", "press E", "wait 36", "press E");
        long weed = PlayerScript.CurrentWeed;
        Assert.InRange(weed, 45, 109);
        Assert.Equal(1, PlayerScript.HarvestCount);
        Assert.False(Shown("WeedObject4"));
        Assert.Equal("+" + weed + "g", Text("LastWeedTxt"));
        Assert.Contains("Sound: GrowthFinishAudio", output.ToString());
        // The pickup sound comes later than the harvest, within the next 1.5 s.
        Assert.DoesNotContain("Sound: PickupSound", output.ToString());
        Play("wait 1.5");
        Assert.Contains("Sound: PickupSound", output.ToString());
        // By 4.5 s after the harvest the "+Ng" text has faded out fully.
        Play("wait 3");
        Assert.Equal(0, Alpha("LastWeedTxt"));
    }

    [Fact]
    public void DryingRackShowsFreshWeedThatDriesAndEmptiesOnASale()
    {
        PlayerScript.HarvestCount = 2;
        PlayerScript.CurrentWeed = 10;
        Game.Start(1);
        // A short wait lets the rack's first update show one dried bunch per harvest, two here.
        Play("wait 0.1");
        Assert.True(Shown("Weeddry2"));
        Assert.False(Shown("Weeddry3"));
        // Raising the count mid-game shows the new bunch fresh, and it dries within 10.5 s.
        PlayerScript.HarvestCount = 3;
        Play("wait 0.1");
        Assert.True(Shown("WeeddryFresh3"));
        Assert.False(Shown("Weeddry3"));
        Play("wait 10.5");
        Assert.True(Shown("Weeddry3"));
        Assert.False(Shown("WeeddryFresh3"));
        Play("aim Laptop", "press E", "click SellAllBtn");
        // Selling clears the rack, so none of the five dried or fresh bunches is left.
        Assert.DoesNotContain(Enumerable.Range(1, 5), i => Shown("Weeddry" + i) || Shown("WeeddryFresh" + i));
    }

    [Fact]
    public void LaptopOpensTheMarketAndClosesOnEscapeOrItsButton()
    {
        PlayerScript.CurrentWeed = 30;
        Game.Start(1);
        Play("aim Laptop", "press E");
        Assert.True(Shown("MarketUI"));
        // The market halves the time scale, shows the cursor and turns off first-person control,
        // so aiming is refused.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.False(Find("Player").GetComponent<FirstPersonController>().enabled);
        Assert.Equal("The view stays: first-person control is off.", Game.Do("aim WeedPlace1"));
        Assert.Equal("In Stock: 30g", Text("CurrentWeedStockTxt"));
        Assert.Equal("0$", Text("CurrentMoneyTxt"));
        Assert.Equal("Current Price: " + MarketScript.MarketPrice + "$/g", Text("CurrentMarketPriceTxt"));
        Play("click UpgradesBtn");
        Assert.Contains("Sound: ClickSound", output.ToString());
        // Escape must close only the market; the pause menu stays hidden and time returns to 1.
        Play("press Escape");
        Assert.False(Shown("MarketUI"));
        Assert.False(PlayerScript.IsMarketOpen);
        Assert.False(Shown("PauseMenuGO"));
        Assert.Equal(1, Time.timeScale);
        Play("aim Laptop", "press E", "click CloseBtn");
        Assert.False(Shown("MarketUI"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("Player").GetComponent<FirstPersonController>().enabled);
    }

    [Fact]
    public void SellingTurnsTheStockIntoCashAndClosesTheLaptop()
    {
        PlayerScript.CurrentWeed = 100;
        PlayerScript.HarvestCount = 2;
        Game.Start(1);
        Play("aim Laptop", "press E");
        // The price is set after the laptop opens, so 100 g × 12 $/g = 1200 $.
        MarketScript.MarketPrice = 12;
        Play("click SellAllBtn");
        Assert.Equal(1200, PlayerScript.CurrentCash);
        Assert.Equal(0, PlayerScript.CurrentWeed);
        // A sale resets the harvest count to 0, which empties the drying rack.
        Assert.Equal(0, PlayerScript.HarvestCount);
        Assert.Equal("+1200$", Text("LastCashTxt"));
        Assert.Equal(1, Alpha("LastCashTxt"));
        Assert.Contains("Sound: PickupSound", output.ToString());
        Assert.False(Shown("MarketUI"));
        Play("wait 4");
        // The "+1200$" text starts fully opaque and is gone within 4 s.
        Assert.Equal(0, Alpha("LastCashTxt"));
    }

    [Fact]
    public void PricesChangeEvery15SecondsWithinTheirRange()
    {
        Game.Start(1);
        // 0.02 s lets the start-up code run first, so the 0 set next is not overwritten by it.
        Play("wait 0.02");
        MarketScript.MarketPrice = 0;
        Play("wait 14.9");
        // At 14.9 s the price is still 0, so no new price is drawn before 15 s.
        Assert.Equal(0, MarketScript.MarketPrice);
        Play("wait 0.2");
        Assert.InRange(MarketScript.MarketPrice, 9, 18);
        UpdatePrices prices = Find("Laptop").GetComponent<UpdatePrices>();
        int[] drawn = Enumerable.Range(0, 300).Select(i =>
        {
            prices.NewMarketPrice(UpdatePrices.MinPrice, UpdatePrices.MaxPrice);
            return MarketScript.MarketPrice;
        }).ToArray();
        // Over 300 draws both the lowest (9) and the highest (18) price must appear, so both ends
        // can be drawn.
        Assert.Equal((9, 18), (drawn.Min(), drawn.Max()));
    }

    [Fact]
    public void UpgradesSwapTheLampsRaiseThePricesAndTheYieldAndAreSoldOnce()
    {
        // 60000 $ pays for both upgrades: the lamps cost 20000 (60000 → 40000) and the soil 40000
        // (40000 → 0).
        PlayerScript.CurrentCash = 60000;
        Game.Start(1);
        Play("aim Laptop", "press E", "click UpgradesBtn");
        Assert.True(Shown("UpgradesUI"));
        Play("click LampUpgradeBtn");
        Assert.True(Shown("UpgradedLamp1") && Shown("UpgradedLamp2"));
        Assert.False(Shown("BasicLamp1") || Shown("BasicLamp2"));
        // The lamp upgrade raises the price range from 9–18 to 20–35.
        Assert.Equal((20, 35), (UpdatePrices.MinPrice, UpdatePrices.MaxPrice));
        Assert.Equal("Sold", Text("LampUpgradeBtnTxt"));
        Assert.Equal("LampUpgradeBtn can't be clicked now.", Game.Do("click LampUpgradeBtn"));
        Assert.Equal(40000, PlayerScript.CurrentCash);
        Play("click SoilAndFertilizerBtn");
        Assert.Equal((120, 220), (WeedGrow.minWeedYield, WeedGrow.maxWeedYield));
        Assert.Equal("Sold", Text("SoilAndFertilizerBtnTxt"));
        Assert.False(Find("SoilAndFertilizerBtn").GetComponent<Button>().interactable);
        Assert.Equal(0, PlayerScript.CurrentCash);
        Play("click UpgradesBackBtn");
        Assert.False(Shown("UpgradesUI"));
    }

    [Fact]
    public void PauseMenuStopsTimeTogglesTheControlsAndExits()
    {
        Game.Start(1);
        // Pausing sets the time scale to 0, shows the cursor and turns off first-person control.
        Play("press Escape");
        Assert.True(Shown("PauseMenuGO"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Cursor.visible);
        Assert.False(Find("Player").GetComponent<FirstPersonController>().enabled);
        Play("click ControlsBtn");
        Assert.True(Shown("ControlsGO"));
        Play("click ControlsBtn");
        Assert.False(Shown("ControlsGO"));
        Play("press Escape");
        Assert.False(Shown("PauseMenuGO"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("Player").GetComponent<FirstPersonController>().enabled);
        Play("press Escape", "click ExitBtn");
        // ExitBtn ends in Engine.Quit, the flag the stub's Application.Quit sets.
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void StatsAreSavedEvery15SecondsAndLoadedAtTheNextStart()
    {
        Game.Start(1);
        PlayerScript.CurrentCash = 777;
        PlayerScript.HarvestCount = 3;
        MarketScript.LampsUpgraded = true;
        Play("wait 14.9");
        // Nothing is written before the 15-second mark.
        Assert.False(File.Exists(saveFile));
        Play("wait 0.2");
        // The statics are cleared before restarting, so only loading the file can bring 777, 3 and
        // true back.
        PlayerScript.CurrentCash = 0;
        PlayerScript.HarvestCount = 0;
        MarketScript.LampsUpgraded = false;
        Game.Start(1);
        Play("wait 0.02");
        Assert.Equal((777, 3, true), (PlayerScript.CurrentCash, PlayerScript.HarvestCount, MarketScript.LampsUpgraded));
    }

    [Fact]
    public void TutorialTextsShowAndFadeInTurnThenAreSavedAsShownAndTheHintGoes()
    {
        PlayerScript.TutorialShown = false;
        Game.Start(1);
        // At 1.5 s the hint is visible and the first tutorial text not yet; it shows by 2.5 s.
        Play("wait 1.5");
        Assert.False(Shown("TutorialText1"));
        Assert.True(Alpha("HintTxt") > 0);
        Play("wait 1");
        Assert.True(Shown("TutorialText1"));
        Assert.Equal((1f, 0f), (Alpha("TutorialText1Txt"), Alpha("TutorialText2Txt")));
        Play("wait 5");
        // At 7.5 s both texts are faded out and the hint object has been destroyed, so Find
        // returns null.
        Assert.Equal((0f, 0f), (Alpha("TutorialText1Txt"), Alpha("TutorialText2Txt")));
        Assert.Null(Find("HintTxt"));
        Play("wait 2");
        Assert.Equal(1, Alpha("TutorialText2Txt"));
        // At 9.5 s the second text shows while the static flag is still false.
        Assert.False(PlayerScript.TutorialShown);
        Play("wait 5");
        Assert.Equal(0, Alpha("TutorialText2Txt"));
        Play("wait 1");
        // The save written around 15 s holds TutorialShown true.
        Assert.Contains("\"TutorialShown\":true", File.ReadAllText(saveFile));
    }

    [Fact]
    public void HudShowsTheStockAndTheCash()
    {
        PlayerScript.CurrentWeed = 42;
        PlayerScript.CurrentCash = 1000;
        Game.Start(1);
        Play("wait 0.02");
        Assert.Equal(("42g", "1000$"), (Text("curWeedTxt"), Text("curCashTxt")));
    }

    [Fact]
    public void EOnAPlantedPotOrAnUnfinishedPlantDoesNothing()
    {
        Game.Start(1);
        // A second E on a planted pot and E on the plant at 30 s, before it is finished, do
        // nothing.
        Play("aim WeedPlace1", "press E", "press E", "aim WeedObject1", "press E", "wait 30", "press E");
        // Splitting on the sound and skipping the first piece leaves one piece per plant sound, so
        // exactly one planting happened.
        Assert.Single(output.ToString().Split("Sound: WeedPlantAudio").Skip(1));
        Assert.Equal((0, 0), (PlayerScript.CurrentWeed, PlayerScript.HarvestCount));
        Assert.True(Shown("WeedObject1"));
    }

    [Fact]
    public void AnEmptyStockSellsNothing()
    {
        Game.Start(1);
        Play("aim Laptop", "press E", "click SellAllBtn");
        Assert.Equal(0, PlayerScript.CurrentCash);
        // With no stock the sale does nothing: the market stays open and no "+$" text fades in.
        Assert.True(Shown("MarketUI"));
        Assert.Equal(0, Alpha("LastCashTxt"));
    }

    [Fact]
    public void TooLittleCashBuysNoUpgrade()
    {
        // 19999 is one below the 20000 the lamp upgrade costs.
        PlayerScript.CurrentCash = 19999;
        Game.Start(1);
        Play("aim Laptop", "press E", "click UpgradesBtn", "click LampUpgradeBtn", "click SoilAndFertilizerBtn");
        Assert.Equal(19999, PlayerScript.CurrentCash);
        Assert.False(MarketScript.LampsUpgraded || MarketScript.SoilAndFertilizerUpgraded);
        Assert.True(Shown("BasicLamp1"));
    }

    [Fact]
    public void AMissingOrMalformedSaveLeavesTheDefaults()
    {
        PlayerScript.CurrentCash = 5;
        Game.Start(1);
        Play("wait 0.02");
        Assert.Equal(5, PlayerScript.CurrentCash);
        // A save with truncated JSON must not change the loaded values.
        File.WriteAllText(saveFile, "{\"Cash\": 9");
        Game.Start(1);
        Play("wait 0.02");
        Assert.Equal(5, PlayerScript.CurrentCash);
    }

    [Fact]
    public void ATutorialAlreadyShownStaysHidden()
    {
        Game.Start(1);
        // TutorialShown is true from the constructor, so after 10 s both texts still have alpha 0.
        Play("wait 10");
        Assert.Equal((0f, 0f), (Alpha("TutorialText1Txt"), Alpha("TutorialText2Txt")));
    }
}
