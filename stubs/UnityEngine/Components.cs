// Stand-in for the Unity engine (UnityEngine): built-in components (Camera, AudioSource, Renderer, Animation, colliders). Nothing is drawn or heard. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        private Rect m_rect = new Rect(0f, 0f, 1f, 1f);

        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture;
        public bool useOcclusionCulling = true;

        /// <summary>The first enabled camera in the scene tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                List<Object> all = Engine.FindSceneObjects(typeof(Camera), false);
                for (int i = 0; i < all.Count; i++)
                {
                    Camera c = (Camera)all[i];
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                return first;
            }
        }

        public static Camera current
        {
            get { return main; }
        }

        public static Camera[] allCameras
        {
            get
            {
                List<Object> all = Engine.FindSceneObjects(typeof(Camera), false);
                List<Camera> result = new List<Camera>();
                for (int i = 0; i < all.Count; i++)
                {
                    if (((Camera)all[i]).enabled)
                    {
                        result.Add((Camera)all[i]);
                    }
                }
                return result.ToArray();
            }
        }

        public static int allCamerasCount
        {
            get { return allCameras.Length; }
        }

        public Rect rect
        {
            get { return m_rect; }
            set { m_rect = value; }
        }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(m_rect.x * w, m_rect.y * h, m_rect.width * w, m_rect.height * h);
            }
            set
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                m_rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
            }
        }

        public int pixelWidth
        {
            get { return (int)pixelRect.width; }
        }

        public int pixelHeight
        {
            get { return (int)pixelRect.height; }
        }

        public float aspect
        {
            get
            {
                Rect r = pixelRect;
                return r.height > 0f ? r.width / r.height : 1f;
            }
        }

        /// <summary>Half the view's size at the given distance in front of the camera.</summary>
        private Vector2 HalfExtents(float distance)
        {
            float halfHeight = orthographic ? orthographicSize : Mathf.Abs(distance) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(halfHeight * aspect, halfHeight);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            Vector2 half = HalfExtents(local.z);
            float vx = half.x != 0f ? (local.x / half.x + 1f) * 0.5f : 0.5f;
            float vy = half.y != 0f ? (local.y / half.y + 1f) * 0.5f : 0.5f;
            return new Vector3(vx, vy, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtents(position.z);
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
            return transform.TransformPoint(local);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.width != 0f ? (position.x - r.x) / r.width : 0f, r.height != 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public void Render()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        private bool m_isPlaying;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying
        {
            get { return m_isPlaying; }
        }

        public void Play()
        {
            Debug.Log("AudioSource: play " + (clip != null ? clip.name : "(no clip)") + (loop ? " (loop)" : "") + (mute ? " (muted)" : ""));
            m_isPlaying = true;
        }

        public void Play(ulong delay)
        {
            Play();
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log("AudioSource: play one shot " + (clip != null ? clip.name : "(no clip)") + (mute ? " (muted)" : ""));
            m_isPlaying = true;
        }

        public void Stop()
        {
            if (m_isPlaying)
            {
                Debug.Log("AudioSource: stop " + (clip != null ? clip.name : "(no clip)"));
            }
            m_isPlaying = false;
        }

        public void Pause()
        {
            m_isPlaying = false;
        }

        public void UnPause()
        {
            m_isPlaying = true;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("AudioSource: play at point " + (clip != null ? clip.name : "(no clip)"));
        }
    }

    public class Renderer : Component
    {
        private Material m_material;
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material((Shader)null);
                }
                return m_material;
            }
            set { m_material = value; }
        }

        public Material sharedMaterial
        {
            get { return m_material; }
            set { m_material = value; }
        }

        public Material[] materials
        {
            get { return new Material[] { material }; }
            set { m_material = value != null && value.Length > 0 ? value[0] : null; }
        }

        public Material[] sharedMaterials
        {
            get { return m_material != null ? new Material[] { m_material } : new Material[0]; }
            set { m_material = value != null && value.Length > 0 ? value[0] : null; }
        }

        public int sortingOrder { get; set; }

        public string sortingLayerName { get; set; } = "Default";

        public int sortingLayerID { get; set; }

        public bool isVisible
        {
            get { return m_enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public sealed class AnimationClip : Object
    {
        public float length
        {
            get { return 0f; }
        }

        public WrapMode wrapMode { get; set; }
    }

    /// <summary>Legacy animation: playing is instant (no clip data), so isPlaying stays false.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;

        public bool isPlaying
        {
            get { return false; }
        }

        public bool Play()
        {
            return clip != null;
        }

        public bool Play(PlayMode mode)
        {
            return Play();
        }

        public bool Play(string animation)
        {
            return Play();
        }

        public bool Play(string animation, PlayMode mode)
        {
            return Play();
        }

        public void Stop()
        {
        }

        public void Stop(string name)
        {
        }

        public bool IsPlaying(string name)
        {
            return false;
        }

        public void Sample()
        {
        }
    }

    public class Collider : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public bool isTrigger { get; set; }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        public override Bounds bounds
        {
            get
            {
                if (transform == null)
                {
                    return new Bounds(center, size);
                }
                Vector3 c = transform.TransformPoint(center);
                Vector3 s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(c, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
            }
        }
    }
}
