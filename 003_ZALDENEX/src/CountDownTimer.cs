using System;

/// <summary>
/// Time limit of a quest: the remaining seconds the server gave, counted from the server clock.
/// A timer made without a time never runs out.
/// </summary>
public class CountDownTimer
{
	/// <summary>The end time and the time left.</summary>
	public TimeLimitCounter Limit { get; private set; }

	public CountDownTimer()
	{
		Limit = new TimeLimitCounter();
	}

	/// <summary>
	/// leastTime: seconds left from now.
	/// </summary>
	public CountDownTimer( ulong leastTime ) : this()
	{
		Limit.UpdateRestTime( leastTime );
	}

	/// <summary>The time has run out.</summary>
	public bool isLimit
	{
		get { return !Limit.isEternal && !Limit.isValid; }
	}

	/// <summary>The timer has an end and it has not come yet (a time limit is to be shown).</summary>
	public bool isValid
	{
		get { return !Limit.isEternal && Limit.isValid; }
	}

	/// <summary>End date (JST) parts.</summary>
	public int Month	{ get { return EndDate.Month; } }
	public int Day		{ get { return EndDate.Day; } }
	public int Hour		{ get { return EndDate.Hour; } }
	public int Min		{ get { return EndDate.Minute; } }

	private DateTime EndDate
	{
		get { return ZALDENEX.UnixTimeHelper.GetDateTimeJST( Limit.EndTime ); }
	}
}
