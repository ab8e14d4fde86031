// Stand-in for the NGUI plug-in: UIRect, UIWidget, UILabel, UISprite, UITexture, UIAtlas: widgets
// that keep what they are given and draw nothing. Not NGUI's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    /// <summary>
    /// Corners in the object's own space: bottom-left, top-left, top-right, bottom-right.
    /// </summary>
    public abstract Vector3[] localCorners { get; }

    public Vector3[] worldCorners
    {
        get
        {
            Vector3[] corners = localCorners;
            for (int i = 0; i < corners.Length; i++)
            {
                corners[i] = transform.TransformPoint(corners[i]);
            }
            return corners;
        }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    public int width = 100;
    public int height = 100;

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }

    public override Vector3[] localCorners
    {
        get
        {
            // The pivot is where the widget's origin sits inside its rectangle.
            float px = (pivot == Pivot.TopLeft || pivot == Pivot.Left || pivot == Pivot.BottomLeft) ? 0f
                : (pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight) ? 1f : 0.5f;
            float py = (pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight) ? 0f
                : (pivot == Pivot.TopLeft || pivot == Pivot.Top || pivot == Pivot.TopRight) ? 1f : 0.5f;
            float x0 = -px * width;
            float y0 = -py * height;
            float x1 = x0 + width;
            float y1 = y0 + height;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    /// <summary>
    /// Nothing is drawn, so the size stays as it is.
    /// </summary>
    public virtual void MakePixelPerfect()
    {
    }

    protected virtual void OnStart()
    {
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Outline,
        Outline8,
    }

    public string text = string.Empty;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public int spacingY;

    /// <summary>
    /// The text as shown: all of it, since nothing is laid out.
    /// </summary>
    public string processedText
    {
        get { return text ?? string.Empty; }
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Flip
    {
        Nothing,
        Horizontally,
    }

    public Flip flip = Flip.Nothing;
}

public class UISprite : UIBasicSprite
{
    public UIAtlas atlas;
    public string spriteName;
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

[Serializable]
public class UISpriteData
{
    public string name = "Sprite";
}
