/*
 * Keeps the render queues of every renderer under this object just above an NGUI panel's starting
 * queue. Start gathers and sorts the renderers once, and FixedUpdate reassigns their queues
 * whenever the panel's starting queue rises above the stored value.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRenderQueueCtrl : MonoBase
{
    public UIPanel panel;

    public int startOffset;

    private int startQueue;

    private List<Renderer> rendererList = new List<Renderer>();

    private void FixedUpdate()
    {
        if (startQueue < panel.startingRenderQueue)
        {
            updateRenderQueue();
        }
    }

    public void init(UIPanel panel, int startOffset)
    {
        this.panel = panel;
        this.startOffset = startOffset;
    }

    private void Start()
    {
        rendererList.AddRange(GetComponentsInChildren<Renderer>());
        rendererList.Sort(new RenderQueueCompare());
        updateRenderQueue();
    }

    /// <summary>
    /// Walks the sorted list from its end, giving each renderer start plus offset plus a counter;
    /// the counter grows after a renderer whose original queue differs from the one before it.
    /// Example: original queues A, A, B with start 3000 and offset 0 give B 3001 and both A 3002.
    /// Reading material gives each renderer its own material copy.
    /// </summary>
    public void updateRenderQueue()
    {
        startQueue = panel.startingRenderQueue;
        int num = 1;
        for (int rendererIndex = rendererList.Count - 1; rendererIndex >= 0; rendererIndex--)
        {
            int previousIndex = rendererIndex - 1;
            if (previousIndex >= 0)
            {
                if (rendererList[rendererIndex].material.renderQueue != rendererList[previousIndex].material.renderQueue)
                {
                    rendererList[rendererIndex].material.renderQueue = startQueue + startOffset + num;
                    num++;
                }
                else
                {
                    rendererList[rendererIndex].material.renderQueue = startQueue + startOffset + num;
                }
            }
            else
            {
                rendererList[rendererIndex].material.renderQueue = startQueue + startOffset + num;
            }
        }
    }
}
