// Part of the Photon stand-in (the server side of PUN's custom authentication): the Photon server asks the game's
// authentication service whether a connection's parameters are valid before it lets the client in.
using System;
using System.Net.Http;
using System.Text.RegularExpressions;

/// <summary>
/// Custom authentication as the Photon server does it: a GET of the service with the client's parameters
/// (AuthenticationValues.AuthGetParameters), answered with JSON whose ResultCode is 1 when the client may connect.
/// The server runs on this machine, so the service asked is the one at the address the client connects to:
/// http://{address}:{port}/photon/auth.
/// </summary>
internal static class PhotonCustomAuthentication
{
	private const string SERVICE_PATH = "/photon/auth";
	private const int RESULT_OK = 1;
	private static readonly HttpClient s_Client = new HttpClient();

	/// <summary>
	/// Asks the service at address:port about the parameters; true when it answers ResultCode 1, false when it refuses
	/// or cannot be reached.
	/// </summary>
	public static bool Authenticate(string address, int port, AuthenticationValues values)
	{
		try
		{
			string url = "http://" + address + ":" + port + SERVICE_PATH + "?" + values.AuthGetParameters;
			string answer = s_Client.GetStringAsync(url).GetAwaiter().GetResult();
			Match code = Regex.Match(answer, "\"ResultCode\"\\s*:\\s*(\\d+)");
			return code.Success && int.Parse(code.Groups[1].Value) == RESULT_OK;
		}
		catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException)
		{
			return false;
		}
	}
}
