using System;
using System.Collections.Generic;
using UnityEngine;
using OBRANOR.Config;

/// <summary>
/// The effects playing on one actor (hurt effects of skills). An effect is the prefab
/// "Prefabs/Effects/&lt;R2CfgEffect.effectName&gt;.prefab" placed on the actor's layer at the bone
/// named by hangType plus the configured offset; it lasts EffectTime (scaled by the battle speed),
/// then it is destroyed and its callback runs. The timing does not depend on the art: an effect
/// whose prefab or config row is missing still ends and calls back on time.
/// </summary>
public class EffectContainer
{
    private const float EffectTime = 1f;

    private class Effect
    {
        public R2CfgEffect Config;
        public bool Follow;
        public GameObject Go;
        public float Time;
        public Action OnFinished;
    }

    private XActor m_owner;
    private List<Effect> m_effects = new List<Effect>();

    public EffectContainer(XActor owner)
    {
        m_owner = owner;
    }

    /// <summary>
    /// follow keeps the effect on the actor while it moves; otherwise it stays where it started.
    /// onFinished may be null.
    /// </summary>
    public void PlayEffect(int effectId, bool follow, Action onFinished)
    {
        Effect effect = new Effect();
        effect.Config = R2ConfigBase<int, R2CfgEffect>.dataMap.Get(effectId);
        effect.Follow = follow;
        effect.OnFinished = onFinished;
        m_effects.Add(effect);

        if (effect.Config == null || string.IsNullOrEmpty(effect.Config.effectName))
        {
            return;
        }
        AssetCacheMgr.Instance.LoadInstance("Prefabs/Effects/" + effect.Config.effectName + ".prefab", (GameObject go) =>
        {
            if (go == null)
            {
                return;
            }
            // The effect may have ended (or the actor been cleared) while the prefab loaded.
            if (!m_effects.Contains(effect) || m_owner == null)
            {
                UnityEngine.Object.Destroy(go);
                return;
            }
            effect.Go = go;
            go.transform.parent = m_owner.ActorTransform.parent;
            go.transform.localScale = Vector3.one;
            Place(effect);
        });
    }

    /// <summary>
    /// Called by the owner every frame with the battle-scaled frame time.
    /// </summary>
    public void Update(float deltaTime)
    {
        for (int i = 0; i < m_effects.Count; i++)
        {
            Effect effect = m_effects[i];
            effect.Time += deltaTime;
            if (effect.Time >= EffectTime)
            {
                m_effects.RemoveAt(i--);
                if (effect.Go != null)
                {
                    UnityEngine.Object.Destroy(effect.Go);
                }
                if (effect.OnFinished != null)
                {
                    effect.OnFinished();
                }
            }
            else if (effect.Follow && effect.Go != null)
            {
                Place(effect);
            }
        }
    }

    /// <summary>
    /// Drops every effect at once, without callbacks (the actor is hidden or reused).
    /// </summary>
    public void Clear()
    {
        foreach (Effect effect in m_effects)
        {
            if (effect.Go != null)
            {
                UnityEngine.Object.Destroy(effect.Go);
            }
        }
        m_effects.Clear();
    }

    /// <summary>
    /// position is the x, y offset from the bone; flipX 1 mirrors it, and the effect, with a
    /// flipped actor.
    /// </summary>
    private void Place(Effect effect)
    {
        R2CfgEffect config = effect.Config;
        Vector3 offset = Vector3.zero;
        if (config.position != null && config.position.Count >= 2)
        {
            offset = new Vector3(config.position[0], config.position[1], 0);
        }
        bool mirror = config.flipX == 1 && m_owner.FlipX;
        if (mirror)
        {
            offset.x = -offset.x;
        }
        Transform tf = effect.Go.transform;
        tf.localPosition = m_owner.ActorTransform.localPosition + m_owner.GetBonePositionWithFlipX(config.hangType) + offset;
        Vector3 scale = tf.localScale;
        scale.x = mirror ? -Math.Abs(scale.x) : Math.Abs(scale.x);
        tf.localScale = scale;
    }
}
