// Stand-in for the billing plugin's IabResult: the response code and message of a failed store request.

/// <summary>
/// Outcome of a store request that failed.
/// </summary>
public class IabResult
{
	public IabResult(int response, string message)
	{
		Response = response;
		Message = message;
	}

	/// <summary>The store's response code.</summary>
	public int Response { get; private set; }

	/// <summary>What went wrong.</summary>
	public string Message { get; private set; }
}
