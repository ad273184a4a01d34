using UnityEngine;

/// <summary>
/// The base talk event returns true without doing anything; subclasses override ExecTalk.
/// </summary>
public class ClearEventBase
{
	/// <summary>
	/// 会話イベント
	/// </summary>
	/// <returns></returns>
	public virtual bool ExecTalk(){return true;}
}
