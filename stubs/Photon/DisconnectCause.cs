// Stand-in for PUN's DisconnectCause: why a connection failed or ended.

/// <summary>
/// Why a connection to the Photon server failed or was lost.
/// </summary>
public enum DisconnectCause
{
	ExceptionOnConnect,
	SecurityExceptionOnConnect,
	Exception,
	TimeoutDisconnect,
	InternalReceiveException,
	DisconnectByServer,
	DisconnectByServerLogic,
	DisconnectByServerUserLimit,
	InvalidAuthentication,
	MaxCcuReached,
	InvalidRegion,
	AuthenticationTicketExpired,
}
