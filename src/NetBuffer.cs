/// <summary>
/// Fixed byte buffer sized by NetworkDef.ms_nBufferSize, with a used-byte count.
/// </summary>
public class NetBuffer
{
    public int m_nBytes = 0;
    public byte[] m_bytes = new byte[NetworkDef.ms_nBufferSize];
}

public class NetworkDef
{
    public static float ms_fHeartBeatTime = 5.0f;
    public static int ms_nBufferSize = 500 * 1024;
}
