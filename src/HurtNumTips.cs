/*
 * Animates one floating combat number. The number appears at an actor's chest, then rises, and
 * fades out, with an extra scale pop for critical hits. Awake caches the tween components and
 * their authored settings, and ShowHurtNum reuses those values for every showing. When the
 * position tween ends, callBack receives this object so an owner can recycle it.
 */
using UnityEngine;



public class HurtNumTips : MonoBehaviour {

    public delegate void OnFinished(GameObject go);

    public OnFinished callBack;
    private TweenPosition tweenPosition;

    private TweenAlpha tweenAlpha;

    private TweenScale tweenScale;

    private Transform mytran;

    /// <summary>
    /// Authored start and end offsets, captured before TweenPosition.Begin changes the component,
    /// so every showing uses the same path.
    /// </summary>
    private Vector3 orgForm;
    private Vector3 orgTo;
    /// <summary>
    /// Authored durations, kept so fade timing does not depend on values overwritten by
    /// TweenPosition.Begin.
    /// </summary>
    float m_durationPosition;
    float m_durationAlpha;

	void Awake () {
        mytran = transform;
        tweenPosition = GetComponent<TweenPosition>();
        tweenPosition.AddOnFinished(OnTweenFinished);

        tweenScale = GetComponent<TweenScale>();

        orgForm = tweenPosition.from;
        orgTo = tweenPosition.to;

        tweenAlpha = GetComponent<TweenAlpha>();

        m_durationAlpha = tweenAlpha.duration;
        m_durationPosition = tweenPosition.duration;
	}
	
    void OnTweenFinished()
    {
        if (null != callBack) callBack(gameObject);
    }

    public void ShowHurtNum(XActor actor, HurtType type, int num)
    {
        // Start is the chest bone position plus the actor's local position, both taken in the
        // parent space used by TopLayer.
        Vector3 startPos = actor.GetBonePositionWithFlipX("chesthit") + actor.transform.localPosition; ;
        Vector3 endPos = startPos + orgTo;
        mytran.parent = BattleLogic.Instance.TopLayer;
        mytran.localPosition = startPos + orgForm;
        mytran.localEulerAngles = Vector3.zero;
        mytran.localScale = Vector3.one;

        UILabel text = mytran.GetComponent<UILabel>();

        string str = string.Empty;

        bool isCri = false;

        // Text and colour depend on the type. A negative num already carries its minus sign, so
        // -25 HP reads "HP-25" in red. A num of 0 leaves the HP and MP labels empty, while a
        // critical hit shows "HP0".
        switch (type)
        {
            case HurtType.HP:
                if (num > 0)
                {
                    str = ColorUtil.SetTextColor("HP+"+num.ToString(), R2Color.green);
                }
                else if (num < 0)
                {
                    str = ColorUtil.SetTextColor("HP" + num.ToString(), R2Color.red);
                }
                break;
            case HurtType.MP:
                if (num > 0)
                {
                    str = ColorUtil.SetTextColor("MP+" + num.ToString(), R2Color.blue); ;
                }
                else if (num < 0)
                {
                    str = ColorUtil.SetTextColor("MP" + num.ToString(), R2Color.blue); ;
                }
                break;
            case HurtType.Cirt:
                if (num > 0)
                {
                    str = ColorUtil.SetTextColor("HP+"+num.ToString(), R2Color.yellow);
                }
                else
                {
                    str = ColorUtil.SetTextColor("HP" + num.ToString(), R2Color.yellow);
                }
                isCri = true;
                break;
            default:
                str = ColorUtil.SetTextColor(type.ToString(), R2Color.gray);
                break;

        }

        text.text = str;

        gameObject.SetActive(true);

        // For a critical hit, the rise waits for the scale pop to finish. In both branches the
        // fade is delayed so that it ends when the authored position duration ends. Example: scale
        // 0.2, position 1.0 and alpha 0.5 give a fade delay of 0.7, so the fade ends at 1.2.
        if (isCri)
        {
            tweenScale.enabled = true;
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
            TweenPosition positionTween = TweenPosition.Begin(gameObject, 1f / BattleLogic.BattleSpeed, endPos);
            positionTween.delay = tweenScale.duration;
            tweenAlpha.delay = tweenScale.duration + m_durationPosition - m_durationAlpha;
        }
        else
        {
            tweenScale.enabled = false;
            TweenPosition positionTween = TweenPosition.Begin(gameObject, 1f / BattleLogic.BattleSpeed, endPos);
            positionTween.delay = 0;
            tweenAlpha.delay = m_durationPosition - m_durationAlpha;
        }
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
        
    }
}
