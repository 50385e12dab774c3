using UnityEngine;
using Spine.Unity;

/// <summary>
/// The player's platform, with its Spine skeleton.
/// </summary>
public class PlatformSlider : MonoBehaviour
{
    public SkeletonAnimation SliderPlatformSpine;
}
