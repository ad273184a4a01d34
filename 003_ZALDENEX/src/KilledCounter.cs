using UnityEngine;

/// <summary>
/// KilledCounter class.
/// </summary>
public class	KilledCounter
{
	//-------------------------------------------
	/// <summary>
	/// Initializes a new instance of the <see cref="KilledCounter"/> class.
	/// </summary>
	public KilledCounter()
	{
		// Rest of 0 means a new counter is already clear until Set is called.
		ID		= 0;
		Rest	= 0;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public int	ID
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the rest.
	/// </summary>
	/// <value>The rest.</value>
	public int	Rest
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Set the specified targetId and normCount.
	/// </summary>
	/// <param name="targetId">Target identifier.</param>
	/// <param name="normCount">Norm count.</param>
	public void	Set( int targetId, int normCount )
	{
		ID		= targetId;
		Rest	= normCount;
	}
	//-------------------------------------------
	/// <summary>
	/// Add the specified id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void	Add( int id )
	{
		// Only kills of the target ID count, and Rest never drops below zero.
		if ( id == ID && Rest > 0 )
			Rest--;
	}
	//-------------------------------------------
	/// <summary>
	/// Determines whether this instance is clear.
	/// </summary>
	/// <returns><c>true</c> if this instance is clear; otherwise, <c>false</c>.</returns>
	public bool	IsClear()
	{
		// Rest <= 0 also treats a negative norm passed to Set as already cleared.
		return ( Rest <= 0 ) ? true : false;
	}
	//-------------------------------------------
	/// <summary>
	/// Dump this instance.
	/// </summary>
	public string	Dump()
	{
		return "ID:" + ID.ToString() + ", Rest:" + Rest.ToString();
	}
}
