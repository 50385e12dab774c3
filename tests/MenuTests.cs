/*
 * Checks the menu scene's screens, timers and round state by loading the scene afresh for each
 * test and counting the lines that Debug.Log and the stub effects print. The constructor points
 * the console at a StringWriter before Load, so every line printed while the scene is built and
 * run lands in log, and Count matches whole lines of it. Time moves only through Frames, at 60
 * calls to a second, and PickerTests uses the same helper. Statics such as PlayerPrefs and
 * UIScreenManagement.gameoverflag outlive a test unless the test resets them; Load resets only the
 * engine's objects, coroutines and timeScale.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test loads the menu scene as the example does, and reads what the stand-ins print.
public class MenuTests
{
    /// <summary>
    /// Every line printed after the constructor runs is kept here for Count and for Contains.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly UIScreenManagement ui;

    public MenuTests()
    {
        Console.SetOut(log);
        ui = MenuScene.Load();
    }

    /// <summary>
    /// The trimmed line must equal the text exactly, so Count("Shop Animator Open") does not count
    /// a longer line that only contains it.
    /// </summary>
    int Count(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    internal static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// The screens that opening the main menu is checked to close. The pause screen is left out,
    /// because MainMenuResumesTimeAndClearsTheRound checks its Close trigger separately.
    /// </summary>
    Canvas[] ClosedByMainMenu => new[] { ui.GamePlayScreen, ui.ShopScreen, ui.HowToPlayScreen, ui.GameOverScreen, ui.CharacterScreen };

    [Fact]
    public void StartShowsOnlyTheMainMenu()
    {
        Assert.True(ui.MainMenuScreen.enabled);
        // Exactly one Open trigger, the one fired during Load's first frame.
        Assert.Equal(1, Count("MainMenu Animator Open"));
        Assert.All(ClosedByMainMenu.Append(ui.PauseScreen), canvas => Assert.False(canvas.enabled));
    }

    [Fact]
    public void IconsSpinAndOnlyTheTwoOnUnscaledTimeKeepSpinningWhilePaused()
    {
        // The order matters below: index 3 is VideoButtonOnShop1, and the last two are the icons
        // that keep turning at timeScale 0.
        GameObject[] icons = { ui.VideoButtonOnShop, ui.RingsOnShop, ui.RingsOnCharacterScreen, ui.VideoButtonOnShop1, ui.RingsOnPause, ui.RingsOnGameplay };
        Frames(60);
        float[] turned = icons.Select(icon => icon.transform.eulerAngles.z).ToArray();
        // After 60 frames, one second, each icon but index 3 has turned about 50 degrees; index 3
        // turns the other way.
        Assert.All(turned.Take(3).Concat(turned.Skip(4)), z => Assert.InRange(z, 45f, 55f));
        Assert.InRange(turned[3], -50f, -40f);

        Time.timeScale = 0;
        Frames(60);
        float[] paused = icons.Select((icon, i) => icon.transform.eulerAngles.z - turned[i]).ToArray();
        // new float[4] is four zeros, so the first four icons did not move at all while time was
        // stopped.
        Assert.Equal(new float[4], paused.Take(4));
        Assert.All(paused.Skip(4), z => Assert.InRange(z, 45f, 55f));
    }

    [Fact]
    public void MainMenuButtonEffectsPlayAfterTwoSecondsOfRealTime()
    {
        Time.timeScale = 0;
        // 110 frames are about 1.83 s of real time, so nothing has played yet. The leading space
        // in " plays" also catches any sound line.
        Frames(110);
        Assert.DoesNotContain(" plays", log.ToString());
        // 130 frames in all are about 2.17 s, past the two-second mark, even at timeScale 0.
        Frames(20);
        Assert.Contains("UIDissolve plays", log.ToString());
        Assert.Contains("UIShiny plays", log.ToString());
    }

    [Fact]
    public void ShopShowsTheSavedCoinsAndOpensAndCloses()
    {
        // Saved before the shop opens, so the screen reads 40 when it does.
        EncryptedPrefs.SetInt("NumberOfCoins", 40);
        ui.OpenShopScreen();
        Assert.True(ui.ShopScreen.enabled);
        Assert.Equal("40", ui.RingsOnShopScreen.text);
        Assert.Equal(1, Count("Shop Animator Open"));
        Assert.Equal(1, Count("SoundManager plays ButtonSound"));
        ui.CloseShopScreen();
        Assert.Equal(1, Count("Shop Animator Close"));
    }

    [Fact]
    public void PauseFreezesTimeAndUnlocksThePlatformOnlyOnceTheRoundHasStarted()
    {
        EncryptedPrefs.SetInt("BestScore", 12);
        EncryptedPrefs.SetInt("NumberOfCoins", 40);
        ui.OpenPauseScreen();
        Assert.False(ui.PlatformSlider.enabled);
        Assert.Equal("Best : 12", ui.PauseScreenBestScore.text);
        Assert.Equal("40", ui.RingsOnPauseScreen.text);
        Assert.Equal(0, Time.timeScale);

        ui.ClosePauseScreen();
        Assert.Equal(1, Time.timeScale);
        // TapToPlay is still shown, so the round has not started and closing the pause leaves the
        // platform locked.
        Assert.False(ui.PlatformSlider.enabled);

        // Hiding TapToPlay marks the round as started, and after that closing the pause unlocks
        // the platform.
        GameManager.instance.TapToPlay.SetActive(false);
        ui.OpenPauseScreen();
        ui.ClosePauseScreen();
        Assert.True(ui.PlatformSlider.enabled);
    }

    /// <summary>
    /// One character per dot: "o" where it has the white sprite, "." otherwise, so page one reads
    /// "o..".
    /// </summary>
    string Dots() => string.Concat(ui.DotsSpriteReaderer.Select(dot => dot.sprite == ui.WhiteSprite ? "o" : "."));

    [Fact]
    public void HowToPlayDotsFollowTheScrollAndOpenOnPageOne()
    {
        // Positions 0.2, 0.5 and 0.7 light the first, second and third dot.
        foreach ((float position, string dots) in new[] { (0.2f, "o.."), (0.5f, ".o."), (0.7f, "..o") })
        {
            ui.HowToPlayScroll.horizontalNormalizedPosition = position;
            ui.DotsInHowtoplay();
            Assert.Equal(dots, Dots());
        }
        ui.OpenHowToPlayScreen();
        Assert.Equal(0f, ui.HowToPlayScroll.horizontalNormalizedPosition);
        Assert.Equal("o..", Dots());
        Assert.Equal(1, Count("HowToPlay Animator Open"));

        ui.CloseHowToPlayScreen();
        Assert.False(ui.HowToPlayScreen.enabled);
        // Two, because Load already opened the main menu once.
        Assert.Equal(2, Count("MainMenu Animator Open"));
    }

    /// <summary>
    /// Fires one ball each frame and never finishes on its own.
    /// </summary>
    static IEnumerator FireEveryFrame()
    {
        while (true)
        {
            BallGenerate.instance.FireMiniBall();
            yield return null;
        }
    }

    [Fact]
    public void GameOverStopsThePlayAndOpensOnceUntilTheMainMenu()
    {
        // The flag is static and outlives other tests, so it is cleared first.
        UIScreenManagement.gameoverflag = false;
        GameManager game = GameManager.instance;
        EncryptedPrefs.SetInt("BestScore", 12);
        game.Score = 7;
        BallGenerate.instance.ThreeBallCoroutine = BallGenerate.instance.StartCoroutine(FireEveryFrame());
        // Two balls now exist, one from the coroutine's first step and one fired here, so the
        // count of 0 after the next frame needs both gone and no new one fired.
        BallGenerate.instance.FireMiniBall();
        ui.OpenGameOverScreen();
        Assert.Equal("Best : 12", ui.GameOverScreenBestScore.text);
        Assert.Equal("Score : 7", ui.GameOverScreenScore.text);
        Assert.False(ui.PlatformSlider.enabled || ui.GamePlayScreenRaycast.enabled || ui.Slider.enabled);
        Assert.Equal(1, Count("Spine animation animation on track 0, once"));
        Frames(1);
        Assert.Equal(0, game.BallParent.transform.childCount);
        Assert.True(game.ContinueButtonObject.activeSelf);
        // 200 frames are about 3.33 s of real time, past the button's three seconds.
        Frames(200);
        Assert.False(game.ContinueButtonObject.activeSelf);

        // A second game over before the main menu fires no second Open trigger; after OpenMainMenu
        // it fires again.
        ui.OpenGameOverScreen();
        Assert.Equal(1, Count("GameOver Animator Open"));
        ui.OpenMainMenu();
        ui.OpenGameOverScreen();
        Assert.Equal(2, Count("GameOver Animator Open"));
    }

    [Fact]
    public void MainMenuResumesTimeAndClearsTheRound()
    {
        GameManager game = GameManager.instance;
        // The pause screen was not open, so no Close trigger is fired for it.
        ui.OpenMainMenu();
        Assert.Equal(0, Count("Pause Animator Close"));

        ui.OpenShopScreen();
        ui.OpenPauseScreen();
        game.Score = 7;
        game.TapToPlay.SetActive(false);
        // Two temporary balls and a doubled platform scale stand for a round in progress.
        new GameObject("TempBall").transform.SetParent(game.TempBallParent.transform);
        new GameObject("TempBall").transform.SetParent(game.TempBallParent.transform);
        game.PlatformSlider.transform.localScale = new Vector3(2, 2, 2);
        ui.OpenMainMenu();
        Assert.Equal(1, Time.timeScale);
        Assert.True(ui.MainMenuScreen.enabled);
        Assert.All(ClosedByMainMenu, canvas => Assert.False(canvas.enabled));
        Assert.Equal(1, Count("Pause Animator Close"));
        Assert.Equal(0, game.Score);
        Assert.True(game.TapToPlay.activeSelf);

        // The balls go at the end of the frame, and the scale is put back by UnScaleplatform in
        // Update, which removes itself from myDelegate and leaves it null.
        Frames(1);
        Assert.Equal(0, game.TempBallParent.transform.childCount);
        Assert.Equal(1, game.PlatformSlider.transform.localScale.x);
        Assert.Null(game.myDelegate);
    }

    [Fact]
    public void CharacterScreenOpensOnTheFirstItemAndCloses()
    {
        // Set away from 0 so the reset to the first item shows.
        ui.shop.CharacterSelectScroll.horizontalNormalizedPosition = 0.5f;
        ui.OpenCharacterScreen();
        Assert.Equal(0f, ui.shop.CharacterSelectScroll.horizontalNormalizedPosition);
        Assert.True(ui.CharacterScreen.enabled);
        Assert.Equal(1, Count("Character Animator Open"));
        ui.CloseCharacterScreen();
        Assert.Equal(1, Count("Character Animator Close"));
    }
}
