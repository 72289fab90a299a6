// Each test starts the example's own scenes as Main joins them, types its commands and reads what
// came out: the printed lines, PlayerPrefs and the objects' state.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so each gets its own output writer; Console,
/// PlayerPrefs, Input and the scene objects are static and shared, which is why the assembly
/// attribute runs the tests one after another.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The logo test still finds LogoScene after 2.9 s and sees the menu load by 3.2 s, so a 3.1 s
    /// wait ends on the menu.
    /// </summary>
    const string ToMenu = "wait 3.1";
    /// <summary>
    /// Waits 0.1 s for the level to load and taps once to start flying before the pipe hit. The
    /// last 1 s covers the post-game popup, which appears between 0.7 s and 0.8 s after the death.
    /// </summary>
    const string OnePlayerGameOver = "tap 1Player;wait 0.1;tap;hit Dragon Pipe;wait 1";
    /// <summary>
    /// The touch on player 1's box starts the round. In two-player mode the popup appears between
    /// 0.9 s and 1.1 s after the death, so this waits 1.1 s.
    /// </summary>
    const string TwoPlayerGameOver = "tap 2Player;wait 0.1;touch player1TapDetectionBox;hit Dragon1 Ground;wait 1.1";
    /// <summary>
    /// Receives everything written to Console, including the stub engine's Application, AudioSource
    /// and Social lines, which the asserts search.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// Redirects Console for the whole process. This is safe across tests only because they do not
    /// run in parallel.
    /// </summary>
    public GameTests() => Console.SetOut(output);

    // PlayerPrefs in memory, so each test starts from none.
    static void Start(params string[] settings) => Program.Start(settings, null);

    // Types the commands (several in one string, split at ';') and returns what they printed.
    string Play(params string[] commands)
    {
        // Only text added after this point is returned, so one test can call Play several times
        // and check each step's output separately.
        int from = output.GetStringBuilder().Length;
        // Splitting every argument at ';' lets the combined constants above be passed next to
        // single commands.
        foreach (var command in commands.SelectMany(c => c.Split(';'))) Program.Do(command);
        return output.ToString().Substring(from);
    }

    static string TextOf(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    [Fact]
    public void StartShowsTheLogoThenTheMenuAfterThreeSecondsWithBannerAndInterstitial()
    {
        // Settings are key=value pairs. The given amazon_admobID is stored as "A1", and the keys
        // not given get the defaults that the asserts below read.
        Start("amazon_admobID=A1");
        // The ad init and banner come within the first 0.9 s. The interstitial comes only between
        // 0.9 s and 1.1 s.
        var firstSecond = Play("wait 0.9");
        Assert.Contains("AdMob: init with id example-googlePlay_admobID", firstSecond);
        Assert.Contains("AdMob: createBanner banner at bottom_center", firstSecond);
        Assert.DoesNotContain("interstitial shown", firstSecond);
        Assert.Contains("Chartboost: interstitial shown", Play("wait 0.2"));
        Assert.Equal("google", PlayerPrefs.GetString("appstore"));
        Assert.Equal("A1", PlayerPrefs.GetString("amazon_admobID"));
        Assert.Equal("https://example.com/rateGameLink_ios", PlayerPrefs.GetString("rateGameLink_ios"));
        Assert.Equal(15, PlayerPrefs.GetInt("numberOfTimesNeededToPlayForRateGameToAppear"));
        Play("wait 1.8");
        Assert.NotNull(GameObject.Find("LogoScene"));
        Assert.Contains("Application.LoadLevel: acc_mainMenuScene", Play("wait 0.3"));
        Assert.Null(GameObject.Find("LogoScene"));
        Assert.NotNull(GameObject.Find("MainMenu"));
        Assert.NotNull(GameObject.Find("IAPPersistentObject"));
    }

    [Fact]
    public void MenuStartsEachRoundResetsTwoPlayerWinsAndExitsAfterAnAd()
    {
        Start();
        // Set before the menu starts a round. The assert below shows that starting even a
        // one-player round from the menu puts it back to 0.
        PlayerPrefs.SetInt("Player1Wins", 3);
        Play(ToMenu, "tap 1Player", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("Player1Wins"));
        Assert.NotNull(GameObject.Find("Dragon"));
        // Restarts from the logo so each mode is entered from a fresh menu.
        Start();
        Play(ToMenu, "tap 2Player", "wait 0.1");
        Assert.NotNull(GameObject.Find("Dragon2"));
        Start();
        var exiting = Play(ToMenu, "tap exitGameButton", "wait 1.9");
        // Searching only from "exit game tapped" on ensures the interstitial is the one shown for
        // exiting, not one from earlier in the output.
        Assert.Contains("Chartboost: interstitial shown", exiting.Substring(exiting.IndexOf("exit game tapped")));
        Assert.DoesNotContain("Application.Quit", exiting);
        // Quit comes between 1.9 s and 2.1 s after the tap. After that, Do returns false for any
        // further command.
        Assert.Contains("Application.Quit", Play("wait 0.2"));
        Assert.False(Program.Do("wait 1"));
    }

    [Fact]
    public void OnePlayerRoundFliesScoresAndEndsInGameOver()
    {
        Start();
        Play(ToMenu, "tap 1Player", "wait 0.5");
        var dragon = GameObject.Find("Dragon");
        // The dragon stays at y 0 on the ready screen. Gravity is -30 once the first tap starts
        // the round.
        Assert.Equal(0, dragon.transform.position.y);
        Assert.Contains("AudioSource.Play: flyUpSound", Play("tap"));
        Assert.Null(GameObject.Find("ReadyPopup"));
        Assert.NotNull(GameObject.Find("Spanner(Clone)"));
        Assert.Equal(-30, Physics2D.gravity.y);
        Play("wait 0.5");
        // Half a second of gravity gives a downward speed. The next tap turns it upward.
        Assert.True(dragon.rigidbody2D.velocity.y < 0);
        Play("tap");
        Assert.True(dragon.rigidbody2D.velocity.y > 0);
        // Crossing a score trigger plays the score sound, adds one point and removes the trigger.
        Assert.Contains("AudioSource.Play: ScoreSoundPrefab(Clone)", Play("hit Dragon ScoreTrigger"));
        Assert.Equal("Score\n1", TextOf("scoreInGame3DText"));
        Assert.Null(GameObject.Find("ScoreTrigger"));
        // The death sound plays at once, but 0.7 s later the popup is still absent. It shows by
        // 0.8 s.
        Assert.Contains("AudioSource.Play: deadSound", Play("hit Dragon Pipe", "wait 0.7"));
        Assert.Null(GameObject.Find("PostGamePopUp"));
        Play("wait 0.1");
        Assert.NotNull(GameObject.Find("PostGamePopUp"));
        // Both the best score and the stored death count read 1, while the death text shows 0.
        Assert.Equal("Best\n1", TextOf("bestScoreGUI3DText"));
        Assert.Equal("Deaths\n0", TextOf("deaths3DText"));
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfTimesDied"));
        Assert.Null(GameObject.Find("Dragon"));
    }

    [Fact]
    public void OnePlayerPostGameButtonsAndEscape()
    {
        // With a threshold of 1, the rate button is already present after the first game.
        Start("numberOfTimesNeededToPlayForRateGameToAppear=1");
        Play(ToMenu, OnePlayerGameOver);
        Assert.Contains("Application.OpenURL: https://example.com/moreGamesPage_googlePlay", Play("tap moreGamesButton"));
        Assert.Contains("Application.OpenURL: https://example.com/rateGameLink_googlePlay", Play("tap rateGameButton"));
        Assert.Contains("Application.OpenURL: market://details?id=com.example.promo.client", Play("tap galaxyClash2Promo"));
        Play("tap playAgainButton", "wait 0.1");
        Assert.NotNull(GameObject.Find("ReadyPopup"));
        // After one game and one "play again", two plays are counted.
        Assert.Equal(2, PlayerPrefs.GetInt("numberOfTimesPlayed"));
        // Escape on the ready screen goes back to the menu.
        Play("key Escape", "wait 0.1");
        Assert.NotNull(GameObject.Find("MainMenu"));
        Play(OnePlayerGameOver, "tap mainMenuButton", "wait 0.1");
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void TwoPlayerTouchesFlapEachDragonAndTheSurvivorWins()
    {
        Start();
        Play(ToMenu, "tap 2Player", "wait 0.1");
        GameObject dragon1 = GameObject.Find("Dragon1"), dragon2 = GameObject.Find("Dragon2");
        Assert.NotNull(GameObject.Find("PreGamePopUp"));
        // A touch on player 1's box starts the round and flaps only Dragon1, so Dragon2 is already
        // falling.
        Play("touch player1TapDetectionBox");
        Assert.Null(GameObject.Find("PreGamePopUp"));
        Assert.True(dragon1.rigidbody2D.velocity.y > 0 && dragon2.rigidbody2D.velocity.y < 0);
        Assert.Contains("AudioSource.Play: flyUpSound", Play("wait 0.1", "touch player2TapDetectionBox"));
        Assert.True(dragon2.rigidbody2D.velocity.y > 0);
        // When Dragon1 dies, the touch boxes are removed at once and player 2 gets the popup and a
        // win.
        Play("hit Dragon1 Ground");
        Assert.Null(GameObject.Find("Dragon1"));
        Assert.Null(GameObject.Find("TapDetectionBoxes"));
        Assert.NotNull(GameObject.Find("Player2winsPopup"));
        Assert.Null(GameObject.Find("Player1winsPopup"));
        Assert.Equal(1, PlayerPrefs.GetInt("Player2Wins"));
        // The post-game popup is absent at 0.9 s after the death and present by 1.1 s.
        Play("wait 0.9");
        Assert.Null(GameObject.Find("PostGamePopUp"));
        Play("wait 0.2");
        Assert.NotNull(GameObject.Find("PostGamePopUp"));
        Assert.Equal("Player 2 Score\n1", TextOf("Player2Wins3DText"));
        Play("tap playAgainButton", "wait 0.1");
        Assert.NotNull(GameObject.Find("Dragon1"));
    }

    [Fact]
    public void RemoveAdsAnsweredUnpaidOrPaidAndRestoreWithNothingOwned()
    {
        Start();
        // StoreBilling first answers as unpaid. The progress popup closes within 1.1 s, with no
        // purchase stored and the banner still shown.
        var asked = Play(ToMenu, "tap removeAdsButton");
        Assert.Contains("StoreBilling: purchase of removeads asked", asked);
        Assert.NotNull(GameObject.Find("inProgressPopup"));
        Play("wait 1.1");
        Assert.Null(GameObject.Find("inProgressPopup"));
        Assert.Null(GameObject.Find("purchaseSuccessfulPopup"));
        Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
        Assert.Equal("banner at bottom_center", AdMobAndroid.banner);

        // From here on, purchases are answered as paid. The next tap stores the purchase, removes
        // the banner and shows the success popup, which a tap closes.
        StoreBilling.answerPaid = true;
        Assert.Contains("AdMob: banner removed", Play("tap removeAdsButton", "wait 1.1"));
        Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
        Assert.Null(GameObject.Find("inProgressPopup"));
        Assert.NotNull(GameObject.Find("purchaseSuccessfulPopup"));
        Play("tap purchaseSuccessfulPopup");
        Assert.Null(GameObject.Find("purchaseSuccessfulPopup"));

        // A fresh start has nothing owned, so the restore fails and no purchase is stored.
        Start();
        Play(ToMenu, "tap restorePurchasesButton");
        Assert.NotNull(GameObject.Find("inProgressPopup"));
        Assert.Contains("StoreBilling: PurchaseFailed nothing owned", Play("wait 1.1"));
        Assert.Null(GameObject.Find("inProgressPopup"));
        Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
    }

    [Fact]
    public void SwordKillsTheDangerObjectWithItsSoundAndAPoint()
    {
        Start();
        Play(ToMenu, "tap 1Player", "wait 0.1");
        // The output must not contain "no receiver". The kill plays its sound, leaves a particle
        // clone and scores one point without a tap to start flying.
        var killed = Play("hit Sword DangerObject");
        Assert.Contains("AudioSource.Play: dangerObjectDieSound", killed);
        Assert.DoesNotContain("no receiver", killed);
        Assert.Null(GameObject.Find("DangerObject"));
        Assert.NotNull(GameObject.Find("Particles_dangerObjectDie(Clone)"));
        Assert.Equal("Score\n1", TextOf("scoreInGame3DText"));
    }

    [Fact]
    public void LeaderboardsButtonShowsTheLeaderboardsInBothModes()
    {
        Start();
        Assert.Contains("Social.ShowLeaderboardUI", Play(ToMenu, OnePlayerGameOver, "tap leaderboardsButton"));
        Assert.Contains("Social.ShowLeaderboardUI", Play("tap mainMenuButton", "wait 0.1", TwoPlayerGameOver, "tap leaderboardsButton"));
    }

    [Fact]
    public void TallDisplayGetsAnMrecFromFiveInches()
    {
        Start();
        // Set before the first frame runs, a display height of 1600 pixels makes the banner an
        // mrec.
        AndroidDevice.displayMetrics["heightPixels"] = 1600;
        Assert.Contains("AdMob: createBanner mrec at bottom_center", Play("wait 0.1"));
    }

    [Fact]
    public void NoBannerOrInterstitialOncePurchased()
    {
        Start();
        // Stored before the menu appears. A purchase made earlier then blocks both the banner and
        // the game-over interstitial.
        PlayerPrefs.SetInt("playerMadeAPurchase", 1);
        var shown = Play(ToMenu, OnePlayerGameOver);
        Assert.DoesNotContain("AdMob: createBanner", shown);
        Assert.DoesNotContain("interstitial shown", shown);
    }

    [Fact]
    public void BestScoreIsSavedOnlyWhenHigher()
    {
        Start();
        // The first game scores 1, which does not beat the stored 1. In the second game the sword
        // kill and the score trigger give 1 + 1 = 2, which is saved and shown.
        PlayerPrefs.SetInt("bestScore", 1);
        Play(ToMenu, OnePlayerGameOver);
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        Play("tap playAgainButton", "wait 0.1", "hit Sword DangerObject", "tap", "hit Dragon ScoreTrigger", "hit Dragon Pipe", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("bestScore"));
        Assert.Equal("Best\n2", TextOf("bestScoreGUI3DText"));
    }

    [Fact]
    public void InterstitialOnEveryFifthDeathAndEveryFifthDecidedRound()
    {
        Start();
        // With 4 deaths stored, the first game-over shows no interstitial and the second one does.
        // ToMenu is played on its own so the logo's interstitial falls outside both checks.
        PlayerPrefs.SetInt("numberOfTimesDied", 4);
        Play(ToMenu);
        Assert.DoesNotContain("interstitial shown", Play(OnePlayerGameOver));
        Assert.Contains("interstitial shown", Play("tap playAgainButton", "wait 0.1", "tap", "hit Dragon Pipe", "wait 1"));
        Play("tap mainMenuButton", "wait 0.1", "tap 2Player", "wait 0.1");
        // Set only after the two-player round has started, because starting it from the menu
        // resets the count to 0.
        PlayerPrefs.SetInt("Player1Wins", 3);
        Assert.DoesNotContain("interstitial shown", Play("touch player1TapDetectionBox", "hit Dragon1 Ground", "wait 1.1"));
        Assert.Contains("interstitial shown", Play("tap playAgainButton", "wait 0.1", "touch player1TapDetectionBox", "hit Dragon2 Ground", "wait 1.1"));
    }

    [Fact]
    public void BothDragonsDeadGivesNoFurtherPoint()
    {
        Start();
        // Dragon1 dies first, so player 2 wins. Dragon2's later death adds no point for player 1
        // and brings no player 1 popup.
        Play(ToMenu, "tap 2Player", "wait 0.1", "touch player1TapDetectionBox", "hit Dragon1 Ground", "hit Dragon2 Ground", "wait 1.1");
        Assert.Equal(0, PlayerPrefs.GetInt("Player1Wins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Player2Wins"));
        Assert.Null(GameObject.Find("Player1winsPopup"));
    }

    [Fact]
    public void RateButtonShowsFromTheThresholdOn()
    {
        // With a threshold of 2, the rate button is hidden after the first game and shown after
        // the second.
        Start("numberOfTimesNeededToPlayForRateGameToAppear=2");
        Play(ToMenu, OnePlayerGameOver);
        Assert.Null(GameObject.Find("rateGameButton"));
        Play("tap playAgainButton", "wait 0.1", "tap", "hit Dragon Pipe", "wait 1");
        Assert.NotNull(GameObject.Find("rateGameButton"));
    }

    [Theory]
    [InlineData("amazon", "amazon")]
    [InlineData("otherAppStores", "otherAppStores")]
    public void PagesAndAdIdsAreChosenByAppstore(string appstore, string suffix)
    {
        // The appstore setting picks the suffix for the ad id and for the more-games and rate
        // links. The second Play checks the same links from the two-player post-game screen.
        Start("appstore=" + appstore, "numberOfTimesNeededToPlayForRateGameToAppear=1");
        var shown = Play(ToMenu, OnePlayerGameOver, "tap moreGamesButton", "tap rateGameButton");
        Assert.Contains("AdMob: init with id example-" + suffix + "_admobID", shown);
        Assert.Contains("Application.OpenURL: https://example.com/moreGamesPage_" + suffix, shown);
        Assert.Contains("Application.OpenURL: https://example.com/rateGameLink_" + suffix, shown);
        shown = Play("tap mainMenuButton", "wait 0.1", TwoPlayerGameOver, "tap moreGamesButton", "tap rateGameButton");
        Assert.Contains("Application.OpenURL: https://example.com/moreGamesPage_" + suffix, shown);
        Assert.Contains("Application.OpenURL: https://example.com/rateGameLink_" + suffix, shown);
    }
}
