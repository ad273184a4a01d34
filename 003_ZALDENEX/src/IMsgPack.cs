/// <summary>
/// A record filled from one unpacked MessagePack array (object[]; strings arrive as byte[] UTF-8),
/// by index in the order the server writes the fields.
/// </summary>
public interface IMsgPack
{
	void Parse(object[] obj);
}
