/*
 * On Start, creates a RenderTexture, makes it this camera's target and shows it on uitexture, so
 * the camera's output appears there.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RenderToTexture : MonoBehaviour
{
    public UITexture uitexture;
    private RenderTexture RTImage(Camera cam)
    {
        return cam.targetTexture = new RenderTexture(755, 1334, 0, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Linear);
    }

    void Start()
    {
        Camera c = GetComponent<Camera>();
        uitexture.mainTexture = RTImage(c);
    }
}
