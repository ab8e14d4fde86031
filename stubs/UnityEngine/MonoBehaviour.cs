// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (Invoke, coroutines, print). Not Unity's code.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enableCalled;

        // ---- Invoke ----

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.AddInvoke(this, methodName, time, repeatRate, true);
        }

        public void CancelInvoke(string methodName)
        {
            Player.CancelInvokes(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Player.IsInvoking(this, methodName);
        }

        // ---- Coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (m_gameObject != null && !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Player.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Player.StopAllRoutines(this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
