public class EListenerPriority
{
	/// <summary>
	/// TOUCH_MASK is the largest value and POP_UP sits between it and COMMON.
	/// </summary>
	public const int COMMON = 0; //普通事件监听器优先级
	
	public const int POP_UP = 50; //弹窗事件监听器优先级
	
	public const int TOUCH_MASK = 100; //touch 遮罩层 事件监听器优先级
}
