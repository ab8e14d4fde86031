using UnityEngine;

/// <summary>
/// Marks a feature button that can show a highlight effect for its module; registers itself with
/// the manager for its lifetime.
/// </summary>
public class FuncTips : MonoBehaviour
{
    /// <summary>
    /// 功能模块
    /// </summary>
    public funcEnum func;

    /// <summary>
    /// 特效
    /// </summary>
    public GameObject tipsEff;

    void Awake()
    {
        // Needs a FuncTipsManger in the scene, since Instance is only found, never created.
        FuncTipsManger.Instance.Add(this);
    }

    void OnDestroy()
    {
        FuncTipsManger.Instance.Delete(this);
    }

    /// <summary>
    /// 特效开关
    /// </summary>
    /// <param name="Enable"></param>
    public void EnableTipsEff(bool Enable)
    {
        tipsEff.SetActive(Enable);
    }
}
