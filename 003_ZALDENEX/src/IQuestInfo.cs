/// <summary>
/// Base of the quest infos (QuestInfo, CampaignQuestInfo): whether the info has the server's quest
/// record, and the argument list of the quest texts.
/// </summary>
public abstract class IQuestInfo
{
	/// <summary>Number of placeholders a quest text may use ({0}..{19}).</summary>
	public const int TEXT_ARGS_MAX = 20;

	/// <summary>
	/// The info was built from the server's quest record (every constructor of the quest infos
	/// takes one); without it the master table row is read instead.
	/// </summary>
	public bool isRoc { get; private set; }

	protected IQuestInfo()
	{
		isRoc = true;
	}

	/// <summary>
	/// A fresh argument list: every slot 0, so counts can be added into it.
	/// </summary>
	protected object[] GetTextArgs()
	{
		object[] args = new object[TEXT_ARGS_MAX];
		for( int i = 0; i < args.Length; i++ )
		{
			args[i] = 0;
		}
		return args;
	}

	/// <summary>The arguments of the quest's text.</summary>
	public abstract object[] GetQuestTextArgs();
}
