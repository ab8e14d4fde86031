/*
 * Shows one step of the tutorial guide using the step config GuideManager returns. UpdateInfo runs
 * on every enable: it clears other dialog windows and sets the mask, the dialog or function-open
 * panel and their offsets. CreatBtn then looks up the step's target button inside the step's
 * window. Forced steps (GuideType 1) place a clone of that button above the mask that forwards
 * clicks to the original; other steps attach a flash effect to the real button. A click reaches
 * OnClickEnd, which removes this window and, in the removal callback, strips the flash effect and
 * ends the current step; a missing step, window or button makes the guide window remove itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.R2Core;
using UnityEngine.Events;

public class GuideWindow : WindowBase
{
    private bool bForce;
    private Transform _Root;
    private GameObject _MaskLayer;
    public GameObject button;
    /// <summary>
    /// Current step config, set by UpdateInfo and read by the button and end methods, which expect
    /// it to be set already.
    /// </summary>
    private OBRANOR.Config.R2CfgGuideSteps _StepInfo;

    //上传位置
    List<Vector2> _fireWorksPos = new List<Vector2>();

    /// <summary>
    /// 初始化引导窗口
    /// </summary>
    void Awake()
    {
        _Root = transform;
        _MaskLayer = _Root.Find("MaskLayer").gameObject;

        // Local offsets under FunctionOpen. CreateFireworks spawns one effect per entry, so adding
        // entries adds fireworks.
        _fireWorksPos.Add(new Vector2(-150.0f, 100.0f));
        _fireWorksPos.Add(new Vector2(0f, -129.0f));
        _fireWorksPos.Add(new Vector2(236.0f, 10.0f));
    }

    // Use this for initialization
    void OnEnable()
    {
        // UpdateInfo reads whatever step GuideManager reports as current each time this window is
        // enabled.
        UpdateInfo();
    }

    /// <summary>
    /// 引导关闭回调函数
    /// </summary>
    void OnDisable()
    {

    }

    /// <summary>
    /// 清除窗口回调函数
    /// </summary>
    public override void doDestroy()
    {
        base.doDestroy();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {

        }
    }

    /// <summary>
    /// 修改引导内容
    /// </summary>
    public void UpdateInfo()
    {
        // A null step means no guide is active; the else branch then removes this window.
        _StepInfo = GuideManager.Instance.GetCurentStepInfo();
        if (_StepInfo != null)
        {
            UIManager.Instance.clearOtherDialoagWindow((UIManager.WindowID)_StepInfo.WindowID);

            if (_StepInfo.GuideType == 1)
            {
                //强制引导时, 屏蔽层显示
                U3DUtils.SetActive(_Root, "MaskLayer", true);
            }
            else
            {
                U3DUtils.SetActive(_Root, "MaskLayer", false);
            }

            // ShieldType overrides the mask set just above. Type 1 hides the mask and shows
            // BattleMask instead; type 2 forces the mask on and replaces DialogBG with the
            // FunctionOpen panel and its fireworks.
            if (_StepInfo.ShieldType == 1)
            {
                U3DUtils.SetActive(_Root, "MaskLayer", false);
                U3DUtils.SetActive(_Root, "BattleMask", true);
            }
            else if (_StepInfo.ShieldType == 2)
            {
                U3DUtils.SetActive(_Root, "MaskLayer", true);
                U3DUtils.SetActive(_Root, "DialogBG", false);

                U3DUtils.SetActive(_Root, "FunctionOpen", true);
                Transform _functionOpen = _Root.Find("FunctionOpen");

                // The fireworks run as a coroutine on this component, so they stop if this object
                // is disabled or destroyed.
                StartCoroutine(CreateFireworks(_functionOpen));
            }

            if (!string.IsNullOrEmpty(_StepInfo.TipsText))
            {
                string tips = LanguageRead.TextById(_StepInfo.TipsText);
                // Tip text goes to FunctionOpen/Label for ShieldType 2 and to DialogBG/tips
                // otherwise; without tip text the dialog box is hidden.
                if (_StepInfo.ShieldType == 2)
                {
                    //开启功能界面
                    U3DUtils.ChangeLabelTex(_Root, "FunctionOpen/Label", tips);
                    U3DUtils.ChangeLabelColor(_Root, "FunctionOpen/Label", new Color(80/255.0f, 32/255.0f, 5/255.0f));

                    GameObject _close = _Root.Find("FunctionOpen/Close").gameObject;
                    // Removing before adding keeps a single OnClickEnd on the close button even if
                    // UpdateInfo runs again.
                    UIEventListener.Get(_close).onClick -= OnClickEnd;
                    UIEventListener.Get(_close).onClick += OnClickEnd;
                }
                else
                {
                    U3DUtils.ChangeLabelTex(_Root, "DialogBG/tips", tips);
                }
            }
            else
            {
                U3DUtils.SetActive(_Root, "DialogBG", false);
            }

            // PhotoPos 1 moves the portrait 550 units right in world space and mirrors it.
            if (_StepInfo.PhotoPos == 1)
            {
                GameObject _Photo = _Root.Find("DialogBG/Photo").gameObject;
                _Photo.transform.position += new Vector3(550, 0, 0);

                UISprite sprite = _Photo.GetComponent<UISprite>();
                sprite.flip = UIBasicSprite.Flip.Horizontally;
            }

            // DialogPos is added to the current local y of whichever panel is in use. DialogPos
            // -120 lowers FunctionOpen (ShieldType 2) or DialogBG by 120.
            if (_StepInfo.DialogPos != 0)
            {
                GameObject target = null;
                if (_StepInfo.ShieldType == 2)
                {
                    target = _Root.Find("FunctionOpen").gameObject;
                }
                else
                {
                    target = _Root.Find("DialogBG").gameObject;
                }
                target.transform.localPosition += new Vector3(0, _StepInfo.DialogPos, 0);
            }
            // Called for every valid step; an empty ForceBtn leaves the step without a highlighted
            // button.
            this.CreatBtn();
        }
        else
        {
            UIManager.Instance.removeWindow(this);
        }
    }

    void RemoveWindow()
    {
        UIManager.Instance.removeWindowByName("GuideWindow");
    }
    /// <summary>
    /// 根据ForceBtn 增加功能按钮按钮生成位置
    /// </summary>
    public void CreatBtn()
    {
        string btnID = _StepInfo.ForceBtn;

        if (!string.IsNullOrEmpty(btnID))
        {
            string btnIDPath = GuideManager.Instance.GetBtnPath(btnID);
            // The button path is resolved inside the step's own window; a missing window or button
            // closes the guide window after a log line.
            Transform winBody = UIManager.Instance.getWindowByID((UIManager.WindowID)_StepInfo.WindowID);

            if (winBody == null)
            {
                Debug.Log("######## cant find guide WindowID :" + (UIManager.WindowID)_StepInfo.WindowID + "  ################");
                UIManager.Instance.removeWindowByName("GuideWindow");
                return;
            }

            Transform buttonTrans = winBody.Find(btnIDPath);
            button = buttonTrans != null ? buttonTrans.gameObject : null;
            if (button != null)
            {
                if (_StepInfo.GuideType == 1)
                {
                    //强制引导
                    GameObject _TPButton = GameObject.Instantiate(button, Vector3.one, Quaternion.identity) as GameObject;
                    _TPButton.transform.parent = _Root;

                    UIForwardEvents _UIForwardEvents = _TPButton.AddComponent<UIForwardEvents>();
                    _UIForwardEvents.target = button;
                    _UIForwardEvents.onClick = true;

                    UIButton _UIButton = _TPButton.gameObject.GetComponent<UIButton>();
                    if (_UIButton != null)
                    {
                        // The clone's copied UIButton handlers are cleared so they run only once,
                        // through the original.
                        _UIButton.onClick = null;
                    }

                    UIEventListener _UIEventListener = button.GetComponent<UIEventListener>();
                    if (_UIEventListener != null)
                    {
                        // UIEventListener delegates are not serialized, so the clone gets none
                        // from Instantiate. The original's onClick is copied over, then OnClickEnd
                        // is added.
                        UIEventListener.Get(_TPButton).onClick += _UIEventListener.onClick;
                        UIEventListener.Get(_TPButton).onClick += OnClickEnd;
                    }
                    else
                    {
                        UIEventListener.Get(_TPButton).onClick += OnClickEnd;
                    }

                    _TPButton.transform.localScale = Vector3.one;

                    //先计算按钮在UIRoot下的位置, 再反算成新建窗口的坐标
                    Vector3 global = _TPButton.transform.InverseTransformPoint(winBody.position);
                    Vector3 local = TipsManager.Instance.mtran.InverseTransformPoint(button.transform.position);
                    _TPButton.transform.localPosition = global + local;

                    // Effects load asynchronously; once the prefab arrives, the click effect is
                    // parented to the clone at (-10, -10) with depth 100.
                    AssetCacheMgr.Instance.LoadResource<GameObject>("UI/Guide/ClickEffect.prefab", delegate(GameObject thePrefabObject)
                    {
                        GameObject _effect = GameObject.Instantiate(thePrefabObject);
                        _effect.name = "ClickEffect";
                        _effect.transform.parent = _TPButton.transform;
                        _effect.transform.localPosition = new Vector3(-10, -10, 0);

                        UIWidget _uiwidget = _effect.GetComponent<UIWidget>();
                        _uiwidget.depth = 100;
                    });
                }
                else
                {
                    // On an unforced step, the real button keeps its own handlers and gains
                    // OnClickEnd and a FlashEffect child, both only after the prefab has loaded.
                    AssetCacheMgr.Instance.LoadResource<GameObject>("UI/Guide/FlashEffect.prefab", delegate(GameObject thePrefabObject)
                    {
                        GameObject _effect = GameObject.Instantiate(thePrefabObject);
                        UIEventListener.Get(button.gameObject).onClick += OnClickEnd;
                        _effect.name = "FlashEffect";
                        _effect.transform.parent = button.transform;
                        _effect.transform.localPosition = Vector3.zero;

                        UIWidget _uiwidget = _effect.GetComponent<UIWidget>();
                        _uiwidget.depth = 100;
                    });
                }
            }
            else
            {
                Debug.Log("-----------------------------------  cant find  button:" + btnID + " ---------------------------------------  ");
                UIManager.Instance.removeWindowByName("GuideWindow");
            }
        }

    }

    /// <summary>
    /// 初始化烟花特效
    /// </summary>
    public void InitFireworks(Transform trs, int index)
    {
        // index selects the offset in _fireWorksPos, so it must be below its count. When the
        // effect has SpriteAnimationExpand, the end of the animation hides the effect.
        AssetCacheMgr.Instance.LoadResource<GameObject>("UI/Guide/FireworkEffect.prefab", delegate(GameObject thePrefabObject)
        {
            GameObject _effect = GameObject.Instantiate(thePrefabObject);
            _effect.transform.parent = trs;
            _effect.name = "FireworkEffect";

            Vector2 pos = _fireWorksPos[index];
            _effect.transform.localPosition = new Vector3(pos.x, pos.y, 0);

            UIWidget _uiwidget = _effect.GetComponent<UIWidget>();
            _uiwidget.depth = 100;

            // 特效播放完关闭
            SpriteAnimationExpand anim = _effect.GetComponent<SpriteAnimationExpand>();
            if (anim != null)
            {
                anim.m_onFinished = new SpriteAnimationExpand.AnimationFinished(AnimationFinished);
            }
        });
    }

    void AnimationFinished(GameObject obj)
    {
        U3DUtils.SetActive(obj.transform, false);
    }

    /// <summary>
    /// Spawns the first effect at once, the second 0.2 s later and each next one 0.1 s after that;
    /// with three offsets, that is at 0, 0.2 and 0.3 s.
    /// </summary>
    public IEnumerator CreateFireworks(Transform trs)
    {
        float time = 0.2f;

        for (int i = 0; i < _fireWorksPos.Count; i++)
        {
            InitFireworks(trs, i);
            yield return new WaitForSeconds(time);
            time = 0.1f;
        }
    }

    /// <summary>
    /// 结束新手引导窗口（强制）、 通过探索获得功能
    /// </summary>
    public void EndGuideWindow()
    {
        Debug.Log("-----------------------------------  Forced EndGuideWindow ---------------------------------------  ");
        // Acts only for ShieldType 1. The window is removed first, and the removal callback ends
        // the step and, for unforced steps, strips the flash effect and OnClickEnd from the
        // button.
        if (_StepInfo.ShieldType == 1)
        {
            //移除UIroot的子对象, 传回调参数
            UIManager.Instance.removeWindowByName("GuideWindow", delegate()
            {
                GuideManager.Instance.EndCurGuideStep();
                if (button != null && _StepInfo.GuideType == 0)
                {
                    Transform flashTrans = button.transform.Find("FlashEffect");

                    if (flashTrans != null)
                        GameObject.DestroyImmediate(flashTrans.gameObject);
                    UIEventListener.Get(button.gameObject).onClick -= OnClickEnd;
                }
            });
        }
    }

    /// <summary>
    /// Removes the window only for unforced steps and does not end the current step.
    /// </summary>
    public void ClearWindow()
    {
        Debug.Log("-----------------------------------  Forced EndGuideWindow ---------------------------------------  ");
        if (_StepInfo.GuideType == 0)
        {
            UIManager.Instance.removeWindow(this);
        }
    }

    /// <summary>
    /// Removes the flash effect and OnClickEnd from the real button of an unforced step, without
    /// closing the window or ending the step. The handler is removed only when the effect child is
    /// found.
    /// </summary>
    public void CleaUnforcedWindow()
    {
        Debug.Log("----------------------------------- ClearNormalGuide ---------------------------------------  ");

        if (button != null && _StepInfo.GuideType == 0)
        {
            Transform _child = button.transform.Find("FlashEffect");
            if (_child != null)
            {
                GameObject flashObj = _child.gameObject;
                GameObject.DestroyImmediate(flashObj);
                Debug.Log("----------------------------------- Destroy(buttonObj) ---------------------------------------  ");
                UIEventListener.Get(button.gameObject).onClick -= OnClickEnd;
            }
        }
    }

    /// <summary>
    /// 普通引导函数, 移除窗口, 不终止, 
    /// </summary>
    public void OnClickEnd(GameObject obj)
    {
        Debug.Log("-----------------------------------  Forced OnClick ---------------------------------------  ");

        // The cleanup and EndCurGuideStep run inside the removal callback. The flash cleanup
        // applies only to unforced steps, since forced steps attached OnClickEnd to the clone.
        UnityAction action = (() =>
        {
            if (button != null && _StepInfo.GuideType == 0)
            {
                Transform flashTrans = button.transform.Find("FlashEffect");

                if (flashTrans != null)
                    GameObject.DestroyImmediate(flashTrans.gameObject);

                UIEventListener.Get(button.gameObject).onClick -= OnClickEnd;
            }

            GuideManager.Instance.EndCurGuideStep();
        });

        UIManager.Instance.removeWindow(this, action);
    }
}
