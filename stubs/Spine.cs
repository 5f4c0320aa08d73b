// Stand-in for the Spine runtime's SkeletonAnimation: it records the animation set on each track.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        readonly Dictionary<int, string> tracks = new Dictionary<int, string>();
        public void SetAnimation(int trackIndex, string animationName, bool loop) => tracks[trackIndex] = animationName;
        public string GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out string name) ? name : null;
    }

    public class Skeleton
    {
        public void SetToSetupPose() { }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public AnimationState state = new AnimationState();
        public Skeleton skeleton = new Skeleton();
        internal override void Cloned() { state = new AnimationState(); skeleton = new Skeleton(); }
    }
}
