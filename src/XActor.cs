using System.Collections.Generic;
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

/// <summary>
/// A battle actor: the component on the pooled "Actor" layout under BattleLogic's ActorLayer. It
/// shows a hero, mercenary or monster Spine model (the SkeletonAnimation on the layout, with the
/// bone points "root", "chesthit", "overheadhit" as child objects of the model), keeps HP, MP and
/// buffs, floats hurt numbers and plays its own death. Its HP bar and shadow are separate pooled
/// objects that BattleLogic ties to it when the actor is first created.
/// Nothing here waits for Spine: a one-shot action (attack, hit, a skill) goes back to idle after
/// ActionTime, and dying or being knocked away takes DieTime or FlyTime, all scaled by
/// BattleLogic.BattleSpeed.
/// </summary>
public class XActor : MonoBehaviour
{
    private const float ActionTime = 0.6f;
    private const float DieTime = 0.6f;
    private const float FlyTime = 0.5f;

    /// <summary>
    /// Units per second an actor knocked away in a rush flies back and up.
    /// </summary>
    private static readonly Vector3 FlySpeed = new Vector3(800f, 600f, 0f);

    /// <summary>
    /// INFO_ENTITY.oType values of a replayed battle's fighters; any other value (3) is a monster.
    /// </summary>
    private const byte ObjHero = 1;
    private const byte ObjMercenary = 2;

    private enum DeathState
    {
        None,
        Dying,
        Flying,
    }

    public HpMpBar HpMpBar;
    public XActorAttachment Shadow;

    /// <summary>
    /// The actor's place in the formation; moves start and end relative to it.
    /// </summary>
    public Vector3 StandardPosition;

    /// <summary>
    /// Set by the effect that hit this actor in the current skill act, so the skill's hurt effects
    /// play only on the actors it hit.
    /// </summary>
    public bool ShowHurtEffect;

    private SkeletonAnimation m_animation;
    private EffectContainer m_effectContainer;

    private string m_name = string.Empty;
    private string m_model;
    private int m_mercenaryId;
    private bool m_flipX;

    private int m_hp;
    private int m_maxHp;
    private int m_mp;
    private int m_maxMp;

    /// <summary>
    /// Buff id to rounds left.
    /// </summary>
    private Dictionary<int, int> m_buffs = new Dictionary<int, int>();

    private string m_action;
    private bool m_loop;
    private float m_actionTimer;

    private DeathState m_death = DeathState.None;
    private float m_deathTimer;

    public SkeletonAnimation Animation
    {
        get
        {
            if (m_animation == null)
            {
                m_animation = GetComponentInChildren<SkeletonAnimation>();
            }
            return m_animation;
        }
    }

    public EffectContainer EffectContainer
    {
        get
        {
            if (m_effectContainer == null)
            {
                m_effectContainer = new EffectContainer(this);
            }
            return m_effectContainer;
        }
    }

    public Transform ActorTransform
    {
        get { return transform; }
    }

    /// <summary>
    /// The name for the battle log: our side in green, the enemy (the flipped side) in red.
    /// </summary>
    public string ColorName
    {
        get { return ColorUtil.SetTextColor(m_name, m_flipX ? R2Color.red : R2Color.green); }
    }

    /// <summary>
    /// Enemies face left: the model is mirrored, the actor's own scale stays as it is.
    /// </summary>
    public bool FlipX
    {
        get { return m_flipX; }
        set
        {
            m_flipX = value;
            ApplyFlip();
        }
    }

    public int Hp
    {
        get { return m_hp; }
        set { m_hp = Clamp(value, m_maxHp); }
    }

    /// <summary>
    /// Setting the maximum fills HP up to it.
    /// </summary>
    public int MaxHp
    {
        get { return m_maxHp; }
        set
        {
            m_maxHp = value;
            m_hp = value;
        }
    }

    public int Mp
    {
        get { return m_mp; }
        set { m_mp = Clamp(value, m_maxMp); }
    }

    /// <summary>
    /// Setting the maximum fills MP up to it.
    /// </summary>
    public int MaxMp
    {
        get { return m_maxMp; }
        set
        {
            m_maxMp = value;
            m_mp = value;
        }
    }

    /// <summary>
    /// Setting it makes this actor that mercenary (R2CfgMercenary): its model and name, fresh.
    /// </summary>
    public int MercenaryId
    {
        get { return m_mercenaryId; }
        set
        {
            m_mercenaryId = value;
            R2CfgMercenary merc = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(value);
            m_name = LanguageRead.TextById(merc.lanNameID);
            LoadModel(merc.model);
            ResetState();
        }
    }

    /// <summary>
    /// Makes this actor the player's hero: the model of the career (R2CfgHero) for the sex.
    /// </summary>
    public void SetPlayer(byte career, byte sex, string name)
    {
        m_mercenaryId = 0;
        m_name = name;
        R2CfgHero hero = R2ConfigBase<int, R2CfgHero>.dataMap.Get(career);
        LoadModel(hero.model[sex]);
        ResetState();
    }

