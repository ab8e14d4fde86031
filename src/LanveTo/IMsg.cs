namespace LanveTo
{
    /// <summary>
    /// A message or record the client sends: Write lays out the body, GetProtoID gives the id the
    /// frame carries (see ProtoID).
    /// </summary>
    public interface IMsgWriter
    {
        void Write(ByteArray bytes);
        short GetProtoID();
    }

    /// <summary>
    /// A message or record the client receives: Read takes the fields in wire order.
    /// </summary>
    public interface IMsgReader
    {
        void Read(ByteArray bytes);
        short GetProtoID();
    }
}
