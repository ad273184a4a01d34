/*
 * Shared base for the present detail windows. It holds the DidClose and DidReturn callbacks, sets
 * the partner's character icon and picks the info text by _isSend. Subclasses provide onEnter.
 */
using System;
using UnityEngine;

// RとSの共通部分
public abstract class IUIAcPresentWnd : IUIAcDeviceContents
{
    public Action DidClose;
    public Action DidReturn;

    protected bool _isSend;

    protected abstract void onEnter();

    protected ItemIconAtlas m_Atlas = new ItemIconAtlas();

    protected IUIAcPresentWnd()
        : base()
    {

    }

    protected virtual void Init()
    {
        InitInternalLabel(false);
        InitInternalButton(false);
    }

    /// <summary>
    /// Looks up the avatar by id and gives its No to the first CharaIconLoadApply child as another
    /// player's character.
    /// </summary>
    protected void LoadIcon(int iconId)
    {
        AvatarInfo info = AvatarInfo.GetInfoByID(iconId);

        CharaIconLoadApply iconLoad = this.transform.GetComponentInChildren<CharaIconLoadApply>();
        iconLoad.MY_CHARA = false;
        iconLoad.CHARA_NO = info.No;
    }

    /// <summary>
    /// Callbacks are dropped before the base teardown so none run afterwards.
    /// </summary>
    protected override void SelfDispose()
    {
        this.DidClose = null;
        this.DidReturn = null;
        base.SelfDispose();
    }

    protected override void Btn_EntryReturn(bool isEntry)
    {
        // The base always gets false, whatever isEntry is.
        base.Btn_EntryReturn(false);

        if (_isSend)
        {
            SetInfoText("RECENT_FIX_MESSAGE_019", true);
        }
        else
        {
            SetInfoText("RECENT_FIX_MESSAGE_018", true);
        }
    }

    protected override void Btn_Return()
    {
        if ( DidReturn != null )
        {
            DidReturn();
        }
    }

    public virtual void onClose()
    {
        if (DidClose != null)
        {
            DidClose();
        }
    }
}
