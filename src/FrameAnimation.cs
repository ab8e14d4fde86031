using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class FrameAnimation : MonoBehaviour
{
	/// <summary>
	/// sprite prefix to display
	/// </summary>
	public string m_sPrefix = string.Empty;

	/// <summary>
	/// animation incremental framerate
	/// </summary>
	public int m_iFramerate = 30;
	
	/// <summary>
	/// framerate accessor
	/// </summary>
	public int framerate
	{
		get { return m_iFramerate; }
		set
		{
			if (m_iFramerate != value)
			{
				m_iFramerate = value;
				// Re-running Awake resets the index and interval, but an InvokeRepeating already
				// running keeps its old interval until it is cancelled and restarted.
				Awake();
			}
		}
	}
	
	/// <summary>
	/// whether the animation loops or plays only once
	/// </summary>
	public bool m_bLoop = true;

    public bool m_bSnap;

	private UISprite m_oSprite;

	private int m_iIndex;

	private bool m_bActive = true;
	
	private float m_fFirstTime;

	private float m_fRepeatTime;

	private List<string> m_SpriteNames = new List<string>();

	/// <summary>
	/// reset the index, compute the frame interval and rebuild the sprite list
	/// </summary>
	void Awake()
	{
		m_iIndex = 0;
		// Framerate zero gives an infinite interval, so it must be positive; at 30 each frame
		// lasts 1/30 ≈ 0.033 seconds.
		m_fRepeatTime = 1f / m_iFramerate;
		RebuildSpriteList();
	}

	/// <summary>
	/// start playing
	/// </summary>
	void Start()
	{
		InvokeRepeating("PlayPerFrame", m_fFirstTime, m_fRepeatTime);
	}

	/// <summary>
	/// for each frame, drive the image index to correct place
	/// </summary>
	void PlayPerFrame()
	{
		if (m_SpriteNames == null || m_SpriteNames.Count == 0)
		{
			return;
		}

		// The index is advanced before it is shown, so the first tick shows the second name; the
		// first frame is only shown by ResetToBeginning.
		if (++m_iIndex >= m_SpriteNames.Count)
		{
			m_iIndex = 0;
			// On wrap with looping off, playback stops here and the ticks keep running but change
			// nothing until ResetToBeginning or Play.
			m_bActive = m_bLoop;
		}

		if (m_bActive)
		{
			m_oSprite.spriteName = m_SpriteNames[m_iIndex];
			if (m_bSnap) m_oSprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// resort spirt image
	/// </summary>
	public void RebuildSpriteList()
	{
		if (m_oSprite == null)
		{
			m_oSprite = GetComponent<UISprite>();
		}
		m_SpriteNames.Clear();
		if (m_oSprite != null && m_oSprite.atlas != null)
		{
			List<UISpriteData> sprites = m_oSprite.atlas.spriteList;

			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];

				// An empty prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(m_sPrefix) || sprite.name.StartsWith(m_sPrefix))
				{
					m_SpriteNames.Add(sprite.name);
				}
			}
			// Sorting is ordinal-by-culture on the full name, so unpadded numbers order as frame1,
			// frame10, frame2.
			m_SpriteNames.Sort();
		}
	}

	/// <summary>
	/// reset to initial values
	/// </summary>
	public void ResetToBeginning()
	{
		m_bActive = true;
        m_iIndex = 0;
		if (m_oSprite != null && m_SpriteNames.Count > 0)
		{
			m_oSprite.spriteName = m_SpriteNames[m_iIndex];
			if (m_bSnap) m_oSprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Resume the play of animation sequence
	/// </summary>
	public void Play()
	{
		m_bActive = true;

		// The check stops a second repeating invoke from doubling the speed.
		if(!IsInvoking("PlayPerFrame"))
		    InvokeRepeating("PlayPerFrame", m_fFirstTime, m_fRepeatTime);
	}

	/// <summary>
	/// Pause the animation
	/// </summary>
	public void Pause()
	{
		m_bActive = false;

		if (IsInvoking("PlayPerFrame"))
		{
		    CancelInvoke("PlayPerFrame");
		}
	}
}
