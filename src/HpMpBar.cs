using UnityEngine;

/// <summary>
/// The bar over an actor's head: follows the actor like any attachment and shows its HP and MP on
/// the progress bars of the children named "Hp" and "Mp" (UIProgressBar or UISlider).
/// </summary>
public class HpMpBar : XActorAttachment
{
    private UIProgressBar m_hpBar;
    private UIProgressBar m_mpBar;

    void Awake()
    {
        m_hpBar = transform.Find("Hp").GetComponent<UIProgressBar>();
        m_mpBar = transform.Find("Mp").GetComponent<UIProgressBar>();
    }

    public override void Update()
    {
        base.Update();
        if (Actor == null)
        {
            return;
        }
        m_hpBar.value = Actor.MaxHp > 0 ? (float)Actor.Hp / Actor.MaxHp : 0f;
        m_mpBar.value = Actor.MaxMp > 0 ? (float)Actor.Mp / Actor.MaxMp : 0f;
    }
}
