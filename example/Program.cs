// Does the engine's part for the menu scene: loads it, then turns typed lines into what a player
// does, one line at a time, until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Spine.Unity;
using Coffee.UIExtensions;

/// <summary>
/// Builds the menu scene by hand, as the engine would from its inspector, and then replays typed
/// commands against it.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Each call makes a new object named name, which already has a Transform from the GameObject
    /// constructor, and adds one T to it.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// The canvas and its animator sit on one object, and the animator goes back through out so
    /// that Load can fill each screen's pair of fields in one line.
    /// </summary>
    static Canvas Screen(string name, out Animator animator)
    {
        Canvas canvas = Make<Canvas>(name);
        animator = canvas.gameObject.AddComponent<Animator>();
        return canvas;
    }

    /// <summary>
    /// Each item gets its own object with the index added to its name, so Many&lt;Image&gt;("Dot",
    /// 3) gives Dot0, Dot1 and Dot2 in that order.
    /// </summary>
    static T[] Many<T>(string name, int count) where T : Component, new() =>
        Enumerable.Range(0, count).Select(i => Make<T>(name + i)).ToArray();

    // Builds the menu scene with every inspector field set, then runs its first frame.
    public static UIScreenManagement Load()
    {
        // The world is static, so each Load, one per test, first drops the last scene's objects
        // and coroutines and puts timeScale back to 1; saved prefs are kept.
        Engine.Clear();
        UIScreenManagement ui = Make<UIScreenManagement>("UIScreenManagement");
        ui.MainMenuScreen = Screen("MainMenu", out ui.MainMenuScreenAnimator);
        ui.GamePlayScreen = Make<Canvas>("GamePlay");
        ui.ShopScreen = Screen("Shop", out ui.ShopScreenAnimator);
        ui.HowToPlayScreen = Screen("HowToPlay", out ui.HowToPlayScreenAnimator);
        ui.PauseScreen = Screen("Pause", out ui.PauseScreenAnimator);
        ui.GameOverScreen = Screen("GameOver", out ui.GameOverScreenAnimator);
        ui.CharacterScreen = Screen("Character", out ui.CharacterScreenAnimator);
        ui.GamePlayScreenRaycast = ui.GamePlayScreen.gameObject.AddComponent<GraphicRaycaster>();
        ui.Slider = Make<Slider>("Slider");
        ui.HowToPlayScroll = Make<ScrollRect>("HowToPlayScroll");
        ui.DotsSpriteReaderer = Many<Image>("Dot", 3);
        ui.GraySprite = new Sprite { name = "Gray" };
        ui.WhiteSprite = new Sprite { name = "White" };
        ui.PauseScreenBestScore = Make<Text>("PauseScreenBestScore");
        ui.GameOverScreenBestScore = Make<Text>("GameOverScreenBestScore");
        ui.GameOverScreenScore = Make<Text>("GameOverScreenScore");
        ui.RingsOnPauseScreen = Make<Text>("RingsOnPauseScreen");
        ui.RingsOnShopScreen = Make<Text>("RingsOnShopScreen");
        ui.RingsOnCharacterScreentxt = Make<Text>("RingsOnCharacterScreentxt");
        ui.VideoButtonOnShop = new GameObject("VideoButtonOnShop");
        ui.VideoButtonOnShop1 = new GameObject("VideoButtonOnShop1");
        ui.RingsOnShop = new GameObject("RingsOnShop");
        ui.RingsOnCharacterScreen = new GameObject("RingsOnCharacterScreen");
        ui.RingsOnGameplay = new GameObject("RingsOnGameplay");
        ui.RingsOnPause = new GameObject("RingsOnPause");
        ui.MainMenuButtons = Many<UIDissolve>("MainMenuButton", 12);
        ui.ShinyEffectObject = Many<UIShiny>("ShinyEffectObject", 14);

        ui.SoundManager = Make<SoundManager>("SoundManager");
        // The source sits on the SoundManager object and copies its name, which is why a button
        // press prints "SoundManager plays ButtonSound".
        ui.SoundManager.ButtonAudioSource = ui.SoundManager.gameObject.AddComponent<AudioSource>();
        ui.SoundManager.ButtonSound = new AudioClip { name = "ButtonSound" };

        ui.shop = Make<ShopScreen>("ShopScreen");
        ui.shop.CharacterSelectScroll = Make<ScrollRect>("CharacterSelectScroll");
        Scrollbar1 picker = ui.shop.CharacterSelectScroll.gameObject.AddComponent<Scrollbar1>();
        picker.scrollRect = ui.shop.CharacterSelectScroll;
        // Five items, named Character0 to Character4.
        picker.scrollingElementsInScrollView = Many<Image>("Character", 5);
        foreach (Image item in picker.scrollingElementsInScrollView)
        {
            // Parenting puts the items under the picker's own transform in creation order, so that
            // transform ends with childCount 5.
            item.transform.SetParent(picker.transform);
        }

        ui.PlatformSlider = Make<PlatformSlider>("Platform");
        ui.PlatformSlider.SliderPlatformSpine = ui.PlatformSlider.gameObject.AddComponent<SkeletonAnimation>();

        GameManager game = Make<GameManager>("GameManager");
        // The GameManager holds the platform's GameObject, while ui holds its PlatformSlider
        // component; both are on the same object.
        game.PlatformSlider = ui.PlatformSlider.gameObject;
        game.TapToPlay = new GameObject("TapToPlay");
        game.BallParent = new GameObject("BallParent");
        game.TempBallParent = new GameObject("TempBallParent");
        game.ContinueButtonObject = new GameObject("ContinueButton");
        // The button starts hidden, and this prints "ContinueButton hidden" while the scene loads.
        game.ContinueButtonObject.SetActive(false);
        Make<BallGenerate>("BallGenerate");

        // This first frame runs Awake, OnEnable, Start and Update on every script, so
        // GameManager.instance and BallGenerate.instance are set before Run reads them, and
        // GameManager.Start takes the platform's starting scale.
        Engine.Frame();
        return ui;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot whatever the machine's locale is.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // Carries out one typed line.
    public static void Run(UIScreenManagement ui, string line)
    {
        // Runs of spaces give no empty words, and Main passes no blank line, so word[0] always
        // exists; a command that lacks the argument it reads throws when word[1] is indexed.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameManager game = GameManager.instance;
        Scrollbar1 picker = ui.shop.CharacterSelectScroll.GetComponent<Scrollbar1>();
        switch (word[0])
        {
            case "frames":
                // The count is parsed again on every pass; "frames 60" runs one second.
                for (int i = 0; i < int.Parse(word[1]); i++)
                {
                    Engine.Frame();
                }
                break;
            case "prefs":
                // The value goes through the same encryption as the game's own saves, so "prefs
                // NumberOfCoins 40" makes a screen that reads the coins show 40.
                EncryptedPrefs.SetInt(word[1], int.Parse(word[2]));
                break;
            case "score":
                game.Score = int.Parse(word[1]);
                break;
            case "howto":
                ui.HowToPlayScroll.horizontalNormalizedPosition = Number(word[1]);
                ui.DotsInHowtoplay();
                break;
            case "flick":
                picker.scrollRect.horizontalNormalizedPosition = Number(word[1]);
                picker.scrollRect.velocity = new Vector2(Number(word[2]), 0);
                break;
            // The guard sends only "drag begin" here; any other second word, such as "drag end",
            // falls through to the next case and ends the drag.
            case "drag" when word[1] == "begin":
                picker.OnBeginDrag(new PointerEventData());
                break;
            case "drag":
                picker.OnEndDrag(new PointerEventData());
                break;
            case "show":
                Console.WriteLine("timeScale " + Time.timeScale);
                // The stub's z angle keeps adding up without wrapping, so it shows how far each
                // icon has turned since Load.
                foreach (GameObject spinning in new[] { ui.VideoButtonOnShop, ui.VideoButtonOnShop1, ui.RingsOnShop, ui.RingsOnCharacterScreen, ui.RingsOnGameplay, ui.RingsOnPause })
                {
                    Console.WriteLine(spinning.name + " z " + spinning.transform.eulerAngles.z);
                }
                Console.WriteLine("balls " + game.BallParent.transform.childCount + ", temp balls " + game.TempBallParent.transform.childCount);
                Console.WriteLine("picker at " + picker.scrollRect.horizontalNormalizedPosition + ", item " + picker.currentScrollingElement);
                Console.WriteLine("platform scale " + game.PlatformSlider.transform.localScale.x + ", score " + game.Score + ", TapToPlay " + (game.TapToPlay.activeSelf ? "shown" : "hidden"));
                break;
            default:
                // Any other first word is taken as the name of a method to call.
                Call(word);
                break;
        }
    }

    // A button press, or a call from the rest of the game, on the scene's script that has it.
    static void Call(string[] word)
    {
        // Scripts are searched in object creation order and then in component order, and the first
        // one that has the method wins. DeclaredOnly keeps the search to methods the script's own
        // class declares, so inherited MonoBehaviour members such as StartCoroutine never match.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(word[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method != null)
            {
                // A method without parameters gets no arguments; otherwise word[1] is parsed as
                // its one int argument, so "OpenShopScreen" needs nothing more. The return value
                // is dropped.
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { int.Parse(word[1]) });
                return;
            }
        }
        // Printed when no script declares a method of that name.
        Console.WriteLine("no such call: " + word[0]);
    }

    public static void Main()
    {
        // The scene is loaded once, and every line acts on the same scene.
        UIScreenManagement ui = Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each line is echoed before it runs, blank lines too, so the output reads as the
            // input with each line's effects after it.
            Console.WriteLine("> " + line);
            if (line.Trim() != "")
            {
                Run(ui, line);
            }
        }
    }
}
