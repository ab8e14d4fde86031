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

        public bool useGUILayout { get; set; }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            Player.AddInvoke(this, methodName, time, 0f, false);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Player.AddInvoke(this, methodName, time, repeatRate, true);
        }

        public void CancelInvoke()
        {
            Player.CancelInvokes(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Player.CancelInvokes(this, methodName);
        }

        public bool IsInvoking()
        {
            return Player.IsInvoking(this, null);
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
            return Player.StartRoutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            object result = Engine.CallMethod(this, methodName, value, value != null);
            IEnumerator routine = result as IEnumerator;
            if (routine == null)
            {
                return null;
            }
            if (m_gameObject != null && !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Player.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Player.StopRoutines(this, routine, null, null);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Player.StopRoutines(this, null, routine, null);
        }

        public void StopCoroutine(string methodName)
        {
            Player.StopRoutines(this, null, null, methodName);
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
