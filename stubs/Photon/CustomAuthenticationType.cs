// Stand-in for PUN's CustomAuthenticationType: the kind of authentication the client asks for.

/// <summary>
/// Kind of authentication service.
/// </summary>
public enum CustomAuthenticationType
{
	/// <summary>The game's own authentication service, given parameters by AddAuthParameter.</summary>
	Custom,
}
