/// <summary>
/// Memory helpers used around scene switches and loads.
/// </summary>
public static class Memory
{
	/// <summary>
	/// Runs a full garbage collection.
	/// </summary>
	public static void GCCollect()
	{
		System.GC.Collect();
	}
}
