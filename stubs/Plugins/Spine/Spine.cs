// Stand-in for the Spine runtime plug-in (spine-csharp and spine-unity): AnimationState, Event,
// SkeletonRenderer, SkeletonAnimation, SkeletonDataAsset. Nothing is drawn or played: the state keeps
// the animation it is given and raises no animation event. Not Spine's code.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        // Nothing plays, so no animation event is ever raised.
#pragma warning disable 0067
        public event EventDelegate Event;
#pragma warning restore 0067

        private string mAnimationName;
        private bool mLoop;

        /// <summary>
        /// Records the animation and loop; nothing plays.
        /// </summary>
        internal void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            mAnimationName = animationName;
            mLoop = loop;
        }

        public override string ToString()
        {
            return (mAnimationName ?? string.Empty) + (mLoop ? " (loop)" : string.Empty);
        }
    }

    /// <summary>
    /// A named event of an animation; ToString gives its name.
    /// </summary>
    public class Event
    {
        private readonly string mName;

        public Event(string name)
        {
            mName = name;
        }

        public override string ToString()
        {
            return mName;
        }
    }
}

namespace Spine.Unity
{
    // Some callers import Spine.Unity while others use the skeleton types unqualified, as older
    // spine-unity had them: the types are global, and this holder makes the namespace exist.
    internal static class NamespaceHolder
    {
    }
}

/// <summary>
/// Skeleton data: a blank placeholder asset.
/// </summary>
public class SkeletonDataAsset : ScriptableObject
{
}

public class SkeletonRenderer : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;

    /// <summary>
    /// There is no skeleton to rebuild.
    /// </summary>
    public virtual void Reset()
    {
    }
}

public class SkeletonAnimation : SkeletonRenderer
{
    public bool loop;

    /// <summary>
    /// The project's own addition: the animation ignores the battle speed.
    /// </summary>
    public bool IgnoreBattleSpeed;

    private readonly Spine.AnimationState mState = new Spine.AnimationState();
    [SerializeField]
    private string mAnimationName;

    public Spine.AnimationState state
    {
        get { return mState; }
    }

    /// <summary>
    /// Setting it sets the animation on track 0 with the current loop.
    /// </summary>
    public string AnimationName
    {
        get { return mAnimationName; }
        set
        {
            mAnimationName = value;
            mState.SetAnimation(0, value, loop);
        }
    }
}
