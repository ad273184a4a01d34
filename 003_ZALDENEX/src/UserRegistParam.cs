/// <summary>
/// Choices made at player registration.
/// </summary>
public static class UserRegistParam
{
	/// <summary>
	/// Age bracket for the spending cap; the value indexes ScenePay.i_PayLimit.
	/// </summary>
	public enum EAgeType
	{
		SixteenOrMore = 0,
		OverTwenty = 1,
	}
}
