/// <summary>
/// 非同期実行によるリザルト作る
/// </summary>
public abstract class IMRController
{
	/// <summary>
	/// Arguments are untyped, so each subclass decides what it expects.
	/// </summary>
	public abstract void Play( params object[] args );
	public abstract void Update();
    public abstract void PanelTouch_OnClick();
}
