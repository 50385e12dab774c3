// Stand-in for Spine's Unity runtime: only the members that the game's scripts call.
namespace Spine
{
    public class AnimationState
    {
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            UnityEngine.Debug.Log("Spine animation " + animationName + " on track " + trackIndex + (loop ? ", looping" : ", once"));
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.Behaviour
    {
        public AnimationState AnimationState = new AnimationState();
    }
}

// The game's scripts name this namespace and use nothing in it.
namespace Spine.Unity.Examples
{
}
