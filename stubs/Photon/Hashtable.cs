// Stand-in for ExitGames.Client.Photon.Hashtable: the property table of players and rooms; a missing key reads as null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	/// <summary>
	/// Custom properties of a player or room.
	/// </summary>
	public class Hashtable : Dictionary<object, object>
	{
		/// <summary>
		/// The value of the key, or null when the key is missing.
		/// </summary>
		public new object this[object key]
		{
			get
			{
				object value;
				TryGetValue(key, out value);
				return value;
			}
			set { base[key] = value; }
		}

		/// <summary>
		/// Copies the entries into this table; an entry with a null value removes its key.
		/// </summary>
		internal void Merge(Hashtable from)
		{
			foreach (KeyValuePair<object, object> entry in from)
			{
				if (entry.Value == null)
				{
					Remove(entry.Key);
				}
				else
				{
					base[entry.Key] = entry.Value;
				}
			}
		}
	}
}
