// Stand-in for the NGUI plug-in: UIButton, UIToggle, UIInput, UIProgressBar, UISlider,
// UIEventListener, UIForwardEvents: they react to the OnClick/OnPress messages that UICamera
// sends and run their callbacks as NGUI does. Not NGUI's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField]
    private bool mEnabled = true;
    [SerializeField]
    private string mNormalSprite;

    /// <summary>
    /// A disabled button ignores clicks.
    /// </summary>
    public bool isEnabled
    {
        get { return enabled && mEnabled; }
        set { mEnabled = value; }
    }

    /// <summary>
    /// The sprite the button shows; setting it sets the UISprite on the button's object.
    /// </summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }

    private void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIToggle : MonoBehaviour
{
    /// <summary>
    /// The toggle whose onChange is running.
    /// </summary>
    public static UIToggle current;

    private static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>
    /// Toggles that share a non-zero group keep one of them on.
    /// </summary>
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive;
    private bool mStarted;

    /// <summary>
    /// Before the toggle starts, this only records the starting state. A toggle of a group is
    /// turned off only by turning another one of its group on.
    /// </summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (group == 0 || value || !mStarted)
            {
                Set(value);
            }
        }
    }

    private void OnEnable()
    {
        list.Add(this);
    }

    private void OnDisable()
    {
        list.Remove(this);
    }

    /// <summary>
    /// As in NGUI, starting fires onChange once with the starting state.
    /// </summary>
    private void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    private void Set(bool state)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        mIsActive = state;
        // A change made while another toggle's onChange runs does not notify, as in NGUI.
        if (current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private string mValue = string.Empty;
    [SerializeField]
    private string mDefaultText;

    /// <summary>
    /// A change shows on the label and runs onChange.
    /// </summary>
    public string value
    {
        get { return mValue; }
        set
        {
            if (value == null)
            {
                value = string.Empty;
            }
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            UpdateLabel();
            UIInput before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = before;
            }
        }
    }

    /// <summary>
    /// The text the label shows while the value is empty; the label's own text until set.
    /// </summary>
    public string defaultText
    {
        get
        {
            if (mDefaultText == null)
            {
                mDefaultText = label != null ? label.text : string.Empty;
            }
            return mDefaultText;
        }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(mValue) ? defaultText : mValue;
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField]
    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Math.Clamp(value, 0f, 1f); }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    private void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    private void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }
}

/// <summary>
/// Sends the clicks it receives on to the target object.
/// </summary>
public class UIForwardEvents : MonoBehaviour
{
    public GameObject target;
    public bool onClick;

    private void OnClick()
    {
        if (onClick && target != null)
        {
            target.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
