using System;
using UnityEngine;

/// <summary>
/// UI of the zombie (card) menu: binds the mode buttons (ZSModeBtn, one per
/// ZombieMergeDefine.EMode in child order) and the return button to the scene, turns them on and
/// off while a scene change is pending, and plays the opening tweens.
/// </summary>
public class ZombieSelectUIMng : MonoBehaviour
{
	private SceneZombieSelect m_Scene;
	private ZSModeBtn[] m_ModeBtns = new ZSModeBtn[0];
	private UIButton m_ReturnBtn;

	public void Init( SceneZombieSelect scene )
	{
		m_Scene = scene;

		m_ModeBtns = GetComponentsInChildren<ZSModeBtn>( true );
		for( int i = 0; i < m_ModeBtns.Length; i++ )
		{
			m_ModeBtns[i].Init( scene, i );
		}
		foreach( ZSModeBtnBadge badge in GetComponentsInChildren<ZSModeBtnBadge>( true ) )
		{
			badge.Init();
		}

		GameObject back = FindChild( "Button_Back" );
		if( back != null )
		{
			m_ReturnBtn = back.GetComponent<UIButton>();
			UIButtonMessage msg = back.GetComponent<UIButtonMessage>() ?? back.AddComponent<UIButtonMessage>();
			msg.target = scene.gameObject;
			msg.functionName = "BtnReturn";
		}
	}

	private GameObject FindChild( string name )
	{
		foreach( Transform t in GetComponentsInChildren<Transform>( true ) )
		{
			if( t.name == name )
			{
				return t.gameObject;
			}
		}
		return null;
	}

	public void DisableReturn() { SetReturn( false ); }
	public void EnableReturn()  { SetReturn( true ); }

	private void SetReturn( bool enable )
	{
		if( m_ReturnBtn != null )
		{
			UIButtonExtension.SetEnable( m_ReturnBtn, enable );
		}
	}

	public void DisableBtn() { SetModeBtns( false ); }
	public void EnableBtn()  { SetModeBtns( true ); }

	private void SetModeBtns( bool enable )
	{
		foreach( ZSModeBtn btn in m_ModeBtns )
		{
			if( btn == null )
			{
				continue;
			}
			UIButton button = btn.GetComponent<UIButton>();
			if( button != null )
			{
				UIButtonExtension.SetEnable( button, enable );
			}
			Collider col = btn.GetComponent<Collider>();
			if( col != null )
			{
				col.enabled = enable;
			}
		}
	}

	/// <summary>Plays the opening tweens of the menu from their start.</summary>
	public void PlayTweenAnimation()
	{
		foreach( UITweener tw in GetComponentsInChildren<UITweener>( true ) )
		{
			tw.Reset();
			tw.Play( true );
		}
	}

	/// <summary>
	/// Called when the player came back from hunt select because the card box is full: offers to
	/// expand the box (shop), merge or sell.
	/// </summary>
	public void BtnExtension()
	{
		PlayerCardInfo cards = GameMng.Inst.PlayerInfo.Card;
		if( cards == null || cards.Num < cards.MaxCard )
		{
			return;
		}
		PopupCardlimit dialog = PopupCardlimit.Open();
		dialog.DidButton0 += dialog.Dispose;
		dialog.DidButton0 += () => ScenePay.GoToScenePay( null );
		dialog.DidButton1 += dialog.Dispose;
		dialog.DidButton1 += () => m_Scene.PressStageBtn( (int)ZombieMergeDefine.EMode.eMerge );
		dialog.DidButton2 += dialog.Dispose;
		dialog.DidButton2 += () => m_Scene.PressStageBtn( (int)ZombieMergeDefine.EMode.eSell );
	}
}
