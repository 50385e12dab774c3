/*
 * Drives the game's menu UI. Each screen is a Canvas that a handler shows by enabling it and
 * firing an "Open" trigger on its Animator, and button handlers also play a click sound through
 * SoundManager. Start shows only the main menu and launches two endless coroutines for decorative
 * motion. Pause, game-over and main-menu handlers reach into the GameManager and BallGenerate
 * singletons to halt input, row spawning and ball firing, and pause freezes Time.timeScale. Coin
 * and best-score values are read from EncryptedPrefs to fill text fields when a screen opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;
using Spine.Unity.Examples;
using Coffee.UIExtensions;

/// <summary>
/// This script Manage whole menu item
/// </summary>
public class UIScreenManagement : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check, so if two managers exist, the one whose Awake
    /// runs last is the one other scripts reach.
    /// </summary>
    public static UIScreenManagement instance = null;
    public PlatformSlider PlatformSlider;

    public SoundManager SoundManager;
    public ShopScreen shop;
    [Header("All Canvas")]
    // Screen ref.
    public Canvas MainMenuScreen;
    public Canvas GamePlayScreen, ShopScreen, HowToPlayScreen, PauseScreen, GameOverScreen, CharacterScreen;

    public ScrollRect HowToPlayScroll;

    [Header("DotSprite")]
    public UnityEngine.UI.Image[] DotsSpriteReaderer;
    public Sprite GraySprite, WhiteSprite;
    

    // Text that show in UI
    [Header("TextFilds")]
    public Text PauseScreenBestScore;
    public Text GameOverScreenBestScore, GameOverScreenScore, RingsOnPauseScreen, RingsOnShopScreen, RingsOnCharacterScreentxt;


    // Animator that set set animations.
    [Header("Animator")]
    public Animator PauseScreenAnimator;
    public Animator GameOverScreenAnimator, MainMenuScreenAnimator, ShopScreenAnimator, HowToPlayScreenAnimator, CharacterScreenAnimator;

    // Gamepaly scrren ref.
    [Header("Raycaster")]
    public GraphicRaycaster GamePlayScreenRaycast;
    public Slider Slider;
    /// <summary>
    /// Static, so it is shared by every instance and survives scene reloads. Once
    /// OpenGameOverScreen sets it, later calls to that method skip the Open trigger and the
    /// ContinueButton coroutine while it stays true.
    /// </summary>
    public static bool gameoverflag = false;
    [Header("AnimatedUI")]
    public GameObject VideoButtonOnShop,VideoButtonOnShop1,RingsOnShop,RingsOnCharacterScreen,RingsOnGameplay, RingsOnPause;
    public UIDissolve[] MainMenuButtons;
    public UIShiny[] ShinyEffectObject;

    /// <summary>
    /// Awake runs before any Start, so the static reference is ready by the time other scripts'
    /// Start methods use it.
    /// </summary>
    void Awake()
    {
        instance = this;
        HowToPlayScroll.horizontalNormalizedPosition = 0;
    }

    /// <summary>
    /// Disabling a Canvas only stops it rendering, so the hidden screens' GameObjects stay active
    /// and their components keep running.
    /// </summary>
    void Start()
    {
        MainMenuScreen.enabled = true;
        MainMenuScreenAnimator.SetTrigger("Open");
        GamePlayScreen.enabled = false;
        ShopScreen.enabled = false;
        HowToPlayScreen.enabled = false;
        PauseScreen.enabled = false;
        GameOverScreen.enabled = false;
        CharacterScreen.enabled = false;
        StartCoroutine(UIAlimentAnimation());
        StartCoroutine(MainMenuButtonAnimation());
    }

    #region Shop Screen Code..
    public void OpenShopScreen()
    {
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        ShopScreen.enabled = true;
        ShopScreenAnimator.SetTrigger("Open");
        // Concatenating with an empty string turns the stored integer coin count into text.
        RingsOnShopScreen.text = "" +  EncryptedPrefs.GetInt("NumberOfCoins");
    }

    public void CloseShopScreen()
    {
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        ShopScreenAnimator.SetTrigger("Close");
    }
    #endregion

    #region Pause Screen Code...
    public void OpenPauseScreen()
    {
        // Turning the PlatformSlider component off stops the platform from responding to input
        // while the game is paused.
        GameManager.instance.PlatformSlider.GetComponent<PlatformSlider>().enabled = false;
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        PauseScreen.enabled = true;
        PauseScreenAnimator.SetTrigger("Open");
        PauseScreenBestScore.text = "Best : " + EncryptedPrefs.GetInt("BestScore");
        RingsOnPauseScreen.text = "" +  EncryptedPrefs.GetInt("NumberOfCoins");
        
        // A time scale of zero freezes deltaTime-based motion. The pause and gameplay ring icons
        // spin with unscaledDeltaTime, so they keep turning, and MainMenuButtonAnimation waits in
        // real time.
        Time.timeScale = 0;
    }

    public void ClosePauseScreen()
    {
        // The slider is switched back on only when the tap-to-play prompt is hidden, so it stays
        // off while that prompt is still showing.
        if (GameManager.instance.TapToPlay.activeSelf == false)
        {
            GameManager.instance.PlatformSlider.GetComponent<PlatformSlider>().enabled = true;
        }

        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);

        Time.timeScale = 1;
        PauseScreenAnimator.SetTrigger("Close");
    }

    public void OpenHowToPlayScreen()
    {
        // Resets the tutorial to its first page, and the dot sprites below are set to match,
        // giving the same state DotsInHowtoplay produces at position 0.
        HowToPlayScroll.horizontalNormalizedPosition = 0;
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        HowToPlayScreen.enabled = true;
        HowToPlayScreenAnimator.SetTrigger("Open");
        DotsSpriteReaderer[0].sprite = WhiteSprite;
        DotsSpriteReaderer[1].sprite = GraySprite;
        DotsSpriteReaderer[2].sprite = GraySprite;
    }

    public void CloseHowToPlayScreen()
    {
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        // The canvas is hidden at once instead of playing a Close animation, and the main menu's
        // Open animation is replayed.
        HowToPlayScreen.enabled = false;
        MainMenuScreenAnimator.SetTrigger("Open");
    }

    #endregion
    #region Gameover Screen Coding...
    public void OpenGameOverScreen()
    {
        GameManager.instance.PlatformSlider.GetComponent<PlatformSlider>().enabled = false;
        // Removing a handler that is not subscribed leaves a C# delegate unchanged, so this line
        // is harmless when FireMiniBall was never added.
        GameManager.instance.myDelegate -= BallGenerate.instance.FireMiniBall;
        // Disabling the raycaster stops taps from reaching the gameplay UI behind the game-over
        // screen.
        GamePlayScreenRaycast.enabled = false;
        Slider.enabled = false;
        GameOverScreen.enabled = true;
        if (!gameoverflag)
        {
            StartCoroutine(GameManager.instance.ContinueButton());
            GameOverScreenAnimator.SetTrigger("Open");
            gameoverflag = true;
        }
       
        Debug.Log("gameover");
        GameOverScreenBestScore.text = "Best : " + EncryptedPrefs.GetInt("BestScore");
        GameOverScreenScore.text = "Score : " + GameManager.instance.Score;
        // Cancels every pending Invoke of SpawnRow on GameManager, so no new rows appear after the
        // run ends.
        GameManager.instance.CancelInvoke("SpawnRow");
        if (BallGenerate.instance.ThreeBallCoroutine != null)
        {
            StopCoroutine(BallGenerate.instance.ThreeBallCoroutine);
        }
        // Destroy is deferred to the end of the frame, so childCount stays the same during the
        // loop and every ball under BallParent is visited.
        for (int i = 0; i < GameManager.instance.BallParent.transform.childCount; i++)
        {
            Destroy(GameManager.instance.BallParent.transform.GetChild(i).gameObject);
        }
        // Plays the "animation" clip once on track 0, without looping.
        PlatformSlider.SliderPlatformSpine.AnimationState.SetAnimation(0, "animation", false);
    }
    #endregion
    #region Dots act code 
    /// <summary>
    /// Splits the normalized scroll range into thirds and highlights the matching dot. For example,
    /// 0.5 falls in the middle third and lights dot 1, while 0.666 or above, up to 1.0, lights dot
    /// 2.
    /// </summary>
    public void DotsInHowtoplay()
    {
        if (HowToPlayScroll.horizontalNormalizedPosition >= 0.666)
        {
            DotsSpriteReaderer[0].sprite = GraySprite;
            DotsSpriteReaderer[1].sprite = GraySprite;
            DotsSpriteReaderer[2].sprite = WhiteSprite;
        }
        else if (HowToPlayScroll.horizontalNormalizedPosition >= 0.333)
        {
            DotsSpriteReaderer[0].sprite = GraySprite;
            DotsSpriteReaderer[1].sprite = WhiteSprite;
            DotsSpriteReaderer[2].sprite = GraySprite;
        }
        else
        {
            DotsSpriteReaderer[0].sprite = WhiteSprite;
            DotsSpriteReaderer[1].sprite = GraySprite;
            DotsSpriteReaderer[2].sprite = GraySprite;
        }
    }
    #endregion
    #region MainMenu Screen Code..
    public void OpenMainMenu()
    {
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        GameManager.instance.CancelInvoke("SpawnRow");
        // The += operator does not check for duplicates, so each call to this method adds
        // UnScaleplatform to the delegate again.
        GameManager.instance.myDelegate += GameManager.instance.UnScaleplatform;
        GameManager.instance.myDelegate -= BallGenerate.instance.FireMiniBall;
        // The time scale is restored because this method can be reached from the pause screen,
        // where it is zero.
        Time.timeScale = 1;
        MainMenuScreen.enabled = true;
        MainMenuScreenAnimator.SetTrigger("Open");
        GamePlayScreen.enabled = false;
        ShopScreen.enabled = false;
        HowToPlayScreen.enabled = false;
        GameOverScreen.enabled = false;
        CharacterScreen.enabled = false;
        GameManager.instance.myDelegate -= BallGenerate.instance.FireMiniBall;
        if (BallGenerate.instance.ThreeBallCoroutine != null)
        {
            StopCoroutine(BallGenerate.instance.ThreeBallCoroutine);
        }
        // This clears TempBallParent, whereas OpenGameOverScreen clears BallParent. As above, the
        // deferred Destroy keeps the loop count stable.
        for (int i = 0; i < GameManager.instance.TempBallParent.transform.childCount; i++)
        {
            Destroy(GameManager.instance.TempBallParent.transform.GetChild(i).gameObject);
        }
        // ClosePauseScreen fires only the Close trigger and leaves the canvas enabled, so this
        // check covers arriving here from the pause screen.
        if (PauseScreen.enabled)
        {
            PauseScreenAnimator.SetTrigger("Close");
        }
        // Called last, after spawning, ball firing and leftover balls have all been stopped or
        // cleared.
        GameManager.instance.ReloadGamePlay();
    }
    #endregion

    #region CharacterScreen Code...
    public void OpenCharacterScreen()
    {
        // The character list is scrolled back to its start before the screen opens.
        shop.CharacterSelectScroll.horizontalNormalizedPosition = 0;
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        CharacterScreen.enabled = true;
        Debug.Log(shop.CharacterSelectScroll.horizontalNormalizedPosition);
        CharacterScreenAnimator.SetTrigger("Open");
    }
    public void CloseCharacterScreen()
    {
        SoundManager.PlaySound(SoundManager.ButtonAudioSource, SoundManager.ButtonSound);
        CharacterScreenAnimator.SetTrigger("Close");
    }
    #endregion code
    #region AllAnimtedUi
    /// <summary>
    /// Spins the decorative icons at about 50 degrees per second around the z axis, with one icon
    /// turning the other way at 45. The shop and character icons use scaled time and stop while
    /// paused. The loop test converts the GameObject to bool, which turns false once the object is
    /// destroyed.
    /// </summary>
    IEnumerator UIAlimentAnimation()
    {
        while (gameObject)
        {
            VideoButtonOnShop.transform.Rotate(0f,  0f, 50 * Time.deltaTime);
            VideoButtonOnShop1.transform.Rotate(0f, 0f, -45 * Time.deltaTime);
            RingsOnShop.transform.Rotate( 0f , 0f , 50 * Time.deltaTime);
            RingsOnPause.transform.Rotate(0f, 0f, 50 * Time.unscaledDeltaTime);
            RingsOnGameplay.transform.Rotate(0f, 0f, 50 * Time.unscaledDeltaTime);
            RingsOnCharacterScreen.transform.Rotate(0f, 0f , 50 * Time.deltaTime);
            yield return null;
        }
    }

    /// <summary>
    /// Every two real seconds, picks one of five groups of dissolve effects and, independently, one
    /// of five groups of shine effects to play. Random.Range with integers excludes its upper
    /// bound, so cases 0 to 4 are chosen. The indices used need at least 12 MainMenuButtons and 14
    /// ShinyEffectObject entries.
    /// </summary>
    IEnumerator MainMenuButtonAnimation()
    {
        while (true)
        {
        yield return new WaitForSecondsRealtime(2f);
        switch (Random.Range(0, 5))
        {
            case 0:
                MainMenuButtons[0].play = true;
                MainMenuButtons[1].play = true;
                MainMenuButtons[5].play = true;
                MainMenuButtons[6].play = true;
                break;
            case 1:
                MainMenuButtons[2].play = true;
                MainMenuButtons[7].play = true;
                MainMenuButtons[10].play = true;
                break;
            case 2:
                MainMenuButtons[3].play = true;
                MainMenuButtons[8].play = true;
                MainMenuButtons[5].play = true;
                MainMenuButtons[6].play = true;
                break;
            case 3:
                MainMenuButtons[4].play = true;
                MainMenuButtons[9].play = true;
                MainMenuButtons[7].play = true;
                break;
            case 4:
                MainMenuButtons[11].play = true;
                break;
        }

        switch (Random.Range(0, 5))
        {
            case 0:
                    ShinyEffectObject[0].play = true;
                    ShinyEffectObject[5].play = true;
                    ShinyEffectObject[9].play = true;
                    ShinyEffectObject[12].play = true;
                break;
            case 1:
                    ShinyEffectObject[1].play = true;
                    ShinyEffectObject[6].play = true;
                    ShinyEffectObject[10].play = true;
                    ShinyEffectObject[13].play = true;
                break;
            case 2:
                    ShinyEffectObject[2].play = true;
                    ShinyEffectObject[7].play = true;
                ShinyEffectObject[11].play = true;
                break;
            case 3:
                    ShinyEffectObject[3].play = true;
                    ShinyEffectObject[8].play = true;
                    ShinyEffectObject[12].play = true;
                break;
            case 4:
                    ShinyEffectObject[4].play = true;
                    ShinyEffectObject[9].play = true;
                    ShinyEffectObject[13].play = true;
                break;
        }
       
        }
    }
    #endregion
}
