/*
 * Xunit tests that play a match through commands passed to Run: waits, touches, ball placements,
 * axis, button and key input, and calls on scene objects. After the commands, each test checks the
 * UI stack, Save values, object state and logged lines. Random outcomes are fixed by seeding
 * UnityEngine.Random. Roll searches for a seed whose next draw is a chosen value, PowerUp uses it
 * to fix the type of a freshly spawned power-up, and Take adds the touches that hand that power-up
 * to a side. Most tests begin with StartMatch, and the order of commands matters, because each one
 * acts on the scene the previous ones left.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = WorldController.PlayerPowerUpState;
using Type = PowerUpData.PowerUpType;

public class MatchTests : SceneTest
{
    /// <summary>
    /// One frame at 60 frames per second, since 1/60 is about 0.0167 s. It is used where a command
    /// needs a single update to take effect.
    /// </summary>
    private const string Frame = "wait 0.0167";

    private static Color Tint(string name) => Named(name).GetComponent<SpriteRenderer>().color;

    private static Vector2 Velocity(string name) => Named(name).GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Each spawned power-up is a child of the container, so this counts the power-ups on the
    /// field.
    /// </summary>
    private static int PowerUps => Named("PowerUpContainer").transform.childCount;

    private static string Banner()
    {
        // Gives the text of the first goal banner under Banners, or null when none is shown,
        // because FirstOrDefault over strings yields null. The same banner shows both "Goal!" and
        // "Sudden Death!".
        Transform banners = Named("Banners").transform;
        return Enumerable.Range(0, banners.childCount).Select(banners.GetChild)
            .Where(b => b.name == "GoalBanner(Clone)").Select(b => b.GetComponent<TMPro.TextMeshProUGUI>().text).FirstOrDefault();
    }

    /// <summary>
    /// Seeds the engine's random source so its next Random.Range(0, max) draws value.
    /// </summary>
    private static void Roll(int max, int value)
    {
        // Tries seeds 1, 2, 3 and so on, and stops at the first whose first Range(0, max) draw
        // equals value. For example, with max 6 and value 2, a seed that draws 4 is skipped and
        // the next one that draws 2 is kept. value must lie between 0 and max - 1, or the loop
        // never ends.
        int seed = 0;
        do
        {
            Random.InitState(++seed);
        }
        while (Random.Range(0, max) != value);
        // The check above used up that seed's first draw, so the seed is set again and the game's
        // next draw repeats it.
        Random.InitState(seed);
    }

    /// <summary>
    /// The one power-up in the container, its type rolled by its own Start.
    /// </summary>
    private static GameObject PowerUp(Type type)
    {
        // Clears the container and spawns a new power-up whose Start has not run yet, so the seed
        // set next decides its type.
        Run("PowerUpContainer.RemovePowerUps", Frame, "PowerUpContainer.SpawnPowerUp");
        // The enum value serves as the draw, so this fixes the type the power-up picks when its
        // Start runs in the following frame.
        Roll(6, (int)type);
        Run(Frame);
        return Named("PowerUp(Clone)");
    }

    private static void Take(string toucher, Type type)
    {
        PowerUp(type);
        // The first touch makes toucher the last toucher. With "Field" no paddle touches the ball,
        // so after StartMatch the power-up meets a ball that no side has touched.
        Run("touch Ball " + toucher, "touch Ball PowerUp(Clone)", Frame);
    }

    [Fact]
    public void Job03_StartMatchCountsDownPausedThenRunsTheClock()
    {
        // With the tutorial off, UIGame goes straight to the countdown instead of opening the
        // tutorial screen.
        Save.TutorialOn = false;
        // A leftover score, used to check that starting a match resets it to 0.
        Save.PlayerScore = 4;
        // Fixes the opponent draw among the four player types, so the computer comes out as
        // Advanced while the player keeps the Beginner head.
        Roll(4, (int)PlayerData.PlayerType.Advanced);
        Run("UIController.UIGame", "wait 0.5");
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        Assert.Equal(0, Save.PlayerScore);
        Assert.Equal("Beginner head", Named("PlayerHead").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Advanced head", Named("ComputerTopHead").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("<color=#1278B7FF>Alden vs. Bexley", Text("Countdown(Clone)"));
        // Time stands still during the countdown, so the clock text captured next must be
        // unchanged after the three counted seconds.
        Assert.Equal(0f, Time.timeScale);
        string clock = Text("UIViewTimer");
        Run("wait 1");
        Assert.Equal("3", Text("Countdown(Clone)"));
        Run("wait 1");
        Assert.Equal("2", Text("Countdown(Clone)"));
        Run("wait 1");
        Assert.Equal("1", Text("Countdown(Clone)"));
        Assert.Equal(clock, Text("UIViewTimer"));
        // About 4.1 s after the start, the countdown has passed 1 and shows Go!, time runs again
        // and the whistle sounds.
        Run("wait 0.6");
        Assert.Equal("<color=#00B64CFF>Go!</color>", Text("Countdown(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Logged("sound: Whistle"));
        Run("wait 2");
        // Two running seconds later the clock has moved down, and no goal or sudden-death banner
        // has appeared.
        Assert.Equal("87", Text("UIViewTimer"));
        Assert.Equal(0, Named("Banners").transform.childCount);
    }

    [Fact]
    public void Job04_AxisMovesThePaddleOnTheBallsFloorJumpAfterFieldSubmitKicks()
    {
        StartMatch();
        // Full right input moves only the top paddle, the one on the ball's floor, at a speed of
        // 5.
        Run("axis Horizontal 1", Frame);
        Assert.Equal(new Vector2(5f, 0f), Velocity("PlayerTop"));
        Assert.Equal(Vector2.zero, Velocity("Player"));
        // 0.15 lies inside the axis dead zone and gives no motion. -0.25 is already past it and
        // gives full speed, so speed does not scale with the axis value.
        Run("axis Horizontal 0.15", Frame);
        Assert.Equal(0f, Velocity("PlayerTop").x);
        Run("axis Horizontal -0.25", Frame);
        Assert.Equal(-5f, Velocity("PlayerTop").x);
        // Jump does nothing until the paddle has touched its floor. After one floor touch, two
        // presses give only one jump, so there is no second jump in mid-air.
        Run("press Jump");
        Assert.False(Logged("sound: Jump"));
        Run("touch PlayerTop FieldTop", "press Jump", "press Jump");
        Assert.Equal(1, Count("sound: Jump"));
        Assert.Equal(5f, Velocity("PlayerTop").y, 3);
        // Submit kicks: the shoe swings to roughly 50 degrees below zero (306 to 310) within 0.1 s
        // and is back at 0 by 0.2 s.
        Run("press Submit", "wait 0.1");
        Assert.True(Logged("sound: Kick"));
        Assert.InRange(Named("PlayerTopShoe").transform.eulerAngles.z, 306f, 310f);
        Run("wait 0.1");
        Assert.Equal(0f, Named("PlayerTopShoe").transform.eulerAngles.z, 0);
    }

    [Fact]
    public void Job05_ComputerSteersAndJumpsOnItsOwnFloorFromTheBall()
    {
        StartMatch();
        // The computer's speed and jump force come from its entry in the player asset, chosen at
        // match start through Save.Computer.
        PlayerData data = AssetController.Instance.PlayerAsset.PlayerDictionary[Save.Computer];
        // With the ball on the top floor at x -3 and then at x -9.5, the top paddle moves at full
        // speed in opposite directions while the bottom paddle stays still.
        Run("place Ball -3 4.4", "wait 0.5");
        Assert.Equal(data.Speed, Velocity("ComputerTop").x);
        Assert.Equal(Vector2.zero, Velocity("Computer"));
        Run("place Ball -9.5 4.4", "wait 0.5");
        Assert.Equal(-data.Speed, Velocity("ComputerTop").x);
        // With the ball low and the paddle grounded on its floor, the computer jumps.
        Run("place Ball -6 3", "touch ComputerTop FieldTop", "wait 0.5");
        Assert.Equal(data.JumpForce * 0.02f, Velocity("ComputerTop").y, 3);
        // After the top teleport the ball is on the bottom floor, so the bottom paddle steers
        // instead.
        Run("place Ball 7.6 2.4", "touch Ball TeleportTop", "wait 0.5");
        Assert.Equal(data.Speed, Velocity("Computer").x);
    }

    [Fact]
    public void Job06_BallKeepsLastToucherShoePushesUpTeleportSwitchesFloors()
    {
        StartMatch();
        BallInfo ball = Find<BallInfo>();
        // A touch by either a bottom or a top paddle records that side as the last toucher.
        Run("touch Ball Player");
        Assert.Equal(BallInfo.LastTouch.Player, ball.BallLastTouch);
        Run("touch Ball ComputerTop");
        Assert.Equal(BallInfo.LastTouch.Computer, ball.BallLastTouch);
        // The shoe adds 4 to the ball's upward speed but, unlike a paddle body, leaves the last
        // toucher unchanged. Each of the three touches plays a contact sound.
        float up = Velocity("Ball").y;
        Run("touch Ball PlayerShoe");
        Assert.Equal(up + 4f, Velocity("Ball").y, 3);
        Assert.Equal(BallInfo.LastTouch.Computer, ball.BallLastTouch);
        Assert.Equal(3, Count("sound: BallContact"));
        // The bottom teleport sends the ball to the top floor and the top one sends it back down,
        // with x mirrored: 7.05 above and -7.05 below.
        Run("place Ball -7.6 -2", "touch Ball Teleport");
        Assert.Equal(new Vector3(7.05f, 2.4f, 0f), Named("Ball").transform.position);
        Assert.Equal(BallInfo.BallPosition.Top, ball.PositionBall);
        Run("touch Ball TeleportTop");
        Assert.Equal(new Vector3(-7.05f, -2f, 0f), Named("Ball").transform.position);
        Assert.Equal(BallInfo.BallPosition.Bottom, ball.PositionBall);
        Assert.Equal(2, Count("sound: Teleport"));
    }

    [Fact]
    public void Job07_OnePowerUpSpawnsPulsingAndACoinPaysThePlayer()
    {
        StartMatch();
        // A fixed draw: the spawn rolls and the pulse's phase come out the same each run.
        Random.InitState(0);
        Run("wait 5");
        // Five seconds into the match exactly one power-up has appeared, and its sprite is named
        // after its type.
        Assert.Equal(1, PowerUps);
        GameObject spawned = Named("PowerUp(Clone)");
        Assert.Equal(spawned.GetComponent<PowerUp>().PowerUpType + " power-up", spawned.GetComponent<SpriteRenderer>().sprite.name);
        // The pulse changes the scale within a quarter second while keeping it between 0.3 and
        // 0.35.
        float scale = spawned.transform.localScale.x;
        Run("wait 0.25");
        Assert.NotEqual(scale, spawned.transform.localScale.x);
        Assert.InRange(spawned.transform.localScale.x, 0.3f, 0.35f);
        GameObject coin = PowerUp(Type.Coin);
        // With the player as last toucher, a coin adds 10 to Save.Coin at once, while the shown
        // count takes a few tenths of a second to climb to it. The taken power-up is destroyed.
        Run("touch Ball Player", "touch Ball PowerUp(Clone)", "wait 0.1");
        Assert.Equal(10, Save.Coin);
        Assert.NotEqual("10", Text("CoinText"));
        Run("wait 0.2");
        Assert.Equal("10", Text("CoinText"));
        Assert.True(coin == null);
        // A power-up still on the field is removed when the match is left for the main menu and a
        // new one starts.
        GameObject left = PowerUp(Type.Freeze);
        Run("UIController.UIPause", "UIController.UIMainMenu", "wait 0.3", "UIController.UIGame", Frame);
        Assert.True(left == null);
    }

    [Fact]
    public void Job08_GoalScoresPausesTwoSecondsThenKicksOff()
    {
        StartMatch();
        // The second goal touch falls inside the goal pause and is not counted. The result is a
        // score of 1, one goal sound and two whistles in all, counting the countdown's.
        Run("touch Ball GoalLeft", "touch Ball GoalLeft");
        Assert.Equal("1", Text("PlayerScoreText"));
        Assert.Equal(1, Count("sound: Goal"));
        Assert.Equal(2, Count("sound: Whistle"));
        // During the pause the clock stands and the ball stays where it was placed. Just after 2 s
        // the banner is gone, the ball is back at the centre, the top player is at (8, 2.4) and
        // the clock runs again.
        float clock = Save.GameTimer;
        Run("place Ball 3 3", "wait 1.9");
        Assert.Equal("Goal!", Banner());
        Assert.Equal(clock, Save.GameTimer);
        Assert.Equal(new Vector3(3f, 3f, 0f), Named("Ball").transform.position);
        Run("wait 0.2");
        Assert.Null(Banner());
        Assert.Equal(Vector3.zero, Named("Ball").transform.position);
        Assert.Equal(new Vector3(8f, 2.4f, 0f), Named("PlayerTop").transform.position);
        Assert.True(Save.GameTimer < clock);
        Run("touch Ball GoalRight");
        Assert.Equal("1", Text("ComputerScoreText"));
    }

    [Fact]
    public void Job09_ClockOutWithALeadShowsGameOverWinAdsAndAnalytics()
    {
        StartMatch();
        // A 1-0 lead, after which 92 s in total is enough for the 90-second clock to run out.
        Run("touch Ball GoalLeft", "wait 80");
        Assert.Equal(1, PowerUps);
        Run("wait 12");
        Assert.Equal(UIController.UIType.GameOver, UI.ActiveUI);
        // A win pays 25 coins, shows ads, logs the GameOver event, stops time, clears the
        // power-ups and hides the ball.
        Assert.Equal("You Win!\n<color=#FFB607>+25 coins", Text("GameOverMessage"));
        Assert.Equal("Final Score:\nPlayer: 1 - CPU: 0", Text("GameOverScore"));
        Assert.Equal(25, Save.Coin);
        Assert.True(Logged("analytics: GameOver"));
        Assert.True(Logged("log: Ad: interstitial shown"));
        Assert.True(Logged("log: Ad: banner shown"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0, PowerUps);
        Assert.False(Named("Ball").activeSelf);
    }

    [Fact]
    public void Job10_ReplayFromGameOverThenBackToTheMenu()
    {
        StartMatch();
        Run("touch Ball GoalRight", "wait 92");
        Assert.Equal("You Lose!", Text("GameOverMessage"));
        // Replaying from game over starts a new countdown, which 4.2 s covers, and the score
        // starts again from 0.
        Run("UIController.UIGame", "wait 4.2");
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        Assert.Equal(0, Save.ComputerScore);
        string shownScore = Text("ComputerScoreText");
        // The second game over in a session logs GameOverMultiple, and a loss pays no coins.
        Run("touch Ball GoalRight", "wait 92");
        Assert.Equal(UIController.UIType.GameOver, UI.ActiveUI);
        Assert.True(Logged("analytics: GameOverMultiple"));
        Assert.Equal(0, Save.Coin);
        Run("UIController.UIMainMenu", "wait 0.3");
        Assert.Equal(UIController.UIType.MainMenu, UI.ActiveUI);
        Assert.True(Logged("log: Ad: banner hidden"));
        Assert.False(Named("Ball").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        // The HUD showed the new match's score from its start.
        Assert.Equal("0", shownScore);
    }

    [Fact]
    public void Job11_PauseStopsTimeBackResumesMainMenuEndsTheMatch()
    {
        StartMatch();
        Run("UIController.UIPause");
        Assert.Equal(UIController.UIType.Pause, UI.ActiveUI);
        // While paused, a second of waiting leaves the clock where it was, and Escape toggles
        // between game and pause.
        float clock = Save.GameTimer;
        Run("wait 1");
        Assert.Equal(clock, Save.GameTimer);
        Run("key Escape");
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        Assert.Equal(1f, Time.timeScale);
        Run("key Escape");
        Assert.Equal(UIController.UIType.Pause, UI.ActiveUI);
        Assert.Equal(0f, Time.timeScale);
        // A power-up spawned just before leaving is still removed, along with the banners, and the
        // match is marked off.
        Run("PowerUpContainer.SpawnPowerUp", "UIController.UIMainMenu", Frame);
        Assert.Equal(UIController.UIType.MainMenu, UI.ActiveUI);
        Assert.False(Save.GameOn);
        Assert.False(Named("Player").activeSelf);
        Assert.Equal(0, PowerUps);
        Assert.Equal(0, Named("Banners").transform.childCount);
        // Starting again adds exactly one new countdown banner.
        Run("UIController.UIGame", Frame);
        Assert.Equal("Countdown(Clone)", Named("Banners").transform.GetChild(0).name);
        Assert.Equal(1, Named("Banners").transform.childCount);
    }

    [Fact]
    public void Job12_ContinueOfferDrainsAndYesPlaysTheVideoAndGoesOn()
    {
        StartMatch();
        // Time is stopped while the offer shows. The bar at 0.6 after 2 s fits a drain from 1 over
        // the 5 s the timeout test uses, since 1 - 2/5 = 0.6.
        Run("UIController.UIGameContinue", "wait 2");
        Assert.Equal(UIController.UIType.GameContinue, UI.ActiveUI);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0.6f, Named("ProgressBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);
        float clock = Save.GameTimer;
        // Yes plays the rewarded video and resumes the match with the clock running.
        Run("UIGameContinue.Yes", "wait 0.5");
        Assert.True(Logged("log: Ad: rewarded video shown (GameContinue)"));
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Save.GameOn);
        Assert.True(Save.GameTimer < clock);
    }

    /// <summary>
    /// Speed up helps the last toucher; slow and freeze hit the other side; nobody touched: no effect.
    /// Bottom and top paddles keep one state, shown by the head colour and the paddles' speed.
    /// </summary>
    [Theory]
    [InlineData("Player", Type.SpeedUp, State.SpeedBoost, State.Normal)]
    [InlineData("ComputerTop", Type.SpeedUp, State.Normal, State.SpeedBoost)]
    [InlineData("Player", Type.SlowDown, State.Normal, State.SpeedSlow)]
    [InlineData("ComputerTop", Type.SlowDown, State.SpeedSlow, State.Normal)]
    [InlineData("Player", Type.Freeze, State.Normal, State.Freeze)]
    [InlineData("ComputerTop", Type.Freeze, State.Freeze, State.Normal)]
    [InlineData("Field", Type.Freeze, State.Normal, State.Normal)]
    public void PowerUpEffectGoesByTheLastToucher(string toucher, Type type, State player, State computer)
    {
        StartMatch();
        Take(toucher, type);
        // The input and the ball on the top floor make both top paddles move, so their speeds show
        // each side's state.
        Run("axis Horizontal 1", "place Ball -3 4.4", "wait 0.5");
        Assert.Equal(player, Named("Player").GetComponent<PlayerMove>().PowerUpState);
        Assert.Equal(player, Named("PlayerTop").GetComponent<PlayerMove>().PowerUpState);
        Assert.Equal(computer, Named("Computer").GetComponent<ComputerMove>().PowerUpState);
        Assert.Equal(computer, Named("ComputerTop").GetComponent<ComputerMove>().PowerUpState);
        // Indexed by the state's enum value, so the order of this array must follow the enum:
        // Normal, SpeedBoost, SpeedSlow, Freeze.
        Color[] tints = { Color.white, Color.yellow, Color.grey, Color.cyan };
        Assert.Equal(tints[(int)player], Tint("PlayerTopHead"));
        Assert.Equal(tints[(int)computer], Tint("ComputerHead"));
        // Speed factors in the same order. The player's base speed is 5, so a boost gives 7.5, a
        // slow gives 2.5 and a freeze gives 0.
        float[] factors = { 1f, 1.5f, 0.5f, 0f };
        Assert.Equal(5f * factors[(int)player], Velocity("PlayerTop").x);
        float speed = AssetController.Instance.PlayerAsset.PlayerDictionary[Save.Computer].Speed;
        Assert.Equal(speed * factors[(int)computer], Velocity("ComputerTop").x);
    }

    [Theory]
    [InlineData(Type.DeadBall, "DeadBall")]
    [InlineData(Type.BouncyBall, "BouncyBall")]
    public void BallPowerUpsChangeColourAndBounce(Type type, string material)
    {
        StartMatch();
        // The ball starts with the NormalBall material. Taking the power-up swaps the material,
        // tints the ball and removes the power-up.
        Assert.Equal("NormalBall", Named("Ball").GetComponent<Collider2D>().sharedMaterial.name);
        Take("Player", type);
        Assert.Equal(material, Named("Ball").GetComponent<Collider2D>().sharedMaterial.name);
        Assert.Equal(type == Type.DeadBall ? Color.grey : Color.magenta, Tint("Ball"));
        Assert.Equal(0, PowerUps);
    }

    [Fact]
    public void FreezeThawsTheFrozenSideThatFreezesBack()
    {
        StartMatch();
        // The computer's freeze stops the player. The player's own freeze then thaws the player
        // and freezes the computer instead.
        Take("Computer", Type.Freeze);
        Take("PlayerTop", Type.Freeze);
        Assert.Equal(State.Normal, Named("PlayerTop").GetComponent<PlayerMove>().PowerUpState);
        Assert.Equal(State.Normal, Named("Player").GetComponent<PlayerMove>().PowerUpState);
        Assert.Equal(State.Freeze, Named("ComputerTop").GetComponent<ComputerMove>().PowerUpState);
        Assert.Equal(Color.white, Tint("PlayerHead"));
    }

    [Fact]
    public void CoinTouchedByTheComputerOrNobodyStays()
    {
        StartMatch();
        // A coin met first with no paddle as last toucher, and then with the computer as last
        // toucher, stays in place and pays nothing.
        Take("Field", Type.Coin);
        Run("touch Ball Computer", "touch Ball PowerUp(Clone)", "wait 0.3");
        Assert.Equal(0, Save.Coin);
        Assert.Equal("0", Text("CoinText"));
        Assert.Equal(1, PowerUps);
    }

    [Fact]
    public void TieAtTheWhistleIsSuddenDeathUntilTheNextGoal()
    {
        StartMatch();
        // A 0-0 score at 90 s starts sudden death: the banner shows, the clock holds and the game
        // screen stays. The next goal ends the match after the usual 2 s pause.
        Run("wait 90");
        Assert.Equal("Sudden Death!", Banner());
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        float clock = Save.GameTimer;
        Run("wait 10");
        Assert.Equal(clock, Save.GameTimer);
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        Run("touch Ball GoalLeft", "wait 1.9");
        Assert.Equal(UIController.UIType.Game, UI.ActiveUI);
        Run("wait 0.2");
        Assert.Equal(UIController.UIType.GameOver, UI.ActiveUI);
        Assert.Equal("Final Score:\nPlayer: 1 - CPU: 0", Text("GameOverScore"));
    }

    [Fact]
    public void ContinueOfferTimesOutThroughALongFrame()
    {
        StartMatch();
        Run("UIController.UIGameContinue", "wait 4.9");
        // One 0.2 s step carries the offer from 4.9 s to 5.1 s, past its limit, so the timeout
        // must fire even when a single frame crosses it.
        SceneRunner.Step(0.2f);
        Assert.Equal(UIController.UIType.GameOver, UI.ActiveUI);
    }

    /// <summary>
    /// Every way out of the offer but a watched video ends in game over, with the offer off the stack.
    /// </summary>
    [Theory]
    [InlineData(0, "offline", "UIController.UIGameContinue")]
    [InlineData(1, "UIController.UIGameContinue", "UIGameContinue.Yes", "wait 1", "UIController.UIGameContinue")]
    [InlineData(0, "UIController.UIGameContinue", "wait 5")]
    [InlineData(0, "UIController.UIGameContinue", "key Escape")]
    [InlineData(0, "platform WindowsEditor", "UIController.UIGameContinue", "UIGameContinue.Yes")]
    public void ContinueOfferEndsInGameOverUnlessAVideoIsWatched(int videos, params string[] lines)
    {
        StartMatch();
        // The cases are: offline, where no offer opens; a second offer after one watched video,
        // which goes straight to game over; the 5 s timeout; Escape; and Yes on WindowsEditor,
        // where no video plays. Afterwards no GameContinue screen is left on the stack.
        Run(lines);
        Assert.Equal(new[] { UIController.UIType.GameOver, UIController.UIType.Game, UIController.UIType.Display }, UI.UIStack);
        Assert.Equal(videos, Count("log: Ad: rewarded video shown (GameContinue)"));
    }
}
