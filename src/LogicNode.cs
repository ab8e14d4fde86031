using UnityEngine;

namespace R2.Util
{
    /// <summary>
    /// Base of the startup object (GameManager). The derived class forwards Unity's Update,
    /// FixedUpdate and LateUpdate to the *Root methods, which run one frame of the game's logic.
    /// </summary>
    public class LogicNode : MonoBehaviour
    {
        /// <summary>
        /// Network messages received since the last frame are dispatched here, on the main thread.
        /// </summary>
        protected void OnUpdateRoot()
        {
            LanveTo.Network.Instance.Update();
        }

        /// <summary>
        /// One fixed logic step. The game runs its per-step work in OnFixedUpdate, so there is
        /// nothing to do before it.
        /// </summary>
        protected void OnLogicFrameRoot()
        {
        }

        protected void OnFixedUpdateRoot()
        {
            OnFixedUpdate();
        }

        /// <summary>
        /// End of the frame; no game logic runs after the others' Update.
        /// </summary>
        protected void OnLateUpdateRoot()
        {
        }

        public virtual void OnFixedUpdate()
        {
        }

        public virtual void OnApplicationQuit()
        {
        }
    }

    /// <summary>
    /// Receiver of keyed game events (see GameEvent).
    /// </summary>
    public interface IEventListener
    {
    }
}

/// <summary>
/// A keyed game event with up to two parameters.
/// </summary>
public interface IEvent
{
    uint GetKey();

    object GetParam1();

    object GetParam2();
}
