using System;

/// <summary>
/// Percentages shown with a fixed number of decimals, cut (not rounded) so that a value just under
/// a whole number never shows as that number.
/// </summary>
public static class PercentFormat
{
	/// <summary>
	/// The value cut to the given decimals, written with the format (e.g. 99.9999, 3, "0.000" gives
	/// "99.999").
	/// </summary>
	public static string FormatToString(float value, int decimals, string format)
	{
		decimal scale = (decimal)Math.Pow(10, decimals);
		decimal cut = Math.Truncate((decimal)value * scale) / scale;
		return cut.ToString(format);
	}

	/// <summary>
	/// Shows a re-death progress ratio (1 = 100%) on the label as a percentage with three decimals.
	/// </summary>
	public static void SetReDeathProgress(UILabel label, float ratio)
	{
		label.text = FormatToString(ratio * 100f, 3, "0.000") + "%";
	}
}
