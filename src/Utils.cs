using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.R2Core
{
    /// <summary>
    /// Small text and hierarchy helpers used by the windows.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// "10,20" gives [10, 20] (boxed ints). Empty parts are skipped; a part that is not a
        /// number throws.
        /// </summary>
        public static ArrayList GetIntListKeys(string text, char separator)
        {
            ArrayList list = new ArrayList();
            if (string.IsNullOrEmpty(text))
            {
                return list;
            }

            string[] parts = text.Split(separator);
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                if (part.Length > 0)
                {
                    list.Add(int.Parse(part));
                }
            }
            return list;
        }

        /// <summary>
        /// Shortens a large number for display: below 10000 it is shown whole, above with K, M or
        /// B and up to decimals decimal places, cut rather than rounded (123456 with 0 gives
        /// "123K", with 1 "123.4K").
        /// </summary>
        public static string NumConvert(long num, int decimals)
        {
            long abs = Math.Abs(num);
            if (abs < 10000)
            {
                return num.ToString();
            }

            long unit;
            string suffix;
            if (abs < 1000000L)
            {
                unit = 1000L;
                suffix = "K";
            }
            else if (abs < 1000000000L)
            {
                unit = 1000000L;
                suffix = "M";
            }
            else
            {
                unit = 1000000000L;
                suffix = "B";
            }

            decimal scale = (decimal)Math.Pow(10, decimals);
            decimal value = Math.Truncate((decimal)num / unit * scale) / scale;
            return value.ToString("0." + new string('#', decimals)) + suffix;
        }

        /// <summary>
        /// Seconds as "mm:ss", or "hh:mm:ss" from an hour up.
        /// </summary>
        public static string SecondToTime(int seconds)
        {
            if (seconds >= 3600)
            {
                return TimeKit.TimeTransformHHMMSS(seconds);
            }
            return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
        }

        /// <summary>
        /// Removes every child of go (see U3DUtils.ClearChild).
        /// </summary>
        public static void DestoryChilds(GameObject go)
        {
            go.transform.ClearChild();
        }
    }

    /// <summary>
    /// A one-shot sprite effect (fireworks of the guide) that reports when it has played:
    /// m_onFinished is called with the effect object once Duration seconds have passed since it
    /// became active.
    /// </summary>
    public class SpriteAnimationExpand : MonoBehaviour
    {
        private const float Duration = 1f;

        public delegate void AnimationFinished(GameObject go);

        public AnimationFinished m_onFinished;

        private float m_elapsed;
        private bool m_finished;

        private void OnEnable()
        {
            m_elapsed = 0f;
            m_finished = false;
        }

        private void Update()
        {
            if (m_finished)
            {
                return;
            }

            m_elapsed += Time.deltaTime;
            if (m_elapsed >= Duration)
            {
                m_finished = true;
                if (m_onFinished != null)
                {
                    m_onFinished(gameObject);
                }
            }
        }
    }
}
