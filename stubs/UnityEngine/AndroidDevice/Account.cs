// Stand-in for android.accounts.Account: one account on the device (name and type).
namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// An account, e.g. type "com.google".
	/// </summary>
	public partial class Account
	{
		public string name;
		public string type;

		public Account(string name, string type)
		{
			this.name = name;
			this.type = type;
		}
	}
}
