using UnityEngine;

/// <summary>
/// Base of every window. Unity's messages are turned into the virtual hooks the windows override
/// (OnAwake, OnStart, DoEnable, DoDisable, DoUpdate, doDestroy), and every button of the window
/// is routed to buttonEventBase, where the window switches on the button's object name.
/// A window that declares its own Awake, OnEnable, ... hides the one here, as Unity calls only
/// the most derived message method; PackWindow and EquipDetailWindow call base.Start() for that
/// reason. The buttons are therefore wired in Awake and, failing that, when UIManager opens the
/// window (OnWindowOpened).
/// </summary>
public class WindowBase : MonoBehaviour
{
    /// <summary>
    /// Set on the window's prefab: a dialog opens over the current window instead of replacing it
    /// (UIManager keeps dialogs apart from the window stack).
    /// </summary>
    public bool isDialogWindow;

    private bool m_isDestroyed;
    private bool m_buttonsWired;

    /// <summary>
    /// True once the window object has been destroyed.
    /// </summary>
    public bool IsDestoryed
    {
        get { return m_isDestroyed || this == null; }
    }

    private void Awake()
    {
        WireButtons();
        OnAwake();
    }

    public virtual void Start()
    {
        OnStart();
    }

    private void OnEnable()
    {
        DoEnable();
    }

    private void OnDisable()
    {
        DoDisable();
    }

    private void Update()
    {
        DoUpdate();
    }

    private void OnDestroy()
    {
        m_isDestroyed = true;
        doDestroy();
    }

    public virtual void OnAwake()
    {
    }

    public virtual void OnStart()
    {
    }

    protected virtual void DoEnable()
    {
    }

    public virtual void DoDisable()
    {
    }

    public virtual void DoUpdate()
    {
    }

    public virtual void doDestroy()
    {
    }

    /// <summary>
    /// Called for every button of the window; windows switch on go.name.
    /// </summary>
    public virtual void buttonEventBase(GameObject go)
    {
    }

    /// <summary>
    /// UIManager calls this right after it has created the window.
    /// </summary>
    public virtual void OnWindowOpened()
    {
        WireButtons();
    }

    /// <summary>
    /// Shows the window again when it comes back to the top of the window stack.
    /// </summary>
    public void restoreWindow()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hooks every UIButton that the window holds at this point, hidden ones included, to
    /// buttonEventBase through its UIEventListener. Buttons created later (list items) are not
    /// wired: they handle their own clicks. Runs once per window.
    /// </summary>
    private void WireButtons()
    {
        if (m_buttonsWired)
        {
            return;
        }
        m_buttonsWired = true;

        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < buttons.Length; i++)
        {
            // The delegate acts for the button it is wired for, wherever it is copied to (the
            // guide's copy of a forced button runs the real button's action).
            GameObject button = buttons[i].gameObject;
            UIEventListener.Get(button).onClick += delegate { OnButtonClick(button); };
        }
    }

    /// <summary>
    /// A button whose UIButton.onClick already holds handlers (added with EventDelegate.Add by a
    /// panel of the window) is handled there, so buttonEventBase is not called for it as well.
    /// </summary>
    private void OnButtonClick(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && button.onClick != null && button.onClick.Count > 0)
        {
            return;
        }
        buttonEventBase(go);
    }
}

namespace R2
{
    /// <summary>
    /// Callback UIManager runs with a window it has just opened.
    /// </summary>
    public delegate void CallBack<T>(T arg);

    /// <summary>
    /// Marks a button object that a window keeps a reference to (MainWindow's nav buttons).
    /// </summary>
    public class ButtonBase : MonoBehaviour
    {
    }
}
