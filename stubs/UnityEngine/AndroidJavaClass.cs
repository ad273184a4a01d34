// Stand-in for UnityEngine.AndroidJavaClass: a Java class reached through the bridge, for its static fields and methods.
namespace UnityEngine
{
	/// <summary>
	/// The class itself rather than an instance: GetStatic and CallStatic reach the stand-in type's statics.
	/// </summary>
	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(FindClass(className), null)
		{
		}
	}
}
