using UnityEngine;

/// <summary>
/// Fires the mini balls.
/// </summary>
public class BallGenerate : MonoBehaviour
{
    public static BallGenerate instance = null;
    public Coroutine ThreeBallCoroutine;

    void Awake()
    {
        instance = this;
    }

    // Fires one mini ball; it has no art yet, so it is a blank object.
    public void FireMiniBall()
    {
        GameObject ball = new GameObject("MiniBall");
        ball.transform.SetParent(GameManager.instance.BallParent.transform);
    }
}
