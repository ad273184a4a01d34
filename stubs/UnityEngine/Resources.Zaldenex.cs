// Stand-in for UnityEngine.Resources (members the game calls): unloading unused assets, which here has nothing to free.
namespace UnityEngine
{
	public partial class Resources
	{
		/// <summary>Frees assets nothing refers to; the stand-in's assets are plain objects the garbage collector frees, so this only collects.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			System.GC.Collect();
			AsyncOperation op = new AsyncOperation();
			op.m_IsDone = true;
			op.m_Progress = 1f;
			return op;
		}
	}
}
