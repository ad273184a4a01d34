using System;
using UnityEngine;

/// <summary>
/// Guide of a hunting ground (its explanation picture), opened from the course window. It cannot
/// be closed until its atlas has loaded; closing calls didClose.
/// </summary>
public class UIHuntGuideCtrl : MonoBehaviour
{
	private Action m_DidClose;
	private HuntStageInfo m_Info;
	private bool m_IsLoaded;

	public static UIHuntGuideCtrl Open( HuntStageInfo info, Action didClose )
	{
		UIHuntGuideCtrl ctrl = PrefabView.Open<UIHuntGuideCtrl>( "HuntSelect/UIHuntGuide" );
		ctrl.m_Info		= info;
		ctrl.m_DidClose	= didClose;
		return ctrl;
	}

	/// <summary>Loads the guide picture of the ground (the course window atlas).</summary>
	public void LoadAtlas( SceneHuntSelectModel model )
	{
		m_IsLoaded = false;
		model.LoadWindowAtlas( m_Info, ( UIAtlas atlas ) =>
		{
			UISprite sprite = GetComponentInChildren<UISprite>();
			if( sprite != null && atlas != null )
			{
				sprite.atlas		= atlas;
				sprite.spriteName	= Localization.Localize( "TEX_HUNT_GUIDE_" + m_Info.HuntID.ToString( "x8" ) );
			}
			m_IsLoaded = true;
		});
	}

	private void onClose()
	{
		if( !m_IsLoaded )
		{
			return;
		}
		if( m_DidClose != null )
		{
			Action didClose = m_DidClose;
			m_DidClose = null;
			didClose();
		}
		Destroy( gameObject );
	}

	public void forceClose()
	{
		m_IsLoaded = true;
		onClose();
	}
}