    /// <summary>
    /// Makes this actor a monster (R2CfgMonster). reset starts it fresh (alive, visible, no buffs,
    /// no action); without it only the model and name change.
    /// </summary>
    public void SetMonster(int monsterId, bool reset)
    {
        m_mercenaryId = 0;
        R2CfgMonster monster = R2ConfigBase<int, R2CfgMonster>.dataMap.Get(monsterId);
        m_name = LanguageRead.TextById(monster.lanNameID);
        LoadModel(monster.animation);
        if (reset)
        {
            ResetState();
        }
    }

    /// <summary>
    /// Makes this actor the fighter the server sent for a replayed battle (W2C_BATTLE_HEAD): a
    /// hero (career, sex and name), a mercenary or a monster (its config id in objId), with the
    /// server's HP and MP, which count as full at the start. A name sent replaces the config's.
    /// </summary>
    public void ResetByServerEntity(INFO_ENTITY entity)
    {
        if (entity.oType == ObjHero)
        {
            SetPlayer(entity.career, entity.sex, entity.name);
        }
        else if (entity.oType == ObjMercenary)
        {
            MercenaryId = entity.objId;
        }
        else
        {
            SetMonster(entity.objId, true);
        }
        if (!string.IsNullOrEmpty(entity.name))
        {
            m_name = entity.name;
        }
        MaxHp = entity.hp;
        MaxMp = entity.mp;
    }

    public void SetAction(string action, bool loop)
    {
        SetAction(action, loop, true);
    }

    /// <summary>
    /// Plays an action (ActDefine). A looping action keeps playing; a one-shot one goes back to
    /// idle after ActionTime. keepIfPlaying leaves the same looping action running instead of
    /// restarting it; a one-shot action always starts over.
    /// </summary>
    public void SetAction(string action, bool loop, bool keepIfPlaying)
    {
        if (m_death != DeathState.None)
        {
            return;
        }
        if (keepIfPlaying && loop && m_loop && m_action == action)
        {
            return;
        }
        m_action = action;
        m_loop = loop;
        m_actionTimer = 0f;
        PlayAnimation();
    }

