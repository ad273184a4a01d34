/// <summary>
/// A list row that UIListItemPool keeps for reuse: CreateFromPool runs when the row is taken
/// (new or reused), DisposeFromPool when it goes back to the pool.
/// </summary>
public abstract class IListItemPool : MCView
{
	public abstract void CreateFromPool();

	public abstract void DisposeFromPool();
}
