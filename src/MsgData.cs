using LanveTo;

/// <summary>
/// One server notice for the ticker. iMsgLanId names the text in R2CfgLanText; when it is empty,
/// strMsgContent holds the text in every language ("zh:text^en:text^..."). strMsgParams holds the
/// values for the text's placeholders, separated by '|' (empty when there are none).
/// MessageLogic builds the shown text from these.
/// </summary>
public class MsgData
{
    public string iMsgLanId = string.Empty;
    public string strMsgContent = string.Empty;
    public string strMsgParams = string.Empty;

    public MsgData()
    {
    }

    public void DataParse(INFO_MSG data)
    {
        iMsgLanId = data.lanId;
        strMsgContent = data.content;
        strMsgParams = data.param;
    }
}
