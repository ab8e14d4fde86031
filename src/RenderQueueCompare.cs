/*
 * Orders renderers by their material's render queue, highest first: 3000 sorts before 2000, and
 * equal queues compare as 0.
 */
using UnityEngine;
using System.Collections;

public class RenderQueueCompare : System.Collections.Generic.IComparer<Renderer>
{
    public int Compare(Renderer x, Renderer y)
    {
        int qx = x.material.renderQueue;
        int qy = y.material.renderQueue;
        if (qx > qy)
        {
            return -1;
        }
        else if (qx < qy)
        {
            return 1;
        }
        return 0;
    }
};
