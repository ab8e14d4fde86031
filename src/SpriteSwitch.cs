/*
 * Swaps a UISprite's sprite by picking names from SpriteArray, in edit mode too. Start falls back
 * to the UISprite on this object.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteSwitch : MonoBehaviour
{
    public int SpriteCount;
    public UISprite target;
    public string[] SpriteArray;
    public bool PixelSnap;

    [ExecuteInEditMode]
    void Start()
    {
        if (target == null)
        {
            target = gameObject.GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// SpriteID is 1-based, so ID 1 selects SpriteArray[0]. The sprite is also re-enabled if it was
    /// off.
    /// </summary>
    public void ChangeSprite(int SpriteID)
    {
        if (!target.enabled)
        {
            target.enabled = true;
        }
        if (SpriteArray != null && SpriteArray.Length >= SpriteID)
        {
            target.spriteName = SpriteArray[SpriteID - 1];
            if (PixelSnap)
            {
                target.MakePixelPerfect();
            }
        }
        else if (SpriteArray.Length <= SpriteID)
        {
        }
    }
}
