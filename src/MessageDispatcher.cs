/*
 * Routes integer-keyed events and network messages to the callbacks subscribed to them. The
 * register methods lazily create one static Hashtable per kind and keep a single handler object
 * per key, whose multicast event gathers every callback added for that key. The process methods
 * look up that handler and invoke all of its callbacks, and messages also pass along the payload
 * bytes and are timed. Both tables are static, so all instances share the same registrations.
 */
using System.Collections;

public class MessageDispatcher : Singleton<MessageDispatcher>
{
    public delegate void GameEventFunc();
    public delegate void GameMsgFunc(LanveTo.ByteArray bytes);

    /// <summary>
    /// Maps event type to EventHandler; it stays null until the first RegeditEventFunc, so
    /// ProcessEvent before then does nothing.
    /// </summary>
    static Hashtable ms_kEventHashtable;
    static Hashtable ms_kMsgHashtable;

    public MessageDispatcher()
    {

    }

    public void ProcessEvent(int iEventType)
    {
        if (ms_kEventHashtable != null)
        {
            EventHandler kEventHandler;
            // A missing key makes the Hashtable indexer return null, so types with no registration
            // fall through silently.
            kEventHandler = (EventHandler)ms_kEventHashtable[iEventType];
            if (kEventHandler != null)
            {
                kEventHandler.HandlerEvent();
            }
        }
    }

    public void ProcessMsg(int iMsgType, LanveTo.ByteArray bytes)
    {
        if (ms_kMsgHashtable != null)
        {
            MsgHandler kMsgHandler;
            kMsgHandler = (MsgHandler)ms_kMsgHashtable[iMsgType];
            if (kMsgHandler != null)
            {
                // The handler call is bracketed by timing calls keyed on the message type's
                // decimal string, e.g. type 1001 is timed under "1001".
                TimeDebugTool.BeginTest(iMsgType.ToString());
                kMsgHandler.HandlerMsg(iMsgType, bytes);
                TimeDebugTool.PrintTest(iMsgType.ToString(), 0.001f);
            }
        }
    }

    public void RegeditEventFunc(int iEventType, GameEventFunc Func)
    {
        if (ms_kEventHashtable == null)
        {
            ms_kEventHashtable = new Hashtable();
        }

        EventHandler kEventHandler;
        kEventHandler = (EventHandler)ms_kEventHashtable[iEventType];
        // The first registration for a key creates and stores the handler, and later ones only add
        // to its event, so registering the same callback twice makes it run twice per dispatch.
        if (kEventHandler == null)
        {
            kEventHandler = new EventHandler();
            kEventHandler.m_kEventHandlerFunc += Func;
            ms_kEventHashtable.Add(iEventType, kEventHandler);
        }
        else
        {
            kEventHandler.m_kEventHandlerFunc += Func;
        }
    }

    public void UnRegeditEventFunc(int iEventType, GameEventFunc Func)
    {
        if (ms_kEventHashtable != null)
        {
            EventHandler kEventHandler;
            kEventHandler = (EventHandler)ms_kEventHashtable[iEventType];
            if (kEventHandler != null)
            {
                // Removes one subscription of Func; the handler stays in the table even when
                // empty, and dispatching to it then invokes nothing.
                kEventHandler.m_kEventHandlerFunc -= Func;
            }
        }
    }

    public void RegeditMsgFunc(int iMsgType, GameMsgFunc Func)
    {
        if (ms_kMsgHashtable == null)
        {
            ms_kMsgHashtable = new Hashtable();
        }

        MsgHandler kMsgHandler;
        kMsgHandler = (MsgHandler)ms_kMsgHashtable[iMsgType];
        if (kMsgHandler == null)
        {
            kMsgHandler = new MsgHandler();
            kMsgHandler.m_kMsgHandlerFunc += Func;
            ms_kMsgHashtable.Add(iMsgType, kMsgHandler);
        }
        else
        {
            kMsgHandler.m_kMsgHandlerFunc += Func;
        }
    }

    public void UnRegeditMsgFunc(int iMsgType, GameMsgFunc Func)
    {
        if (ms_kMsgHashtable != null)
        {
            MsgHandler kMsgHandler;
            kMsgHandler = (MsgHandler)ms_kMsgHashtable[iMsgType];
            if (kMsgHandler != null)
            {
                kMsgHandler.m_kMsgHandlerFunc -= Func;
            }
        }
    }

    public class EventHandler
    {
        public event GameEventFunc m_kEventHandlerFunc;

        public void HandlerEvent()
        {
            if (m_kEventHandlerFunc != null)
            {
                m_kEventHandlerFunc();
            }
        }
    }

    public class MsgHandler
    {
        public event GameMsgFunc m_kMsgHandlerFunc;

        public void HandlerMsg(int iMsgType, LanveTo.ByteArray bytes)
        {
            if (m_kMsgHandlerFunc != null)
            {
                m_kMsgHandlerFunc(bytes);
            }
        }
    }
}
