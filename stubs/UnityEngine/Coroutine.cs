// Stand-in for the Unity engine (UnityEngine): coroutine handles and yield instructions. Not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum WaitKind
        {
            NextFrame,
            Seconds,
            EndOfFrame,
            Custom,
            Async,
            Nested
        }

        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal bool m_done;
        internal WaitKind m_waitKind;
        internal int m_waitFrame;
        internal float m_waitTime;
        internal CustomYieldInstruction m_waitCustom;
        internal AsyncOperation m_waitAsync;
        internal Coroutine m_waitNested;
        internal List<Coroutine> m_waiters;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>The first frame (Time.frameCount) at which the operation reports done.</summary>
        internal int m_doneFrame;

        internal AsyncOperation()
        {
            // Every operation here finishes on the next frame, whatever it stands for. In Unity an
            // operation reports done only when its loading has actually completed, which may take
            // many frames.
            m_doneFrame = Time.frameCount + 1;
        }

        public bool isDone
        {
            get { return Time.frameCount >= m_doneFrame; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_asset;

        internal ResourceRequest(Object asset)
        {
            m_asset = asset;
        }

        public Object asset
        {
            get { return m_asset; }
        }
    }
}
