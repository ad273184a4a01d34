/// <summary>
/// The three panels of a side-scrolling page view, left to right; the values index the panels.
/// </summary>
public enum UIScrollPos
{
	LEFT,
	CENTER,
	RIGHT,
}
