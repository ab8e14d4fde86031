/// <summary>
/// Describes one queued notice.
/// </summary>
public class TipsData
{
    /// <summary>
    /// tips类型
    /// </summary>
    public TipsType type;

    /// <summary>
    /// type为TipsType.PropType时为道具ID
    /// </summary>
    public int id;

    /// <summary>
    /// 信息
    /// </summary>
    public string msg;
}
