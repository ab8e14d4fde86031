// Stand-in for the NGUI plug-in: UITweener, TweenPosition, TweenScale, TweenAlpha, TypewriterEffect.
// Nothing is animated: a playing tween holds its value until its delay and duration have passed
// (game time), then takes its end value and calls back; a typewriter ends on its next frame. Not
// NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>
    /// The tweener whose onFinished is running.
    /// </summary>
    public static UITweener current;

    public float duration = 1f;
    public float delay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mForward = true;
    private float mElapsed;

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    /// <summary>
    /// Puts the value back to where the tween starts.
    /// </summary>
    public void ResetToBeginning()
    {
        mElapsed = 0f;
        Sample(mForward ? 0f : 1f);
    }

    /// <summary>
    /// An enabled tween ends once delay + duration seconds have passed: it takes its end value,
    /// turns itself off and runs onFinished.
    /// </summary>
    protected void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed < delay + duration)
        {
            return;
        }
        mElapsed = 0f;
        Sample(mForward ? 1f : 0f);
        enabled = false;
        UITweener before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = before;
        }
    }

    /// <summary>
    /// Sets the tweened value: factor 0 is the start (from), 1 the end (to).
    /// </summary>
    protected abstract void Sample(float factor);

    /// <summary>
    /// Gets or adds the tweener on go and plays it forward from the current value.
    /// </summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
        {
            tween = go.AddComponent<T>();
        }
        tween.duration = duration;
        tween.Play(true);
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        if (duration <= 0f)
        {
            tween.Sample(1f);
            tween.enabled = false;
        }
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float factor)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            Color c = widget.color;
            c.a = from + (to - from) * factor;
            widget.color = c;
        }
    }
}

/// <summary>
/// Types a label's text: here the whole text is there at once, and typing ends on the next frame.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mActive;

    public bool isActive
    {
        get { return mActive; }
    }

    public void ResetToBeginning()
    {
        mActive = true;
    }

    /// <summary>
    /// Ends the typing at once and runs onFinished.
    /// </summary>
    public void Finish()
    {
        if (!mActive)
        {
            return;
        }
        mActive = false;
        EventDelegate.Execute(onFinished);
    }

    private void OnEnable()
    {
        mActive = true;
    }

    private void Update()
    {
        Finish();
    }
}
