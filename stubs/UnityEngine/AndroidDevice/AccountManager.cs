// Stand-in for the Java class android.accounts.AccountManager: the accounts signed in on the device.
using System;
using System.Collections.Generic;

namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The device's account list. A plain device has none; whoever drives the device may add some to Accounts.
	/// </summary>
	public partial class AccountManager
	{
		/// <summary>The accounts signed in on the device.</summary>
		public static readonly List<Account> Accounts = new List<Account>();

		/// <summary>The account manager of the context.</summary>
		public static AccountManager get(Activity context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}
			return new AccountManager();
		}

		public Account[] getAccounts()
		{
			return Accounts.ToArray();
		}
	}
}
