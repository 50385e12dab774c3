using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the gameplay objects that the menu reaches, and runs myDelegate every frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;
    public GameObject PlatformSlider, TapToPlay, BallParent, TempBallParent;
    // The game-over screen's continue button.
    public GameObject ContinueButtonObject;
    [HideInInspector]
    public int Score;

    public delegate void MyDelegate();
    public MyDelegate myDelegate;
    Vector3 platformScale;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        platformScale = PlatformSlider.transform.localScale;
    }

    void Update()
    {
        if (myDelegate != null)
        {
            myDelegate();
        }
    }

    // Puts the platform back to its start scale, once.
    public void UnScaleplatform()
    {
        PlatformSlider.transform.localScale = platformScale;
        myDelegate -= UnScaleplatform;
    }

    // Offers the continue button for a few seconds of real time, which a pause does not stop.
    public IEnumerator ContinueButton()
    {
        ContinueButtonObject.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        ContinueButtonObject.SetActive(false);
    }

    // Makes the round ready to start again.
    public void ReloadGamePlay()
    {
        Score = 0;
        TapToPlay.SetActive(true);
        UIScreenManagement.gameoverflag = false;
    }
}
