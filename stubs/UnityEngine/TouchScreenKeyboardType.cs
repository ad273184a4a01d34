// Stand-in for UnityEngine.TouchScreenKeyboardType: the layout of the on-screen keyboard.
namespace UnityEngine
{
	/// <summary>On-screen keyboard layouts.</summary>
	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress,
	}
}
