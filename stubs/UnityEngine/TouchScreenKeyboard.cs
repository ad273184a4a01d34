// Stand-in for UnityEngine.TouchScreenKeyboard: the on-screen keyboard (there is no screen keyboard here: it opens and holds its text).
namespace UnityEngine
{
	/// <summary>
	/// On-screen keyboard. This host has none (<see cref="isSupported"/> is false); an opened keyboard stays active with its
	/// text until it is closed through <see cref="active"/>.
	/// </summary>
	public partial class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public TouchScreenKeyboardType type { get; private set; }

		bool m_Active;

		TouchScreenKeyboard(string text, TouchScreenKeyboardType type)
		{
			this.text = text;
			this.type = type;
			m_Active = true;
		}

		/// <summary>False: the host has no on-screen keyboard.</summary>
		public static bool isSupported
		{
			get { return false; }
		}

		/// <summary>Whether the keyboard is shown; setting false closes it as cancelled.</summary>
		public bool active
		{
			get { return m_Active; }
			set
			{
				if (m_Active && !value)
				{
					wasCanceled = !done;
					done = true;
				}
				m_Active = value;
			}
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default)
		{
			return new TouchScreenKeyboard(text, keyboardType);
		}
	}
}
