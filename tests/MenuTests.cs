/*
 * Each test drives the game through Play, which starts it in a fresh data folder and answers each
 * typed command with a status line. The tests then check panels, time, the hero, the saved slot,
 * PlayerPrefs, ads, the store, Steam stats and the cinematic. Play.Start resets the Steam stats
 * and picks a new data folder, so every test opens with Play.Start, Play.NewGame or Play.Level
 * before it reads any state. Status lines are matched by fragments such as "open PannelPause",
 * "scene Menu", "coins 600" or "no button X on screen".
 */
using GoogleMobileAds.Api;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// True only when an object is found at that path and is active in the hierarchy; Unity's bool
    /// conversion turns a null or destroyed result into false.
    /// </summary>
    static bool Shown(string name)
    {
        GameObject go = GameObject.Find(name);
        return go && go.activeInHierarchy;
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuResumesSetsMusicRestartsAndLeaves()
    {
        Player hero = Play.NewGame();
        // Escape opens the pause panel, and from then on the status carries PAUSED.
        Assert.Contains("open PannelPause | PAUSED", Play.Do("key Escape"));
        float x = hero.transform.position.x;
        Play.Do("key RIGHT 30");
        // Thirty frames of the right key leave x equal to two decimals, which shows that time is
        // stopped while paused.
        Assert.Equal(x, hero.transform.position.x, 2);
        Play.Do("tap BtnOptions");
        // A finger on the music slider: the level's music follows at once.
        Play.Do("set MusicSlider 0.2");
        Assert.Equal(0.2f, GameObject.Find("Main Camera").GetComponent<AudioSource>().volume, 3);
        // Back needs a frame of wait before the options panel is gone from the status.
        Assert.DoesNotContain("PannelOptions", Play.Do("tap Back", "wait 1"));
        // Return clears PAUSED, and the same 30 frames of the right key now carry the hero more
        // than 3 units.
        Assert.DoesNotContain("PAUSED", Play.Do("tap BtnReturn"));
        Play.Do("key RIGHT 30");
        Assert.True(hero.transform.position.x > x + 3);
        // Restart passes through LoadingScene; 70 frames later the level is back with the hero at
        // x 0.0.
        Assert.Contains("scene LoadingScene", Play.Do("tap BtnPause", "tap BtnRestart"));
        Assert.StartsWith("scene Level_A_001 | hero (0.0", Play.Do("wait 70"));
        // Coins set on the level's SaveLoad are what the main-menu exit writes under the Coins
        // PlayerPref, which the last assert reads back.
        Play.On<SaveLoad>("Canvas").TempCoin = 900;
        Assert.Contains("scene LoadingScene", Play.Do("tap BtnPause", "tap BtnMainMenu"));
        Assert.StartsWith("scene Menu", Play.Do("wait 70"));
        Assert.Equal(900, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void LevelShopRefusesShortCoinsThenSellsPotionsAndUpgradesForSavedCoins()
    {
        Player hero = Play.NewGame();
        SaveLoad sl = Play.On<SaveLoad>("Canvas");
        // Slot 0 is saved with 50 coins and its mana, golden and spell values at 0, and the hero's
        // bars are lowered so that any purchase would show on them.
        sl.TempCoin = 50; sl.TempMana = 0; sl.TempGolden = 0; sl.TempSpell = 0;
        sl.SaveFile(0);
        hero.Life = 1; hero.ManaIndex = 0; hero.Golden = 0;
        // Walking left for 25 frames reaches the merchant, whose panel the attack key opens within
        // 70 frames.
        Assert.Contains("open PannelMercant", Play.Do("key LEFT 25", "key ATTAK", "wait 70"));
        // With 50 coins the life-limit upgrade is refused: the hero keeps 1 life, the save keeps
        // 50, and the items page offers no BuyOneLife.
        Play.Do("tap UpgradeLifeLimit", "tap ItemsBTN");
        Assert.Equal(1, hero.Life);
        Assert.Equal(50, Play.Saved().TempCoin);
        Assert.Equal("no button BuyOneLife on screen", Play.Do("tap BuyOneLife"));

        sl.TempCoin = 20000;
        sl.SaveFile(0);
        // With 20000 coins saved, one life, all mana and one golden are bought, which takes life
        // to 2, mana to 3 and golden to 1.
        Play.Do("tap UpgradeBTN", "tap ItemsBTN", "tap BuyOneLife", "tap BuyAllMana", "tap BuyOneGolden");
        Assert.Equal(new[] { 2, 3, 1 }, new[] { (int)hero.Life, hero.ManaIndex, hero.Golden });
        Play.Do("tap UpgradeBTN");
        // Every upgrade button must be on screen; the loop fails at the first one that is missing.
        foreach (string up in new[] { "UpgradeLifeLimit", "UpgradeManaLimit", "UpgradeGoldenLimit", "UpgradeTimeGolden", "UpgradeCoinDrop", "UpgradeInvencibleTime", "UpgradeItemDrop" })
            Assert.DoesNotContain("no button", Play.Do("tap " + up));
        // The limits raise the hero's bars to 4, 4 and 2 and the flick damage to 20, and the UI
        // turns on the fourth heart, the fourth mana point and the second golden charge.
        Assert.Equal(new[] { 4, 4, 2, 20 }, new[] { (int)hero.Life, hero.ManaIndex, hero.Golden, hero.MaxFlickDamage });
        ManagerUI ui = Play.On<ManagerUI>("Canvas");
        Assert.True(ui.Hearts[3].activeSelf && ui.ManaPoints[3].activeSelf && ui.GoldenCharges[1].activeSelf);
        // All the buys and upgrades leave 5650 of the 20000 coins, shown on the Canvas and written
        // to slot 0 with each upgrade at level 1.
        Assert.Equal("5650", ui.CoinsText.text);
        SaveLoad saved = Play.Saved();
        Assert.Equal(5650, saved.TempCoin);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1 }, new[] { saved.TempLife, saved.TempMana, saved.TempGolden, saved.TempGoldenTLimit, saved.TempCoinDrop, saved.TempInvTime, saved.TempItemDrop });
        Assert.DoesNotContain("PannelMercant", Play.Do("tap BtnClose"));
        // Closing the shop clears the hero's InMercant flag.
        Assert.False(hero.InMercant);
    }

    [Fact]
    public void LevelShopInASlotOtherThan0SpendsAndSavesThatSlot()
    {
        Player hero = Play.NewGame();
        // The game's own three slots: Rowan (30000 coins) in slot 0, Sam in slot 1, who has 7000.
        // No menu picks a slot (PlayerPrefsManager sets 0 as each scene loads), so the level's
        // Canvas is told slot 1, as a slot menu would.
        SaveLoad sl = Play.On<SaveLoad>("Canvas");
        sl.SetSaveForTest();
        sl.LoadFile(1);
        sl.TempCoin = 7000;
        sl.SaveFile(1);
        // This is set after the slot-1 save, so that the shop's spending goes to slot 1.
        Play.On<PlayerPrefsManager>("Canvas").SlotInUse = 1;
        Play.Do("key LEFT 25", "key ATTAK", "wait 70");
        // The three upgrades take the 7000 down to 1000, at 2000 each; one mana then costs 100,
        // which leaves 900.
        Assert.Contains("coins 1000", Play.Do("tap UpgradeCoinDrop", "tap UpgradeInvencibleTime", "tap UpgradeItemDrop"));
        Assert.Equal(new[] { 1, 1, 1, 20 }, new[] { sl.TempCoinDrop, sl.TempInvTime, sl.TempItemDrop, hero.MaxFlickDamage });
        Assert.Contains("coins 900", Play.Do("tap CoinsBTN", "tap ItemsBTN", "tap BuyOneMana"));
        // Reloading slot 1 from disk shows Sam with 900, while slot 0 still holds Rowan's 30000,
        // so the shop wrote only the slot in use.
        sl.LoadFile(1);
        Assert.Equal(new object[] { "Sam", 900 }, new object[] { sl.TemporaryName, sl.TempCoin });
        Assert.Equal(new object[] { "Rowan", 30000 }, new object[] { Play.Saved().TemporaryName, Play.Saved().TempCoin });
    }

    [Fact]
    public void MenuShopVideoGivesCoinsOnceAndTheGoalsInterstitialShowsInTheLoadingScene()
    {
        // Resets the rewarded-video ad's shared counters, so that Played counts only this test's
        // videos.
        RewardBasedVideoAd.Reset();
        Play.Start();
        Assert.Contains("open PannelMercant", Play.Do("tap BtnShop"));
        Play.Do("tap CoinsBTN", "tap BtnWatchVideo");
        // The default save's 400 coins grow by 200 once the video finishes.
        Assert.Contains("coins 600", Play.Do("wait 2"));
        Assert.Equal(1, RewardBasedVideoAd.Instance.Played);
        SaveLoad saved = Play.Saved();
        Assert.Equal(600, saved.TempCoin);
        // The reward time is stamped at the moment of the reward, the button then leaves the
        // screen, and the shop's wait text begins with 4:5.
        Assert.True((System.DateTime.Now - saved.TempDateLastReward).TotalMinutes < 1);
        Assert.Equal("no button BtnWatchVideo on screen", Play.Do("tap BtnWatchVideo"));
        Assert.StartsWith("4:5", Play.On<MercantCanvas>("MenuCanvas/PannelMercant").TimeWatch.text);

        // Closes the menu shop, starts a new game and skips its two intro screens.
        Play.Do("tap BtnClose", "tap BtnNewGame", "tap BtnSkip", "tap BtnSkip", "wait 30");
        // 260 frames of running reach Level_A_001's goal, where the interstitial is already
        // loaded; after Next it is shown during the loading scene and the request flag is cleared.
        Play.Do("key RIGHT 260");
        Assert.True(Play.On<ManagerUI>("Canvas").LevelCompleted);
        Assert.True(Play.On<AdmobScript>("AdsObj").Interstitial.IsLoaded());
        Play.Do("tap BtnNext", "wait 2");
        Assert.True(Play.On<AdmobScript>("AdsObj").Interstitial.Shown && !Play.On<AdmobScript>("AdsObj").IntRequested);
    }

    [Fact]
    public void EachStorePurchaseIsSavedAndShownAndRemovesTheGoalAd()
    {
        Player hero = Play.NewGame();
        InAppsBilling store = Play.On<InAppsBilling>("Canvas");
        Play.Do("key LEFT 25", "key ATTAK", "wait 70", "tap CoinsBTN");
        // No store here: the remove-ads button grants nothing by itself.
        Assert.Contains("coins 400", Play.Do("tap BtnRemoveAds"));
        // Each store method is called directly, as a completed purchase would be; together they
        // take the 400 starting coins to 742400.
        store.BuyRemoveAds();
        store.BuyTwoThousandCoin();
        store.BuySixThousandCoin();
        store.BuyEighteenThousandCoin();
        store.BuyFiftyThousandCoin();
        store.BuyHundredThousandCoin();
        store.BuyFiveHundredThousandCoin();
        store.BuyPackRemoveAds();
        store.BuyPackLifeManaGolden();
        Assert.Contains("coins 742400", Play.Do("wait 1"));
        SaveLoad saved = Play.Saved();
        Assert.Equal(742400, saved.TempCoin);
        // The remove-ads purchase is saved, and the life-mana-golden pack sets each saved limit to
        // 1 and the hero's bars to 4, 4 and 2.
        Assert.True(saved.TempReAds);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { saved.TempLife, saved.TempMana, saved.TempGolden });
        Assert.Equal(new[] { 4, 4, 2 }, new[] { (int)hero.Life, hero.ManaIndex, hero.Golden });
        Assert.True(Play.On<ManagerUI>("Canvas").Hearts[3].activeSelf);
        // The remove-ads button stays on screen but can no longer be pressed.
        Assert.False(GameObject.Find("Canvas/PannelMercant/PannelCoins/BtnRemoveAds").GetComponent<Button>().interactable);

        Play.Do("tap BtnClose", "key RIGHT 300");
        Assert.True(Play.On<ManagerUI>("Canvas").LevelCompleted);
        // With ads removed, reaching the goal requests no interstitial.
        Assert.False(Play.On<AdmobScript>("AdsObj").IntRequested);
    }

    [Fact]
    public void CinematicSlidesFollowTheirTimersSkipNeedsTwoPressesAndTheEndOpensTheMenu()
    {
        Play.Start();
        // Standard error is captured from here on, so that any script exception during the
        // cinematic can be checked at the end.
        System.IO.StringWriter errors = Play.Errors();
        SceneManager.LoadSceneNow("FinalCinematic");
        Cinematic c = Play.On<Cinematic>("CanvasCinematic/Final");
        // The ending opens on the white of the final boss's transformation, which clears.
        Play.Do("wait 10");
        // The overlay's red channel is 1, as in white, and its alpha is already below 1, so the
        // fade has begun.
        Assert.Equal(1, c.WhiteFade.material.color.r);
        Assert.True(c.WhiteFade.material.color.a < 1);
        Play.Do("wait 100");
        // The slide index i stays 0 at 110 frames, reaches 1 by 130 and reaches 2 by 370, as each
        // slide's timer runs out.
        Assert.Equal(0, c.i);
        Play.Do("wait 20");
        Assert.Equal(1, c.i);
        Play.Do("wait 240");
        Assert.Equal(2, c.i);
        // A single Skip press only shows the skip message; the cinematic runs on and reaches the
        // Menu within 750 frames without an exception.
        Play.Do("tap BtnSkip");
        Assert.True(c.SkipMessage.activeSelf);
        Assert.StartsWith("scene Menu", Play.Do("wait 750"));
        Assert.DoesNotContain("Exception", errors.ToString());

        SceneManager.LoadSceneNow("FinalCinematic");
        // On a fresh load, two Skip presses jump straight to Level_A_001.
        Assert.StartsWith("scene Level_A_001", Play.Do("tap BtnSkip", "tap BtnSkip", "wait 2"));
    }

    [Fact]
    public void ACardBoughtWithTheMenuCoinsFlipsAndStaysBought()
    {
        Play.Start();
        // The coins a level left to the Menu (PauseManager.MainMenu).
        PlayerPrefs.SetInt("Coins", 2000);
        Assert.Contains("PanelCards", Play.Do("tap BtnCards"));
        CardsMenu cards = Play.On<CardsMenu>("MenuCanvas/PanelCards");
        Assert.Equal("2000", cards.CoinsText.text);
        // Tapping a card first asks for confirmation; buying it spends 1500 of the 2000 coins and
        // stores HeartIncrease as 1.
        Play.Do("tap Card1");
        Assert.True(cards.ConfirmPannel.activeSelf);
        Play.Do("tap BtnBuyCard", "wait 10");
        Assert.Equal("500", cards.CoinsText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("HeartIncrease"));
        // Ten frames into the flip, the card's x scale is -0.3, its face is the front sprite and
        // the first item is shown.
        Assert.Equal(-0.3f, cards.PrincipalCard.transform.localScale.x, 3);
        Assert.Same(cards.FrontCard, cards.PrincipalCard.GetComponent<Image>().sprite);
        Assert.True(cards.Items[0].activeSelf);
        // After leaving, the bought card's button is disabled and its symbol is shown, so Card1
        // can no longer be tapped.
        Play.Do("tap BtnBackCards");
        Assert.False(cards.ArrayCards[0].GetComponent<Button>().enabled);
        Assert.True(cards.ArrayCards[0].GetComponent<Card>().Symbol.activeSelf);
        Assert.Equal("no button Card1 on screen", Play.Do("tap Card1"));
    }

    [Fact]
    public void RatingAndOfferPanelsCloseThemselvesAndRatingOpensTheStorePage()
    {
        // Cleared so that the URL read later is the one that Rate opened.
        Application.LastOpenedURL = null;
        Play.Start();
        Assert.False(Shown("MenuCanvas/PanelRating"));
        // The rating panel shows as the Menu opens, until its first frame.
        SceneManager.LoadSceneNow("Menu");
        // Rate closes the panel, opens a market details page and stores -1 under RateGame.
        Assert.DoesNotContain("PanelRating", Play.Do("tap BtnRate"));
        Assert.StartsWith("market://details?id=", Application.LastOpenedURL);
        Assert.Equal(-1, PlayerPrefs.GetInt("RateGame"));

        Play.NewGame();
        // The special-offer panel starts hidden in the level; once forced on, it closes within a
        // frame and leaves time running at scale 1.
        GameObject offer = Play.On<ManagerUI>("Canvas").PanelSpecialOffer;
        Assert.False(offer.activeSelf);
        offer.SetActive(true);
        Assert.DoesNotContain("PanelSpecialOffer", Play.Do("wait 1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TutorialZonesShowTheirHintAndRefillManaForPractice()
    {
        // One zone in each of world A's first six levels; the hero is set down in it.
        string[] hints = { "Jump", "Fireball", "Attack", "DoubleJump", "Golden", "SlideDown" };
        // The x of each zone; the sixth zone (slide down) is entered at height 5.25, the others at
        // 0.
        float[] x = { 6, 18, 4, 23, 20, 30 };
        Play.NewGame();
        for (int i = 0; i < hints.Length; i++)
        {
            SceneManager.LoadSceneNow(new IndexLevels().GetLe(i));
            Play.Do("wait 2");
            GameObject hint = GameObject.Find("Tutorials/PC").transform.Find(hints[i]).gameObject;
            Assert.False(hint.activeSelf);
            Play.Hero.transform.position = new Vector3(x[i], i == 5 ? 5.25f : 0, 0);
            Play.Do("wait 5");
            // The slide-down zone must also show PCSlideDown.
            Assert.True(hint.activeSelf && (i < 5 || Shown("PCSlideDown")));
            if (i == 1)
            {
                // No pad is plugged in: the keyboard picture of the fireball key.
                Assert.Equal("ImageFireBallBtn1", hint.transform.Find("Image").GetComponent<Image>().sprite.name);
                // The fireball zone refills mana to 3 and lights the third mana point, without
                // saving a spell to the slot.
                Assert.Equal(3, Play.Hero.ManaIndex);
                Assert.True(Play.On<ManagerUI>("Canvas").ManaPoints[2].activeSelf);
                Assert.Equal(0, Play.Saved().TempSpell);
            }
            // Moving to x -4 takes the hero out of the zone, which hides the hint before the next
            // level loads.
            Play.Hero.transform.position = new Vector3(-4, 0, 0);
            Play.Do("wait 5");
            Assert.False(hint.activeSelf);
        }
        // The golden zone gave the golden form and a charge, which the next level keeps.
        Assert.Equal(1, Play.Hero.Golden);
        // The golden charge is held only by the hero; slot 0's TempGolden stays 0.
        Assert.Equal(0, Play.Saved().TempGolden);
        SceneManager.LoadSceneNow("Level_B_004_FallPlatforms");
        // In this world B level the weapon tutorial shows ChangeWeapon but not UseAxe, and walking
        // back left hides its whole canvas.
        Play.Do("wait 2", "key RIGHT 10");
        Assert.True(Shown("TutorialNewWeapon/CanvasNewWeapon/ChangeWeapon"));
        Assert.False(Shown("TutorialNewWeapon/CanvasNewWeapon/UseAxe"));
        Play.Do("key LEFT 30");
        Assert.False(Shown("TutorialNewWeapon/CanvasNewWeapon"));
        // A second zone in a level (a copy of the jump zone at 12) starts after the first has hidden
        // every hint, and still finds and shows its own.
        SceneManager.LoadSceneNow("Level_A_001");
        GameObject.Instantiate(GameObject.Find("TriggerTutorial"), new Vector3(12, 0.5f, 0), Quaternion.identity);
        Play.Do("wait 2");
        Play.Hero.transform.position = new Vector3(12, 0, 0);
        Play.Do("wait 5");
        Assert.True(Shown("Tutorials/PC/Jump"));
    }

    [Fact]
    public void PlayingMovesTheSteamStats()
    {
        Play.NewGame();
        // Each jump, once 60 frames have passed, adds one to JUMPS, which counts from the reset in
        // Play.Start.
        Play.Do("key JUMP 5", "wait 60");
        Assert.Equal(1, SteamUserStats.Stats["JUMPS"]);
        Play.Do("key JUMP 5", "wait 60");
        Assert.Equal(2, SteamUserStats.Stats["JUMPS"]);
    }
}
