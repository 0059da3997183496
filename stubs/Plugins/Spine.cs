// Stands in for the Spine runtime's SkeletonGraphic (Spine.Unity): plays nothing, remembers the animation set.
namespace Spine
{
    public class AnimationState
    {
        /// <summary>Name of the animation last set (stand-in only).</summary>
        public string CurrentName { get; private set; }

        public void SetAnimation(int trackIndex, string animationName, bool loop) => CurrentName = animationName;
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.Graphic
    {
        public AnimationState AnimationState { get; } = new AnimationState();
    }
}
