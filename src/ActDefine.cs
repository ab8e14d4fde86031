/*
 * Action names passed to XActor.SetAction, such as Hit on damage and Idle on death.
 */
using UnityEngine;

public class ActDefine {
	public const string Idle = "idle";
	public const string Run = "run";
	public const string Attack = "attack";
	public const string Hit = "hit";
	public const string Die = "die";
	public const string Victory = "victory";
}
