using System;
using UnityEngine;

/// <summary>
/// Keeps an object of another battle layer (shadow, HP bar) on a bone of its actor. The actor
/// lives on ActorLayer and the attachment on TopLayer or BottomLayer, which share one origin, so
/// the actor's local position plus the bone offset is the attachment's local position.
/// </summary>
public class XActorAttachment : MonoBehaviour
{
    /// <summary>
    /// Bone name, e.g. "root" for the shadow or "overheadhit" for the bar.
    /// </summary>
    public string Attachment;
    public XActor Actor;
    /// <summary>
    /// Takes the actor's scale too (its size; a flipped actor does not mirror the attachment).
    /// </summary>
    public bool UseScale;

    /// <summary>
    /// Runs every frame, and is called by the battle states right after they move an actor.
    /// </summary>
    public virtual void Update()
    {
        if (Actor == null)
        {
            return;
        }
        Transform actorTransform = Actor.ActorTransform;
        transform.localPosition = actorTransform.localPosition + Actor.GetBonePositionWithFlipX(Attachment);
        if (UseScale)
        {
            Vector3 scale = actorTransform.localScale;
            transform.localScale = new Vector3(Math.Abs(scale.x), scale.y, scale.z);
        }
    }
}
