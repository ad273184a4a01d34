/*
 * Displays one attachment entry's name, icon, card background and ReDeath mark, and lets an owner
 * react to removal through DidRemove.
 */
using UnityEngine;
using System;

/// <summary>
/// 添付品ログ表示を行うためのクラス
/// </summary>
public class IUIAcAttachment : MCView, IDisposable
{
	public Action DidRemove;

	private AttachmentInfo m_Info = null;

	[SerializeField] UILabel  Label_Item_Name;
	[SerializeField] UISprite Item_Dummy;
	[SerializeField] UISprite Card_Dummy;
	[SerializeField] UISprite Face_Card_BG_S;
	[SerializeField] GameObject reDeathMark;

	public AttachmentInfo Info
	{
		get{ return m_Info; }
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void Init(AttachmentInfo info, ItemIconAtlas atlas)
	{			
		// A null info leaves both the view and Info unchanged.
		if( info == null ){
			return;
		}

		//UISprite panelを削除
		UIPanel panel = transform.GetComponent< UIPanel >();
		if( panel != null )
		{
			Destroy( panel );
		}
		
		m_Info = info;
		
		Label_Item_Name.SetLavelWithScaling(  PresentName.GetName( m_Info.PresentType, m_Info.TemplateId ));

		atlas.SetSprite( Item_Dummy, Card_Dummy, info.PresentType, info.TemplateId, CardResourceDefine.ESpriteType.eIcon );

		Face_Card_BG_S.enabled = info.isCard;

		reDeathMark.SetActive(info.isReDeath);
	}

	public void Dispose()
	{
		// Once disposed, onEnter no longer calls anyone.
		DidRemove = null;
	}


	private void onEnter()
	{
		// Does nothing when no handler is attached.
		if( DidRemove != null ){
			DidRemove();
		}
	}
	
}
