// Stand-in for the Spine runtime's SkeletonAnimation: it records the animation entry set on each track.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        /// <summary>Each call starts the animation anew: a new entry on the track.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            tracks[trackIndex] = new TrackEntry { Animation = new Animation { Name = animationName } };
        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
    }

    public class Animation
    {
        public string Name { get; internal set; }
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
