/*
 * Turns server notices into display text. Notices are parsed into MsgData and queued, and ShowMsg
 * formats one per call and sends it with UpdateMsgUI. The template comes from a language id or
 * from inline text with one part per language. Parameters separated by '|' are substituted in,
 * then [tag]<value> markers are located so each value can be rendered by its tag. bShowSign blocks
 * display, and since one entry is dequeued per call, ShowMsg must be called again to drain the
 * queue.
 */
using System.Collections;
using System.Collections.Generic;
using LanveTo;
using R2;
using OBRANOR.Config;

public class MessageLogic : Singleton<MessageLogic>
{

    /// <summary>
    /// First-in, first-out queue; RecvMsgCallback fills it and each ShowMsg call removes at most
    /// one entry.
    /// </summary>
    public Queue<MsgData> msgDataQueue = new Queue<MsgData>();

    public MessageLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MSG, RecvMsgCallback);
    }

    public void Init()
    {
        // Clears the gate so ShowMsg may show notices again.
        bShowSign = false;

    }


    /// <summary>
    /// While true, ShowMsg returns without dequeuing, so notices build up in the queue.
    /// </summary>
    public bool bShowSign
    {
        get;
        set;
    }

    public void SendMsg()
    {
        C2W_MSG msg = new C2W_MSG();
        Network.Instance.GetMsgSender().Send<C2W_MSG>(msg);

        UnityEngine.Debug.Log("zz send msg");

    }

    void RecvMsgCallback(ByteArray bytes)
    {
        W2C_MSG msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MSG>(bytes);

        UnityEngine.Debug.Log("zz recv msg");
        List<INFO_MSG> ll = msg.notices;


        // Every notice is queued before ShowMsg runs, and that call shows at most the first one.
        for (int i = 0; i < msg.notices.Count; i++)
        {
           
            MsgData msgData = new MsgData();
            msgData.DataParse(msg.notices[i]);
            msgDataQueue.Enqueue(msgData);


        }

        ShowMsg();


    }


    public void ShowMsg()
    {
        if (bShowSign == true)
        {
            return;
        }


        if (msgDataQueue.Count > 0)
        {
            MsgData data = msgDataQueue.Dequeue();
            string strShowText = string.Empty;
            string tempMsg = string.Empty;

            // An empty language id means inline text made of '^'-separated parts. Each part is a
            // two-character language code, one separator character, then the text. For
            // "ab:Hi^cd:Yo" and language "cd", tempMsg becomes "Yo". The trailing '^' is trimmed
            // first so no empty part is produced. If no part matches, tempMsg ends up empty.
            if (data.iMsgLanId == string.Empty)
            {
                tempMsg = data.strMsgContent;
                tempMsg = tempMsg.TrimEnd('^');
                string[] MsgArray = tempMsg.Split('^');
                Dictionary<LanguageType, string> dicData = new Dictionary<LanguageType, string>();

                for (int i = 0; i < MsgArray.Length; i++)
                {
                    string tstr = MsgArray[i];
                    string tempstr = tstr.Substring(0, 2);
                    string tstr1 = tstr.Remove(0, 3);
                    if (string.Equals(tempstr, LanguageRead.lanType()))
                    {
                        tempMsg = tstr1;
                        break;

                    }
                    tempMsg = string.Empty;
                }                                          
            }
           
            else
            {
                 tempMsg = LanguageRead.TextById(data.iMsgLanId);
            }
            
            // Parameters are split on '|'. An empty first entry, as from an empty parameter
            // string, means the template is shown as is.
            string[] sArray = data.strMsgParams.Split('|');
            if (sArray[0] == string.Empty)
            {
                strShowText = tempMsg;
            }
            else
            {
                // The first pass wraps each parameter in angle brackets through SpliceString, so a
                // template "[str]{0} won" with parameter Bob becomes "[str]<Bob> won". One to five
                // parameters are handled.
                switch (sArray.Length)
                {
                    case 1:
                        
                        strShowText = string.Format(tempMsg, SpliceString(sArray[0]));
                        break;
                    case 2:
                        
                        strShowText = string.Format(tempMsg, SpliceString(sArray[0]), SpliceString(sArray[1]));
                        break;
                    case 3:
                        
                        strShowText = string.Format(tempMsg, SpliceString(sArray[0]), SpliceString(sArray[1]), SpliceString(sArray[2]));
                        break;
                    case 4:
                        
                        strShowText = string.Format(tempMsg, SpliceString(sArray[0]), SpliceString(sArray[1]), SpliceString(sArray[2]), SpliceString(sArray[3]));
                        break;
                    case 5:
                        
                        strShowText = string.Format(tempMsg, SpliceString(sArray[0]), SpliceString(sArray[1]), SpliceString(sArray[2]), SpliceString(sArray[3]), SpliceString(sArray[4]));
                        break;
                    default:
                        break;
                }

                tempMsg = strShowText;
                
                List<string> sGuild = new List<string>();
                List<string> sContent = new List<string>();
                sGuild.Clear();
                sContent.Clear();
                // For each parameter, the first [...] tag is taken in lower case and removed, then
                // the first <...> value is taken and replaced by the placeholder {i}. Tracing
                // "[str]<Bob> won" gives tag "str", content "Bob" and template "{0} won".
                for (int i = 0; i < sArray.Length; i++)
                {
                    int tKuohaoleft = tempMsg.IndexOf('[');
                    int tKuohaoRight = tempMsg.IndexOf(']');
                    string strGuild = tempMsg.Substring(tKuohaoleft + 1, tKuohaoRight - tKuohaoleft - 1);
                    strGuild = strGuild.ToLower();
                    sGuild.Add(strGuild);
                    string strfront = tempMsg.Remove(tKuohaoleft, tKuohaoRight - tKuohaoleft + 1);
                    tempMsg = strfront;


                    int jiejiahao = tempMsg.IndexOf('<');
                    int jiejiahao1 = tempMsg.IndexOf('>');
                    string strContent = tempMsg.Substring(jiejiahao + 1, jiejiahao1 - jiejiahao - 1);

                    sContent.Add(strContent);
                    string strfront1 = tempMsg.Remove(jiejiahao, jiejiahao1 - jiejiahao + 1);
                    tempMsg = strfront1;
                    string strRep = string.Format("{0}{1}{2}", "{", i, "}");
                    tempMsg = tempMsg.Insert(jiejiahao, strRep);
                }

                // Each tag decides how its value is rendered. "str" is shown in red. "itemid"
                // becomes the item's name, prefixed with the colour code at
                // itemQualityFontColor[quality - 1] and closed with "[-]". "mercenaryid" becomes
                // the red mercenary name. mapid, bodyid, unknown tags and missing configs keep the
                // raw parameter.
                for (int i = 0; i < sContent.Count; i++)
                {
                    string temp = string.Empty;
                    switch (sGuild[i])
                    {
                        case "str":
                            sArray[i] = ColorUtil.SetTextColor(sContent[i], R2Color.red);
                            break;
                        case "mapid":                            
                            break;
                        case "itemid":
                            R2CfgItem cfgItem = R2CfgItem.dataMap.Get(int.Parse(sContent[i]));
                            if (cfgItem != null)
                            {
                                string itemName = LanguageRead.TextById(cfgItem.lanNameID);
                                sArray[i] = Singleton<GameData>.Instance.itemQualityFontColor[cfgItem.quality - 1] + itemName + "[-]";
                            }
                            break;
                        case "mercenaryid":
                            if (R2CfgMercenary.dataMap.ContainsKey(int.Parse(sContent[i])))
                            {
                                R2CfgMercenary cfgMercenary00 = R2CfgMercenary.dataMap.Get(int.Parse(sContent[i]));
                                if (cfgMercenary00 != null)
                                {
                                    string Name = LanguageRead.TextById(cfgMercenary00.lanNameID);
                                    sArray[i] = ColorUtil.SetTextColor(Name, R2Color.red) + "[-]";
                                }
                            }
                            break;
                        case "bodyid":
                            break;
                        default:
                            break;
                    }
                }
                // The second pass puts the rendered values into the {i} placeholders left by the
                // extraction loop.
                switch (sArray.Length)
                {
                    case 1:
                        
                        strShowText = string.Format(tempMsg, sArray[0]);
                        break;
                    case 2:
                        
                        strShowText = string.Format(tempMsg, sArray[0], sArray[1]);
                        break;
                    case 3:
                        
                        strShowText = string.Format(tempMsg, sArray[0], sArray[1], sArray[2]);
                        break;
                    case 4:
                        
                        strShowText = string.Format(tempMsg, sArray[0], sArray[1], sArray[2], sArray[3]);
                        break;
                    case 5:
                        
                        strShowText = string.Format(tempMsg, sArray[0], sArray[1], sArray[2], sArray[3], sArray[4]);
                        break;
                    default:
                        break;
                }
            }
           
            // The finished text goes to the UI through the event; this class does not draw it.
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMsgUI, strShowText);
        }
    }

    /// <summary>
    /// Wrapping "42" as "&lt;42&gt;" lets the extraction loop find the value again by searching for
    /// '&lt;' and '&gt;'.
    /// </summary>
    string SpliceString(string param)
    {
        string temp = string.Format("<{0}>", param);
        return temp;
    }


}
