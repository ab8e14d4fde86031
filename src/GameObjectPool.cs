/*
 * Keeps a pool of reusable GameObjects keyed by name. Each name has an optional inactive template,
 * an optional init callback and a queue of spare instances. GetOrCreateGameObject reuses a queued
 * instance or builds a new one from the template and then runs the callback. RecycleGameObject
 * deactivates an instance and queues it under its name, so that name must match the registered
 * key.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : Singleton<GameObjectPool>
{
    public delegate void InitCallback(GameObject go);
    private Dictionary<string, GameObjectPoolItem> m_gameobjectPool = new Dictionary<string, GameObjectPoolItem>();

    public class GameObjectName
    {
        public const string ACTOR = "Actor";
    }

    private class GameObjectPoolItem
    {
        public GameObject Item;
        public InitCallback Action;
        public Queue<GameObject> Pool = new Queue<GameObject>();
    }

    public void RegisterTransform(Transform tf, InitCallback action = null)
    {
        RegisterGameObjectByName(tf.name, tf.gameObject, action);
    }

    public void RegisterInitCallback(string name, InitCallback action)
    {
        RegisterGameObjectByName(name, null, action);
    }

    /// <summary>
    /// The first registration wins: a duplicate name is logged and ignored. A template is
    /// deactivated so the original stays hidden and only its clones appear.
    /// </summary>
    public void RegisterGameObjectByName(string name, GameObject go, InitCallback action)
    {
        if (!m_gameobjectPool.ContainsKey(name))
        {
            if(go != null) go.SetActive(false);
            GameObjectPoolItem item = new GameObjectPoolItem();
            item.Item = go;
            item.Action = action;
            m_gameobjectPool.Add(name, item);
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("gameobject {0} already exists.", name);
        }
    }

    public GameObject GetOrCreateGameObject(string name)
    {
        GameObject go;
        if (m_gameobjectPool.ContainsKey(name))
        {
            GameObjectPoolItem item = m_gameobjectPool[name];

            if (item.Pool.Count > 0)
            {
                go = item.Pool.Dequeue();
            }
            else
            {
                // With no template, a bare GameObject with the key as its name is created.
                if (item.Item == null)//for grid or line
                {
                    go = new GameObject(name);
                }
                else 
                {
                    go = UnityEngine.Object.Instantiate(item.Item) as GameObject;
                    // Clones keep the template's name, layer, parent and scale. Keeping the name
                    // is what lets RecycleGameObject file them back under the same key.
                    go.name = item.Item.name;
                    go.layer = item.Item.layer;
                    go.transform.parent = item.Item.transform.parent;
                    go.transform.localScale = item.Item.transform.localScale;
                }

                // The init callback runs only for newly built instances, so set-up it performs is
                // not repeated when an instance is reused.
                if (item.Action != null)
                {
                    item.Action(go);
                }
            }
            go.SetActive(true);
        }
        else
        {
            // An unknown name is logged and gets a bare GameObject, which comes with no template
            // or callback.
            UnityEngine.Debug.LogErrorFormat("gameobject {0} does not exist.", name);
            go = new GameObject();
            go.name = name;
        }

        return go;
    }

    public void RecycleGameObject(GameObject go)
    {
        RecycleGameObjectByName(go.name, go);
    }

    public void RecycleGameObjectByName(string name, GameObject go)
    {
        if (m_gameobjectPool.ContainsKey(name))
        {
            GameObjectPoolItem item = m_gameobjectPool[name];
            // An instance under an unregistered name is logged and left active, outside any queue.
            go.SetActive(false);
            item.Pool.Enqueue(go);
        }
        else
        {
            UnityEngine.Debug.LogErrorFormat("gameobject {0} does not exist.", name);
        }
    }

    public void RemoveGameObjectByName(string name)
    {
        if (m_gameobjectPool.ContainsKey(name))
        {
            m_gameobjectPool.Remove(name);
        }
    }
}
