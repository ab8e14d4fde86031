// Stand-in for the Unity engine (UnityEngine): built-in components (Camera, AudioSource, Renderer, Animation, colliders). Nothing is drawn or heard. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private Rect m_rect = new Rect(0f, 0f, 1f, 1f);

        public float orthographicSize = 5f;
        public bool orthographic;
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        /// <summary>The first enabled camera in the scene tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            // Falling back to the first enabled camera that lacks the tag differs from Unity.
            // There, Camera.main gives null when no enabled camera is tagged "MainCamera".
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
    }

    public class AudioSource : Behaviour
    {
        private bool m_isPlaying;

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;

        public bool isPlaying
        {
            get { return m_isPlaying; }
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Both volumeScale and the source's own volume are ignored here. Only a log line marks
            // the call, while Unity plays the clip at the source volume scaled by volumeScale.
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
    }

    public class Renderer : Component
    {
        private Material m_material;

        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material();
                }
                return m_material;
            }
            set { m_material = value; }
        }
    }

    public sealed class AnimationClip : Object
    {
    }

    /// <summary>Legacy animation: playing is instant (no clip data).</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public bool Play()
        {
            return clip != null;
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
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }
}
