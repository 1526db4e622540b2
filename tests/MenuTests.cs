/*
 * Xunit tests of everything outside play: launching and saving, the menus and dialogs, device
 * helpers, the menu animators, analytics and the demo buttons. Each test drives the scene with Run
 * commands and checks the UI stack, Save values and prefixed lines in HostLog. Saves are also
 * checked on disk. OnDisk parses the save file, whose Data property holds the SaveGameData as a
 * JSON string, and RelaunchWithCoins writes a save so that the next launch reads it. The Rules
 * theories cover the cases the Jobs tests pass over: exact shop prices, each UIHide branch and
 * rejected saves.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIType = UIController.UIType;

/// <summary>
/// Jobs 1, 2 and 13-26: launch and saves, the menus and dialogs, device, animators, analytics, demo.
/// </summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// Store pages that the rate and share actions should open, one for Android-like platforms and
    /// one for iOS.
    /// </summary>
    private const string AndroidURL = "https://play.google.com/store/apps/details?id=com.example.football";
    private const string IOSURL = "https://apps.apple.com/app/id0000000001";

    private string SavePath => Path.Combine(DataPath, "SaveGame.json");

    /// <summary>
    /// The file wraps the save: its Data property is a string that holds the save as JSON, which is
    /// why the edits below use escaped quotes. GetProperty throws if Data is missing, and GetString
    /// throws if it is not a string.
    /// </summary>
    private SaveGameData OnDisk()
    {
        using JsonDocument file = JsonDocument.Parse(File.ReadAllText(SavePath));
        return JsonUtility.FromJson<SaveGameData>(file.RootElement.GetProperty("Data").GetString());
    }

    /// <summary>
    /// The next launch with this many coins saved.
    /// </summary>
    private void RelaunchWithCoins(int coins)
    {
        // The coins go into the in-memory save and are written to disk, and they take effect only
        // through the relaunch that reads them.
        Save.Coin = coins;
        SaveGameController.Instance.SaveGame();
        Relaunch();
    }

    /// <summary>
    /// Labels of the four character buttons in shop order, for example "Selected,Buy,Buy,Buy" for a
    /// new game.
    /// </summary>
    private static string ShopLabels() =>
        string.Join(",", new[] { "Lewis", "Ronny", "Frank", "Zach" }.Select(name => Text(name + "ButtonLabel")));

    private static float Volume(string source) => Named(source).GetComponent<AudioSource>().volume;

    private static bool IsOn(string toggle) => Named(toggle).GetComponent<Toggle>().isOn;

    private static Vector3 CameraPosition => Named("Main Camera").transform.position;

    #region Jobs
    [Fact]
    public void Job01_LaunchReadsSaveShowsMenuAndHackedSaveShowsInfo()
    {
        // Set to 1 first, so the launch can be seen setting it to 0 along with a 60
        // frames-per-second target and multi-touch on.
        QualitySettings.vSyncCount = 1;
        RelaunchWithCoins(10);
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, UI.UIStack);
        Assert.Equal("10", Text("CoinText"));
        Assert.Equal((60, 0, true), (Application.targetFrameRate, QualitySettings.vSyncCount, Input.multiTouchEnabled));
        Assert.True(Logged("analytics: GameLaunch"));

        // Changes Coin inside the Data string and nothing else, so the save no longer passes its
        // check. The next launch drops it, keeps 0 coins and shows the info dialog, which is still
        // on top after Back.
        File.WriteAllText(SavePath, File.ReadAllText(SavePath).Replace("\\\"Coin\\\":10,", "\\\"Coin\\\":9999,"));
        Relaunch();
        Run("key Escape");
        Assert.Equal(new[] { UIType.Info, UIType.Display }, UI.UIStack);
        Assert.Equal("The save data has been tampered with.\nThe game cannot continue.", Text("InfoMessage"));
        Assert.Equal(0, Save.Coin);
    }

    [Fact]
    public void Job02_ProgressIsKeptAcrossLaunches()
    {
        Save.Coin = 60;
        // Spends 50 of the 60 coins on the second character, sets music to 0.3 and turns vibration
        // off. The win then adds 25, so 35 is expected after the relaunch.
        Run("UIController.UIShop", "UIShop.BuyItem 2", "UIController.UIHide",
            "UIController.UIOptions", "set MusicSlider 0.3", "set VibrateToggle false", "UIController.UIHide");
        StartMatch();
        // The win's 25 coins are only written on quit.
        Run("touch Ball GoalLeft", "UIController.UIGameOver", "quit");
        Relaunch();
        Assert.Equal((35, "35"), (Save.Coin, Text("CoinText")));
        Assert.Equal((true, PlayerData.PlayerType.Intermediate), (Save.RonnyUnlock, Save.Player));
        Assert.Equal(0.3f, Volume("MusicSource"), 3);
        Assert.False(IsOn("VibrateToggle"));
        // The one finished match raised the rate-prompt counter to 1, and that count was saved
        // too.
        Assert.Equal(1, Save.GamePlayUIRateGameCounter);
    }

    [Fact]
    public void Job13_OptionsApplyAtOnceAndAreSavedWhenClosed()
    {
        Run("UIController.UIOptions", "set MusicSlider 0.4", "set SoundEffectsSlider 0.2",
            "set VibrateToggle false", "set TutorialToggle false");
        Assert.Equal((0.4f, 0.2f), (Volume("MusicSource"), Volume("SoundEffectsSource")));
        // Settings apply at once, but nothing is written until the options screen closes.
        Assert.False(File.Exists(SavePath));
        Run("UIController.UIHide");
        SaveGameData saved = OnDisk();
        Assert.Equal((0.4f, 0.2f, false, false), (saved.BackgroundMusicVolume, saved.SoundEffectsVolume, saved.VibrateOn, saved.TutorialOn));

        // Resetting first asks through the confirm dialog.
        Run("UIController.UIOptions", "UIOptions.ConfirmResetGame");
        Assert.Equal(UIType.Confirm, UI.ActiveUI);
        Assert.Equal("Reset the game?\nAll coins, characters and settings will be lost.", Text("ConfirmMessage"));
    }

    [Theory]
    [InlineData("Android", "https://play.google.com/store/apps/developer?id=Example+Studio", AndroidURL)]
    [InlineData("WindowsEditor", "https://play.google.com/store/apps/developer?id=Example+Studio", AndroidURL)]
    [InlineData("IPhonePlayer", "https://itunes.apple.com/us/developer/example-studio/id0000000000?mt=8", IOSURL)]
    [InlineData("LinuxPlayer", null, null)]
    public void Job14_CreditsLinksOpenByPlatform(string platform, string store, string rate)
    {
        // The platform decides the links: WindowsEditor gets the Android ones, and an unsupported
        // platform opens none and logs the message once.
        Run("UIController.UICredits", "platform " + platform,
            "UICredits.IxdetroGames", "UICredits.IxdetroGamesFacebook", "UICredits.RateGame");
        // Expected URLs in click order: the store page, the social page, then the rate page.
        string[] urls = store == null ? new string[0]
            : new[] { store, "https://www.facebook.com/pg/Example-Studio-000000000000000/about/", rate };
        Assert.Equal(urls.Select(url => "url: " + url), HostLog.Lines.Where(l => l.StartsWith("url: ")));
        Assert.Equal(store == null ? 1 : 0, Count("log: Display webpage not implemented for this platform..."));
        // One click each: the launch's menu, the credits button and the three links.
        Assert.Equal(5, Count("sound: ButtonClick"));
    }

    [Fact]
    public void Job15_ShopBuysFor50CoinsAndSelectsForFree()
    {
        RelaunchWithCoins(120);
        Run("UIController.UIShop");
        Assert.Equal("Selected,Buy,Buy,Buy", ShopLabels());
        // Buying costs 50. At 0.1 s the shown count is still moving from 120 toward 70, and by 0.3
        // s it has arrived. The new character is selected and the save written at once.
        Run("UIShop.BuyItem 2", "wait 0.1");
        Assert.InRange(int.Parse(Text("CoinText")), 71, 119);
        Run("wait 0.2");
        Assert.Equal("70", Text("CoinText"));
        Assert.Equal("Select,Selected,Buy,Buy", ShopLabels());
        SaveGameData saved = OnDisk();
        Assert.Equal((70, true, PlayerData.PlayerType.Intermediate), (saved.Coin, saved.RonnyUnlock, saved.Player));

        // Selecting an owned character is free, and buying an owned one again only selects it.
        Run("UIShop.BuyItem 1");
        Assert.Equal("Selected,Select,Buy,Buy", ShopLabels());
        Run("UIShop.BuyItem 2");
        Assert.Equal((70, "Select,Selected,Buy,Buy"), (Save.Coin, ShopLabels()));
        Assert.Equal(PlayerData.PlayerType.Intermediate, OnDisk().Player);
    }

    [Fact]
    public void Job16_FirstMatchOpensTutorialAndCountdownWaitsForIt()
    {
        // The tutorial opens on the first match and holds time at 0. Five seconds later the clock
        // is still 90 and no countdown text has appeared.
        Run("UIController.UIGame");
        Assert.Equal((UIType.Tutorial, 0f), (UI.ActiveUI, Time.timeScale));
        Vector3 hint = Named("MoveBallTutorial").transform.localPosition;
        Run("wait 0.25");
        Assert.NotEqual(hint, Named("MoveBallTutorial").transform.localPosition);
        Run("wait 5");
        Assert.Equal((90f, 0f), (Save.GameTimer, Time.timeScale));
        Assert.True(string.IsNullOrEmpty(Text("Countdown(Clone)")));

        // Closing the tutorial starts the countdown, which is over within 4.2 s.
        Run("UIController.UIHide", "wait 4.2");
        Assert.Equal((UIType.Game, "<color=#00B64CFF>Go!</color>", 1f), (UI.ActiveUI, Text("Countdown(Clone)"), Time.timeScale));
        // Past the first launches the tutorial stays closed.
        Run("UIController.UIPause", "UIController.UIMainMenu", "UIController.UIGame");
        Assert.Equal(UIType.Game, UI.ActiveUI);
    }

    [Fact]
    public void Job17_CrossPromotionShowsARandomGameAndYesOpensItsPage()
    {
        Run("UIController.UICrossPromotion");
        // The game is drawn from two. Its store id is the name without spaces in lower case, so
        // "Game One" gives gameone.
        string name = Text("CrossPromotionGameName");
        Assert.Contains(name, new[] { "Game One", "Game Two" });
        Assert.Equal(name + " icon", Named("CrossPromotionGameImage").GetComponent<Image>().sprite.name);
        Run("UICrossPromotion.Yes");
        Assert.True(Logged("url: https://play.google.com/store/apps/details?id=com.example." + name.Replace(" ", "").ToLowerInvariant()));
        Assert.Equal(UIType.MainMenu, UI.ActiveUI);

        // Opened from options on iOS, Yes opens the iOS page whose id ends in 11 or 12 depending
        // on the game shown, and then returns to options.
        Run("UIController.UIOptions", "UIController.UICrossPromotion", "platform IPhonePlayer", "UICrossPromotion.Yes");
        string id = Text("CrossPromotionGameName") == "Game One" ? "11" : "12";
        Assert.True(Logged("url: https://apps.apple.com/app/id00000000" + id));
        Assert.Equal(UIType.Options, UI.ActiveUI);
    }

    [Fact]
    public void Job18_RatePromptAfterFivePlaysUntilRatedOrTurnedOff()
    {
        // Below 5 plays the prompt stays closed.
        Save.GamePlayUIRateGameCounter = 4;
        Run("UIController.UIRateGame");
        Assert.Equal(UIType.MainMenu, UI.ActiveUI);
        Save.GamePlayUIRateGameCounter = 5;
        // At 5 plays the prompt opens and resets the counter. The toggle is saved at once, with
        // UIRateGameOn as its inverse.
        Run("UIController.UIRateGame", "set DontShowAgainToggle true");
        Assert.Equal((UIType.RateGame, 0, false), (UI.ActiveUI, Save.GamePlayUIRateGameCounter, OnDisk().UIRateGameOn));
        Run("set DontShowAgainToggle false");
        Assert.True(OnDisk().UIRateGameOn);

        // Yes opens the store page and turns the prompt off for good, so a counter of 5 no longer
        // opens it.
        Run("UIRateGame.Yes");
        Assert.True(Logged("url: " + AndroidURL));
        Assert.Equal((UIType.MainMenu, false), (UI.ActiveUI, OnDisk().UIRateGameOn));
        Save.GamePlayUIRateGameCounter = 5;
        Run("UIController.UIRateGame");
        Assert.Equal(UIType.MainMenu, UI.ActiveUI);
    }

    [Fact]
    public void Job19_FeedbackOpensOverMenusAndBackClosesIt()
    {
        Run("UIController.UIFeedback");
        Assert.Equal(UIType.Feedback, UI.ActiveUI);
        Run("key Escape");
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, UI.UIStack);
        // Back returns to whichever screen feedback was opened over.
        Run("UIController.UIOptions", "UIController.UIFeedback");
        Assert.Equal(UIType.Feedback, UI.ActiveUI);
        Run("key Escape");
        Assert.Equal(new[] { UIType.Options, UIType.Display }, UI.UIStack);
    }

    [Fact]
    public void Job20_ConfirmAsksBeforeQuittingAndResetting()
    {
        RelaunchWithCoins(120);
        Run("key Escape", "key Escape");
        Assert.Equal((UIType.Confirm, "Are you sure you want to quit?"), (UI.ActiveUI, Text("ConfirmMessage")));
        Run("UIController.UIHide");
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, UI.UIStack);

        // Reset sets coins to 0 in memory and on disk and resets settings, so vibration is on
        // again, and then it returns to options.
        Run("UIController.UIOptions", "set VibrateToggle false", "UIOptions.ConfirmResetGame", "UIConfirm.Yes", "wait 0.1");
        Assert.Equal((UIType.Options, 0, 0), (UI.ActiveUI, Save.Coin, OnDisk().Coin));
        Assert.Equal("0", Text("CoinText"));
        Assert.True(IsOn("VibrateToggle"));

        // After options close, Back on the main menu asks to quit, and Yes quits and ends the
        // command run.
        Run("UIController.UIHide", "key Escape", "UIConfirm.Yes");
        Assert.True(Logged("quit"));
        Assert.True(Commands.Finished);
    }

    [Fact]
    public void Job21_BackKeyClosesTopScreenUnlessLockedOrOnIOS()
    {
        // While locked, neither Back nor UIHide closes options. Once unlocked, Back does nothing
        // on iOS but closes options on Android.
        Run("UIController.UIOptions", "UIController.UISetLock true", "key Escape", "UIController.UIHide");
        Assert.Equal(new[] { UIType.Options, UIType.Display }, UI.UIStack);
        Run("UIController.UISetLock false", "platform IPhonePlayer", "key Escape");
        Assert.Equal(new[] { UIType.Options, UIType.Display }, UI.UIStack);
        Run("platform Android", "key Escape");
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, UI.UIStack);
    }

    [Fact]
    public void Job22_DeviceVibratesShakesAndSharesAScreenshot()
    {
        // Vibrate does nothing once vibration is turned off, so only the first call counts.
        Run("GameController.Vibrate", "UIController.UIOptions", "set VibrateToggle false", "GameController.Vibrate");
        Assert.Equal(1, Count("vibrate"));

        Vector3 home = CameraPosition;
        Run("GameController.ShakeCamera 0.3 0.25 15 90", "wait 0.1");
        Assert.NotEqual(home, CameraPosition);
        // A second shake during the first is dropped; the next one after it runs.
        Run("GameController.ShakeCamera 0.3 0.25 15 90", "wait 0.25");
        Assert.Equal(home, CameraPosition);
        Run("GameController.ShakeCamera 0.3 0.25 15 90", "wait 0.1");
        Assert.NotEqual(home, CameraPosition);

        Run("GameController.TakeScreenshotAndShare");
        string path = Path.Combine(DataPath, "Screenshot.png");
        byte[] png = File.ReadAllBytes(path);
        // A PNG begins with an 8-byte signature followed by the IHDR chunk's length and type.
        // Width and height are therefore big-endian integers at bytes 16 and 20, here 1920 by
        // 1080.
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
        Assert.Equal((1920, 1080), (BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20))));
        // The screenshot goes as a content URI from the app's FileProvider, readable by the receiver.
        Assert.True(Logged("android: new java.io.File(" + path + ")"));
        Assert.True(Logged("android: androidx.core.content.FileProvider.getUriForFile(currentActivity, com.example.football.fileprovider, java.io.File)"));
        Assert.Contains(HostLog.Lines, l => l.StartsWith("android: android.content.Intent.addFlags("));
        Assert.True(Logged("android: android.content.Intent.putExtra(EXTRA_TEXT, Check this out!\nTry the game on play store at:\n" + AndroidURL + ")"));
        Assert.True(Logged("android: android.content.Intent.setType(image/png)"));
        Assert.True(Logged("android: currentActivity.startActivity(android.content.Intent)"));
        // On iOS, sharing logs an error and makes no further Android calls.
        int androidCalls = HostLog.Lines.Count(l => l.StartsWith("android: "));
        Run("platform IPhonePlayer", "GameController.TakeScreenshotAndShare");
        Assert.True(Logged("error: Sharing not implemented for iOS yet..."));
        Assert.Equal(androidCalls, HostLog.Lines.Count(l => l.StartsWith("android: ")));

        // Thousands are split with commas, and the offline and online commands set what the
        // internet check reports.
        Assert.Equal("1,234,567", GameController.Instance.NumberToStringCommaNumber(1234567));
        Run("offline");
        Assert.False(GameController.Instance.CheckInternetAvailability());
        Run("online");
        Assert.True(GameController.Instance.CheckInternetAvailability());
    }

    [Fact]
    public void Job23_PublishChecksLogEachMissingSetting()
    {
        string[] checks = { "GameController.CheckStorePageURLsBeforePublish", "UICrossPromotion.CheckUICrossPromotionrBeforePublish", "AppsFlyerApi.CheckAppsflyerBeforePublish" };
        Run(checks);
        Assert.DoesNotContain(HostLog.Lines, l => l.StartsWith("error: "));

        // Empties each setting the checks read. The checks run in order, then the game list is
        // cleared and only the cross-promotion check runs again, which gives the five errors in
        // the expected order.
        SceneBuilder.Set(GameController.Instance, "_androidURL", "");
        SceneBuilder.Set(GameController.Instance, "_iOSURL", null);
        SceneBuilder.Set(Find<AppsFlyerApi>(), "_appID", "");
        List<CrossPromotionGameData> games = Field<List<CrossPromotionGameData>>(Find<UICrossPromotion>(), "_crossPromotionGameDataList");
        games[1].IOSURL = "";
        Run(checks);
        games.Clear();
        Run(checks[1]);
        Assert.Equal(new[]
        {
            "error: Build Error - Android store page URL not setup properly.\nWill fail android publish build.",
            "error: Build Error - iOS store page URL not setup properly.\nWill fail iOS publish build.",
            "error: Build Error - UI Cross Promotion Game Data has an empty field in Game List.\nWill fail publish build.",
            "error: Build Error - Appsflyer not setup properly, make sure to input the app ID.\nWill fail iOS publish build.",
            "error: Build Error - UI Cross Promotion Game List is empty.\nWill fail publish build."
        }, HostLog.Lines.Where(l => l.StartsWith("error: ")));
    }

    [Fact]
    public void Job24_AnimatorsGoOutAndBackStartOnceAndStop()
    {
        string[] animators = { "TransformPositionAnimator", "TransformScaleAnimator", "UIRectTransformAnchoredPositionAnimator",
            "UIImageColorAnimator", "UIImageSpriteAnimator", "UIRectTransformRotationAnimator" };
        // Every animator is started twice. The second start is ignored, so each animator runs its
        // cycle from the first start.
        Run(animators.Select(a => a + ".StartAnimation").ToArray());
        Run("wait 0.3");
        Run(animators.Select(a => a + ".StartAnimation").ToArray());
        // First cycle: out from 0.5 s to 0.7 s, back by 0.9 s; a second loop would be out at 1.05 s.
        Run("wait 0.383");
        // Offsets are measured 0.683 s after the first start, when all are at their far end (1),
        // and again at 1.033 s, when all are back (0).
        Assert.All(AnimatorOffsets(), offset => Assert.Equal(1f, offset, 2));
        Run("wait 0.35");
        Assert.All(AnimatorOffsets(), offset => Assert.Equal(0f, offset, 2));
        // The first three animators stop outright and the other three stop repeating, so 1.1 s
        // later none has moved.
        Run(animators.Take(3).Select(a => a + ".StopAnimation").Concat(animators.Skip(3).Select(a => a + ".StopRepeating")).ToArray());
        Run("wait 1.1");
        Assert.All(AnimatorOffsets(), offset => Assert.Equal(0f, offset, 2));

        // The star's pulse and the play button's punch loop on unscaled time, so they run while paused.
        Run("GameController.PauseGame");
        // Tracked while paused: over 1 s (60 frames) the star peaks at 1.2 and returns to 1, and
        // over 1.6 s the punch goes past 1 in both directions and ends at 1.
        float[] star = Track(() => Named("MenuStar").transform.localScale.x, 1f);
        Assert.Equal((1.2f, 1f), (MathF.Round(star.Max(), 3), MathF.Round(star.Min(), 3)));
        float[] punch = Track(() => Named("PlayButton").transform.localScale.x, 1.6f);
        Assert.True(punch.Max() > 1.03f && punch.Min() < 0.97f);
        Assert.Equal(1f, punch.Last(), 3);
    }

    [Fact]
    public void Job25_ScreensAndEventsReachTheAnalyticsTracker()
    {
        // 150 coins pay for three characters at 50 each, and a counter of 5 lets the rate prompt
        // open.
        Save.Coin = 150;
        Save.GamePlayUIRateGameCounter = 5;
        Run("UIController.UIOptions", "UIController.UIHide",
            "UIController.UICredits", "UICredits.IxdetroGames", "UICredits.IxdetroGamesFacebook", "UICredits.RateGame", "UIController.UIHide",
            "UIController.UIShop", "UIShop.BuyItem 2", "UIShop.BuyItem 3", "UIShop.BuyItem 4", "UIController.UIHide",
            "UIController.UICrossPromotion", "UICrossPromotion.Yes", "UIController.UIRateGame", "UIRateGame.Yes",
            "UIController.UIGame", "UIController.UIHide", "UIController.UIGameOver", "UIController.UIHide", "UIController.UIGameOver");
        // Substring(11) strips the 11-character "analytics: " prefix. The first UIGame opens the
        // tutorial, and the second game over in the session logs GameOverMultiple.
        Assert.Equal(new[]
        {
            "GameLaunch", "UIMainMenu", "UIOptions", "UIMainMenu", "UICredits", "UIButtonIxdetroGamesStore",
            "UIButtonIxdetroGamesFacebook", "UIButtonRateGame", "UIMainMenu", "UIShop", "UIShopFirstItemBought",
            "UIShopSecondItemBought", "UIShopThirdItemBought", "UIMainMenu", "UICrossPromotion", "UICrossPromotionButtonYes",
            "UIRateGame", "UIRateGameButtonYes", "UITutorial", "UIGame", "GameOver", "UIGame", "GameOverMultiple"
        }, HostLog.Lines.Where(l => l.StartsWith("analytics: ")).Select(l => l.Substring(11)));
    }

    [Fact]
    public void Job26_DemoButtonsLogPickAndShake()
    {
        Vector3 home = CameraPosition;
        // A fixed draw, so the 100 weighted picks come out in the weights' order.
        UnityEngine.Random.InitState(0);
        Run("Demo.FirstDemoMethod", "Demo.SecondDemoMethod", "Demo.ThirdDemoMethod", "wait 0.1");
        Assert.True(Logged("log: demo"));
        // 100 weighted picks, each logged by name. With seed 0 the counts fall in weight order and
        // are all above 0. The camera shake is over within 0.35 s.
        int[] picks = { Count("log: Weak Enemy"), Count("log: Medium Enemy"), Count("log: Hard Enemy") };
        Assert.Equal(100, picks.Sum());
        Assert.True(picks[0] > picks[1] && picks[1] > picks[2] && picks[2] > 0, string.Join(",", picks));
        Assert.NotEqual(home, CameraPosition);
        Run("wait 0.25");
        Assert.Equal(home, CameraPosition);
    }
    #endregion

    #region Rules
    /// <summary>
    /// Each character costs exactly 50; 49 opens the info dialog and spends nothing; an unlocked one is free.
    /// </summary>
    [Theory]
    [InlineData(2, 3, "Select,Selected,Buy,Buy")]
    [InlineData(3, 4, "Select,Buy,Selected,Buy")]
    [InlineData(4, 2, "Select,Buy,Buy,Selected")]
    public void Shop_CostsExactly50AndTooFewCoinsOpenInfo(int item, int other, string labels)
    {
        // Exactly 50 coins buys a character and leaves 0.
        Save.Coin = 50;
        Run("UIController.UIShop", "UIShop.BuyItem " + item);
        Assert.Equal((0, labels), (Save.Coin, ShopLabels()));
        // 49 is set in memory only. The failed buy opens the info dialog, spends nothing and saves
        // nothing, so the disk still holds the 0 from the purchase.
        Save.Coin = 49;
        Run("UIShop.BuyItem " + other);
        Assert.Equal((UIType.Info, "Not enough coins!"), (UI.ActiveUI, Text("InfoMessage")));
        Assert.Equal((49, labels, 0), (Save.Coin, ShopLabels(), OnDisk().Coin));

        // Selecting the first character and then the bought one costs nothing.
        Run("UIController.UIHide", "UIShop.BuyItem 1", "UIShop.BuyItem " + item);
        Assert.Equal((UIType.Shop, 49, labels), (UI.ActiveUI, Save.Coin, ShopLabels()));
    }

    /// <summary>
    /// Each UIHide branch: the screen it leaves open, and the shared background's parent and dimming.
    /// </summary>
    [Theory]
    [InlineData("UIController.UIOptions", UIType.MainMenu, "Canvas", false)]
    [InlineData("UIController.UICredits", UIType.MainMenu, "Canvas", false)]
    [InlineData("UIController.UIShop", UIType.MainMenu, "Canvas", false)]
    [InlineData("", UIType.Confirm, "UIConfirm", true)]
    [InlineData("key Escape", UIType.MainMenu, "UIConfirm", false)]
    [InlineData("match", UIType.Pause, "UIPause", true)]
    [InlineData("match;UIController.UIPause", UIType.Game, "UIPause", false)]
    [InlineData("match;UIController.UIGameContinue", UIType.GameOver, "UIGameOver", true)]
    [InlineData("match;UIController.UIGameOver", UIType.Game, "UIGameOver", false)]
    [InlineData("UIController.UIGame", UIType.Game, "UITutorial", false)]
    [InlineData("UIController.UICrossPromotion", UIType.MainMenu, "UICrossPromotion", false)]
    [InlineData("match;UIController.UIGameOver;UIController.UICrossPromotion", UIType.GameOver, "UIGameOver", true)]
    [InlineData("counter;UIController.UIRateGame", UIType.MainMenu, "UIRateGame", false)]
    [InlineData("match;counter;UIController.UIGameOver;UIController.UIRateGame", UIType.GameOver, "UIGameOver", true)]
    [InlineData("UIController.UICredits;UIController.UIFeedback", UIType.Credits, "UIFeedback", false)]
    [InlineData("UIController.UIShop;UIShop.BuyItem 2", UIType.Shop, "UIInfo", false)]
    [InlineData("match;UIController.UIGameOver;UIController.UIInfo", UIType.GameOver, "UIGameOver", true)]
    public void UIHide_EachBranchLeavesScreenAndBackground(string setup, UIType shown, string backgroundParent, bool dimmed)
    {
        // Setup tokens are separated by ';': "match" starts a match, "counter" sets the rate
        // counter to 5, and anything else runs as a command. An empty setup leaves the main menu,
        // where UIHide opens the quit confirm.
        foreach (string line in setup.Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            if (line == "match")
            {
                StartMatch();
            }
            else if (line == "counter")
            {
                Save.GamePlayUIRateGameCounter = 5;
            }
            else
            {
                Run(line);
            }
        }
        // The wait covers the screen change. A dimmed background has alpha 0.75, otherwise 0.
        Run("UIController.UIHide", "wait 0.3");
        Assert.Equal(shown, UI.ActiveUI);
        Assert.Equal(backgroundParent, UI.UIBackgroundGO.transform.parent.name);
        Assert.Equal(dimmed ? 0.75f : 0f, UI.UIBackgroundGO.GetComponent<Image>().color.a, 3);
    }

    /// <summary>
    /// A save that fails its check starts a new game in memory, shows the info dialog, and is never overwritten.
    /// </summary>
    [Theory]
    [InlineData("tampered")]
    [InlineData("not json")]
    [InlineData("{\"Checksum\":\"00\"}")]
    public void HackedSave_ShowsInfoAndIsNeverOverwritten(string content)
    {
        // Writes a valid save with 10 coins, then replaces it with a tampered value, text that is
        // not JSON, or a lone checksum.
        Save.Coin = 10;
        SaveGameController.Instance.SaveGame();
        File.WriteAllText(SavePath, content == "tampered"
            ? File.ReadAllText(SavePath).Replace("\\\"Coin\\\":10,", "\\\"Coin\\\":9999,") : content);
        string hacked = File.ReadAllText(SavePath);
        // Each case loads as a new game with 0 coins and the info dialog. Changing a setting,
        // saving and quitting still leave the file exactly as it was.
        Relaunch();
        Assert.Equal((UIType.Info, 0), (UI.ActiveUI, Save.Coin));
        Run("set VibrateToggle false", "SaveGameController.SaveGame", "quit");
        Assert.Equal(hacked, File.ReadAllText(SavePath));
    }
    #endregion

    /// <summary>
    /// How far each menu animator is from its source value, as a share of its animation's reach.
    /// </summary>
    private static float[] AnimatorOffsets() => new[]
    {
        (Named("MenuBall").transform.position.y + 300f) / 60f,
        (Named("MenuLogo").transform.localScale.x - 1f) / 0.1f,
        (((RectTransform)Named("MenuCloud").transform).anchoredPosition.x + 400f) / 40f,
        1f - Named("MenuGlow").GetComponent<Image>().color.g,
        Named("MenuFlag").GetComponent<Image>().sprite.name == "Flag waving" ? 1f : 0f,
        Named("MenuSun").transform.eulerAngles.z / 15f
    };

    /// <summary>
    /// The value after each frame for this many seconds.
    /// </summary>
    private static float[] Track(Func<float> value, float seconds)
    {
        // Takes Round(seconds * 60) frames of one wait each, so 1 s gives 60 values and 1.6 s
        // gives 96.
        return Enumerable.Range(0, (int)MathF.Round(seconds * 60f)).Select(_ =>
        {
            Run("wait 0.0167");
            return value();
        }).ToArray();
    }
}