    /// <summary>
    /// Takes the actor off the screen with its bar, shadow and effects; it stays in the lists
    /// until the scene clears them and returns it to the pool.
    /// </summary>
    public void Hide()
    {
        EffectContainer.Clear();
        if (HpMpBar != null)
        {
            HpMpBar.gameObject.SetActive(false);
        }
        if (Shadow != null)
        {
            Shadow.gameObject.SetActive(false);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// An enemy killed in the idle battle: it plays its death, drops loot that flies to the hero,
    /// and is hidden after DieTime.
    /// </summary>
    public void DieWithReward()
    {
        if (m_death != DeathState.None)
        {
            return;
        }
        m_action = ActDefine.Die;
        m_loop = false;
        PlayAnimation();
        m_death = DeathState.Dying;
        m_deathTimer = 0f;

        BattleLogic logic = BattleLogic.Instance;
        if (logic != null && logic.SceneMgr != null && logic.SceneMgr.TeamList.ContainsKey(1))
        {
            logic.CopyABC(transform.localPosition);
        }
    }

    /// <summary>
    /// An enemy run over in a rush: it is knocked back and up for FlyTime, then hidden and
    /// returned to the pool, since the rush no longer lists it.
    /// </summary>
    public void DieWithFlying()
    {
        if (m_death == DeathState.Flying)
        {
            return;
        }
        m_action = ActDefine.Hit;
        m_loop = false;
        PlayAnimation();
        m_death = DeathState.Flying;
        m_deathTimer = 0f;
        if (!gameObject.activeInHierarchy)
        {
            FinishFlying();
        }
    }

    public void AddBuff(int buffId, short round)
    {
        m_buffs[buffId] = round;
    }

    public void DelBuff(int buffId)
    {
        m_buffs.Remove(buffId);
    }

    /// <summary>
    /// One of the actor's actions has passed: every buff loses a round, and spent ones end.
    /// </summary>
    public void TickAllBuff()
    {
        List<int> ids = new List<int>(m_buffs.Keys);
        foreach (int id in ids)
        {
            int left = m_buffs[id] - 1;
            if (left <= 0)
            {
                m_buffs.Remove(id);
            }
            else
            {
                m_buffs[id] = left;
            }
        }
    }

    /// <summary>
    /// Floats a number (or the type's name) over the actor from the "HurtNumTips" pool.
    /// </summary>
    public void AddHurtNum(HurtType type, int num)
    {
        GameObject go = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("HurtNumTips");
        HurtNumTips tips = go.GetComponent<HurtNumTips>();
        if (tips == null)
        {
            return;
        }
        tips.callBack = RecycleHurtNum;
        tips.ShowHurtNum(this, type, num);
    }

    /// <summary>
    /// Where a bone point of the model is, from the actor's position, in the units of the layer
    /// the actor stands on (with the model's mirroring and the actor's scale). A bone the model
    /// lacks is at the actor's position.
    /// </summary>
    public Vector3 GetBonePositionWithFlipX(string bone)
    {
        Transform model = Animation != null ? Animation.transform : transform;
        Vector3 position = Vector3.zero;
        Transform point = FindBone(model, bone);
        if (point != null)
        {
            // Walks up from the bone point to the actor, applying each parent's scale and offset.
            position = point.localPosition;
            Transform parent = point.parent;
            while (parent != null && parent != transform)
            {
                position = parent.localPosition + Scale(parent.localScale, position);
                parent = parent.parent;
            }
        }
        return Scale(transform.localScale, position);
    }

    void OnEnable()
    {
        if (HpMpBar != null)
        {
            HpMpBar.gameObject.SetActive(true);
            HpMpBar.Update();
        }
        if (Shadow != null)
        {
            Shadow.gameObject.SetActive(true);
            Shadow.Update();
        }
    }

    void Update()
    {
        float deltaTime = Time.deltaTime * BattleLogic.BattleSpeed;
        EffectContainer.Update(deltaTime);

        if (m_death == DeathState.Dying)
        {
            m_deathTimer += deltaTime;
            if (m_deathTimer >= DieTime)
            {
                Hide();
            }
        }
        else if (m_death == DeathState.Flying)
        {
            m_deathTimer += deltaTime;
            transform.localPosition = transform.localPosition + FlySpeed * deltaTime;
            if (m_deathTimer >= FlyTime)
            {
                FinishFlying();
            }
        }
        else if (!m_loop && m_action != null)
        {
            m_actionTimer += deltaTime;
            if (m_actionTimer >= ActionTime)
            {
                SetAction(ActDefine.Idle, true);
            }
        }
    }

    /// <summary>
    /// A fresh fighter: alive, shown, no buffs, no action, facing as set.
    /// </summary>
    private void ResetState()
    {
        m_death = DeathState.None;
        m_deathTimer = 0f;
        m_buffs.Clear();
        ShowHurtEffect = false;
        m_action = null;
        m_loop = false;
        m_actionTimer = 0f;
        EffectContainer.Clear();
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        ApplyFlip();
    }

    private void FinishFlying()
    {
        m_death = DeathState.None;
        Hide();
        Singleton<GameObjectPool>.Instance.RecycleGameObjectByName(GameObjectPool.GameObjectName.ACTOR, gameObject);
    }

    /// <summary>
    /// Loads "Spine/&lt;model&gt;/&lt;model&gt;_SkeletonData.asset" into the model; the current
    /// action is played again once it is there.
    /// </summary>
    private void LoadModel(string model)
    {
        if (string.IsNullOrEmpty(model) || model == m_model)
        {
            return;
        }
        m_model = model;
        Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + model + "/" + model + "_SkeletonData.asset", (SkeletonDataAsset asset) =>
        {
            // A later model may have been asked for, or the actor destroyed, meanwhile.
            if (this == null || m_model != model || asset == null || Animation == null)
            {
                return;
            }
            Animation.skeletonDataAsset = asset;
            Animation.Reset();
            PlayAnimation();
        });
    }

    private void PlayAnimation()
    {
        SkeletonAnimation animation = Animation;
        if (animation == null || m_action == null)
        {
            return;
        }
        animation.loop = m_loop;
        // Setting the name it already has would not start it over.
        if (animation.AnimationName == m_action)
        {
            animation.AnimationName = null;
        }
        animation.AnimationName = m_action;
    }

    private void ApplyFlip()
    {
        SkeletonAnimation animation = Animation;
        if (animation == null)
        {
            return;
        }
        Transform model = animation.transform;
        Vector3 scale = model.localScale;
        scale.x = m_flipX ? -System.Math.Abs(scale.x) : System.Math.Abs(scale.x);
        model.localScale = scale;
    }

    private static Transform FindBone(Transform parent, string bone)
    {
        if (string.IsNullOrEmpty(bone))
        {
            return null;
        }
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == bone)
            {
                return child;
            }
            Transform found = FindBone(child, bone);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static Vector3 Scale(Vector3 scale, Vector3 v)
    {
        return new Vector3(scale.x * v.x, scale.y * v.y, scale.z * v.z);
    }

    private static int Clamp(int value, int max)
    {
        if (value < 0)
        {
            return 0;
        }
        if (max > 0 && value > max)
        {
            return max;
        }
        return value;
    }

    private static void RecycleHurtNum(GameObject go)
    {
        Singleton<GameObjectPool>.Instance.RecycleGameObject(go);
    }
}
