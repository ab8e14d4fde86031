// Stand-in for the Spine runtime plug-in (spine-csharp and spine-unity): AnimationState, Event,
// SkeletonRenderer, SkeletonAnimation, SkeletonDataAsset. Nothing is drawn: the state keeps the
// animation it is given and its time, and raises the events the skeleton data names for that
// animation as its time passes them. Not Spine's code.
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        public event EventDelegate Event;

        private string mAnimationName;
        private bool mLoop;
        private float mTime;

        /// <summary>
        /// Records the animation and loop and starts its time over.
        /// </summary>
        internal void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            mAnimationName = animationName;
            mLoop = loop;
            mTime = 0;
        }

        /// <summary>
        /// Advances the animation's time by delta seconds and raises Event for each of its events
        /// in the data whose time is passed. Durations are not known, so the events fire once per
        /// start, a looping animation's too.
        /// </summary>
        internal void Update(float delta, SkeletonDataAsset data)
        {
            string name = mAnimationName;
            float last = mTime;
            mTime += delta;
            float now = mTime;
            if (data == null || data.events == null || Event == null)
            {
                return;
            }
            foreach (SkeletonDataAsset.EventKey key in data.events)
            {
                if (key.animation == name && key.time >= last && key.time < now)
                {
                    Event(this, 0, new Spine.Event(key.name));
                }
            }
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
/// Skeleton data: a placeholder asset that names just its animations' events, e.g.
/// "SkeletonDataAsset(events=[(animation=attack, name=hit_start, time=0.3)])".
/// </summary>
public class SkeletonDataAsset : ScriptableObject
{
    /// <summary>
    /// An event of an animation at its time, in seconds from the animation's start.
    /// </summary>
    [System.Serializable]
    public class EventKey
    {
        public string animation;
        public string name;
        public float time;
    }

    public EventKey[] events;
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

    /// <summary>
    /// Advances the state by the frame's time with the skeleton data's events.
    /// </summary>
    private void Update()
    {
        mState.Update(Time.deltaTime, skeletonDataAsset);
    }
}
