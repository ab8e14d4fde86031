/*
 * Keeps an on/off state and the registered FuncTips for each funcEnum value, and switches their
 * effect objects when the ShowFuncTips event fires. The event may arrive before any tip registers:
 * its state is kept in a new entry and applied when Add later registers a tip for that value.
 * Instance searches the scene while none has been found.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuncTipsManger : MonoBehaviour
{
    private static FuncTipsManger instance;
    private Dictionary<funcEnum, FuncTipsList> funcDic = new Dictionary<funcEnum, FuncTipsList>();

    public static FuncTipsManger Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<FuncTipsManger>();

            return instance;
        }
    }

    void Awake()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShowFuncTips, Show);
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ShowFuncTips, Show);
    }

    /// <summary>
    /// par[0] must hold a funcEnum and par[1] a bool. The stored state is replaced and pushed to
    /// every tip registered for that value.
    /// </summary>
    void Show(params object[] par)
    {
        funcEnum func = (funcEnum)par[0];
        bool bShow = (bool)par[1];
        FuncTipsList tipsList;
        if (funcDic.TryGetValue(func, out tipsList))
        {
            tipsList.EffEnable = bShow;
            for (int i = 0; i < tipsList.TipsList.Count; i++)
            {
                tipsList.TipsList[i].EnableTipsEff(tipsList.EffEnable);
            }
        }
        else
        {
            tipsList = new FuncTipsList()
            {
                EffEnable = bShow
            };
            funcDic.Add(func, tipsList);
        }
    }

    /// <summary>
    /// A tip with no entry yet starts with its effect off. Otherwise it gets the stored state, and
    /// adding the same tip again changes nothing.
    /// </summary>
    public void Add(FuncTips func)
    {
        FuncTipsList tipsList;
        if (funcDic.TryGetValue(func.func, out tipsList))
        {
            //列表中包含
            if (tipsList.TipsList.R2Container(c => c == func))
            { return; }

            tipsList.TipsList.Add(func);
            func.EnableTipsEff(tipsList.EffEnable);
        }
        else
        {
            //列表不包含
            tipsList = new FuncTipsList();
            tipsList.TipsList.Add(func);
            funcDic.Add(func.func, tipsList);
            func.EnableTipsEff(false);
        }
    }

    /// <summary>
    /// The entry and its stored state stay after removal.
    /// </summary>
    public void Delete(FuncTips func)
    {
        FuncTipsList tipsList;
        if (funcDic.TryGetValue(func.func, out tipsList))
        {
            tipsList.TipsList.Remove(func);
        }
    }
}

/// <summary>
/// 功能提示列表内容
/// </summary>
public class FuncTipsList
{
    public bool EffEnable;
    public List<FuncTips> TipsList = new List<FuncTips>();
}
