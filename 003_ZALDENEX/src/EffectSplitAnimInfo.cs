/// <summary>
/// One part of an effect animation played on its own in quick (skip) mode: its first and last
/// frame.
/// </summary>
public class EffectSplitAnimInfo
{
	public int StartFrame { get; private set; }
	public int EndFrame { get; private set; }

	public EffectSplitAnimInfo( int startFrame, int endFrame )
	{
		StartFrame	= startFrame;
		EndFrame	= endFrame;
	}
}
