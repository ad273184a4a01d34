/*
 * Holds the footer buttons and the quest icon. Buttons are addressed by casting EButton to an
 * index into _Buttons, so the serialized array order must follow the enum; eAll is handled only by
 * SetButtonEnabled. Init stores the model that SetTutorialButtonEnabled later uses to recheck each
 * button by its object name.
 */
using UnityEngine;

public class UIFooterView : MonoBehaviour
{
	public enum EButton
	{
		eHunt,
		eArena,
		eQuest,
		eDeadMan,
        eMulti,
        eAccess,
        eAll
	}

	[SerializeField]
	private UIFooterButton[] _Buttons = null;

    [SerializeField]
    private UIFooterQuestIcon _QuestIcon = null;

	private UIFooterModel m_Model;

	public UIFooterButton this[EButton key]
	{
		get
		{
			return _Buttons[(int)key];
		}
	}

	public void Init(UIFooterModel model)
	{
		foreach ( var btn in this._Buttons )
		{
			btn.Init(model.IsTutorial);
			if ( !model.IsTutorial )
			{
				continue;
			}

			// During the tutorial, each button is enabled or disabled by its object name.
			btn.SetButtonEnabled(model.IsEnableByTutorial(btn.gameObject.name));
		}

        this._QuestIcon.Init(model.IsOrderCampaignQuest, model.IsOrderQuest);

		this.m_Model = model;
	}

    public void Dispose()
    {
        if (this._Buttons != null)
		{
			foreach (var btn in this._Buttons)
			{
				btn.Dispose();
			}
			// After this, the indexer and the button methods can no longer be used.
			this._Buttons = null;
		}

        if (this._QuestIcon != null)
        {
            this._QuestIcon.Dispose();
        }
    }

	public void SetButtonEnabled(EButton type, bool isEnabled)
    {
        if ( type == EButton.eAll )
        {
            foreach ( var btn in this._Buttons )
            {
                btn.SetButtonEnabled(isEnabled);
            }
        }
        else
        {
		    this._Buttons[(int)type].SetButtonEnabled(isEnabled);
        }
	}

	public void SetTutorialButtonEnabled()
	{
		foreach ( var btn in this._Buttons )
		{
			btn.SetButtonEnabled(this.m_Model.IsEnableByTutorial(btn.gameObject.name));
		}
	}
}
