namespace ZALDENEX
{
	/// <summary>
	/// A block of local save data that turns into a MessagePack array and back.
	/// </summary>
	public interface IMsgPackSerializable
	{
		object[] Pack();

		void Unpack(object[] list);
	}
}
