/// <summary>
/// What the write-mail panel is opened with: the recipient and whether it is a new mail (type 1,
/// shown as "To") or a reply (any other type, shown as "Re").
/// </summary>
public class WriteMailInfo
{
    public string recipientName = string.Empty;
    public int type = 1;
}
