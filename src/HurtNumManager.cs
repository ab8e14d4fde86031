/*
 * Routes floating damage and heal numbers to the actor. It also keeps a stack of number objects
 * for reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using OBRANOR.Config;

public class HurtNumManager : Singleton<HurtNumManager>
{
    private Stack<GameObject> pool = new Stack<GameObject>();

    public void ShowHurtNum(XActor actor, HurtType type, int num)
    {
        actor.AddHurtNum(type, num);
    }

    /// <summary>
    /// Matches the HurtNumTips.OnFinished signature, so it can serve as its callBack. The finished
    /// number is deactivated and pushed back for reuse.
    /// </summary>
    void onFinished(GameObject obj)
    {
        NGUITools.SetActive(obj, false);
        pool.Push(obj);
    }

    // 获取对象
    GameObject getGameObject()
    {
        GameObject hurtGo;


        // A pooled object is reused first. If none is available, a "HurtNumTips" object is fetched
        // from the shared GameObjectPool.
        if (pool.Count > 0)
        {
            hurtGo = pool.Pop();
        }
        else
        {
            hurtGo = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("HurtNumTips");
        }

        return hurtGo;
    }
}
