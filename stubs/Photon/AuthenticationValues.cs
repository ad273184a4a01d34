// Stand-in for PUN's AuthenticationValues: the authentication type and parameters sent when connecting.
using System;

/// <summary>
/// Authentication type and parameters for the next connection.
/// </summary>
public class AuthenticationValues
{
	/// <summary>Kind of authentication.</summary>
	public CustomAuthenticationType AuthType { get; set; }

	/// <summary>The parameters as a query string, e.g. "user=12&amp;pass=abc".</summary>
	public string AuthGetParameters { get; private set; }

	/// <summary>
	/// Adds a parameter to the query string, both parts escaped.
	/// </summary>
	public void AddAuthParameter(string key, string value)
	{
		string ampersand = string.IsNullOrEmpty(AuthGetParameters) ? "" : "&";
		AuthGetParameters = string.Format("{0}{1}{2}={3}", AuthGetParameters, ampersand, Uri.EscapeDataString(key), Uri.EscapeDataString(value));
	}
}
