using UnityEngine;

/// <summary>
/// HuntCardGetInfo class.
/// </summary>
public class HuntCardGetInfo
{
	//-------------------------------------------
	/// <summary>
	/// Initializes a new instance of the <see cref="HuntCardGetInfo"/> class.
	/// </summary>
	public HuntCardGetInfo( HuntCardInfo huntCardinfo, HuntDefine.EResType type, int status )
	{
		// card info.
		HuntCardInfo	= huntCardinfo;

		// result type.
		ResultType		= type;

		// result status.
		ResultStatus	= status;

		// get hunt time.
		GetHuntTime		= 0;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the hunt card info.
	/// </summary>
	/// <value>The hunt card info.</value>
	public HuntCardInfo	HuntCardInfo
	{
		get; private set;
	}
	//-------------------------------------------
	public HuntDefine.EResType	ResultType
	{
		get; private set;
	}
	//-------------------------------------------
	public int	ResultStatus
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the get hunt time.
	/// </summary>
	/// <value>The get hunt time.</value>
	public int	GetHuntTime
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the hunt time.
	/// </summary>
	/// <value>The get hunt time.</value>
	public void	AddHuntTime( int time )
	{
		// Despite the name, this overwrites the time rather than adding to it.
		GetHuntTime		= time;
	}
}
