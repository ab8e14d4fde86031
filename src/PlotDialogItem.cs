/*
 * Shows one line of story dialogue in a stack of items, with typewriter text that pages through
 * content too long for the label. SetDialog loads the text and avatar. SetIndex places the item
 * and starts typing only for index 0. StopDialog advances on player input: it first completes the
 * current typing and then moves to the next page. Finished reports when all pages have been shown.
 */
using UnityEngine;



public class PlotDialogItem : MonoBehaviour
{
    public UISprite SpriteBG;
    public UISprite SpriteAvatar;
    public UILabel LabelContent;
    public TypewriterEffect LabelEffect;

    /// <summary>
    /// Text not yet shown. It shrinks by each page's visible length.
    /// </summary>
    private string m_content;

    public void SetIndex(int index)
    {
        Vector3 position = transform.localPosition;
        // Items are spaced 116 apart around index 2. Index 0 sits at y = -232 and index 4 at y =
        // 232.
        position.y = (index - 2) * 116.0f;
        transform.localPosition = position;

        // Float division darkens older entries: index 0 is full white, and index 2 is 0.6 grey.
        float color = 1.0f - index / 5.0f;
        SpriteBG.color = new Color(color, color, color);
        if (index == 0)
        {
            ShowPartContent();
        }
        else
        {
            LabelEffect.enabled = false;
            LabelEffect.onFinished.Clear();
        }
    }

    void ShowPartContent()
    {
        LabelContent.text = m_content;
        if (!string.IsNullOrEmpty(m_content))
        {
            // processedText is the part that fits the label, so removing its length keeps only the
            // overflow. A 300-character line whose label fits 120 characters leaves 180 characters
            // for the next page. When the remainder is already empty, the label is blanked and no
            // typing starts.
            m_content = m_content.Remove(0, LabelContent.processedText.Length);
            LabelEffect.enabled = true;
            LabelEffect.ResetToBeginning();
            EventDelegate.Add(LabelEffect.onFinished, FinishedCallback);
        }
    }


    void FinishedCallback()
    {
        LabelEffect.enabled = false;
        LabelEffect.onFinished.Clear();
    }

    /// <summary>
    /// True only when no page remains and the typewriter is off.
    /// </summary>
    public bool Finished
    {
        get
        {
            return (string.IsNullOrEmpty(m_content) && !LabelEffect.enabled);
        }
    }


    public void SetDialog(OBRANOR.Config.R2CfgDialog dialog)
    {
        m_content = LanguageRead.TextById(dialog.ContentID);
        // The "self" avatar uses the player's hero icon, chosen by career and indexed by sex. It
        // falls back to no sprite when the career has no config.
        if (dialog.Avatar == "self")
        {
            OBRANOR.Config.R2CfgHero hero = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap.Get(Singleton<GameData>.Instance.playerData.iCareer);
            if (null != hero)
            {
                SpriteAvatar.spriteName = hero.icon[Singleton<GameData>.Instance.playerData.iSex];
            }
            else
            {
                SpriteAvatar.spriteName = string.Empty;
            }
        }
        else
        {
            SpriteAvatar.spriteName = dialog.Avatar;
        }
    }

    public void StopDialog()
    {
        // If typing is still running, it is completed at once. If the effect is enabled but idle,
        // it is cleared and the next page starts. If the effect is off, the next page starts
        // directly.
        if (LabelEffect.enabled)
        {
            if (LabelEffect.isActive)
            {
                LabelEffect.Finish();
            }
            else
            {
                FinishedCallback();
                ShowPartContent();
            }
        }
        else
        {
            ShowPartContent();
        }
    }
}
