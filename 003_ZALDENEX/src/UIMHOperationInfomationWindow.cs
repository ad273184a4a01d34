/*
 * Shows the selected operation's image, name, area and overview in a panel that slides between a
 * right and a left anchor. Moves and fades store a completion callback that OnTweenEnd or
 * OnTweenAlphaEnd runs once and clears. The back-cancel object is active while they run.
 * updateOperationInfomation fades the current content out before replacing it, and
 * ChangeInfomation then slides the panel in at whichever side it sits.
 */
using System;
using UnityEngine;

public class UIMHOperationInfomationWindow : MonoBehaviour
{
	// ===========================================================================
	// Field

	[SerializeField]
	SceneMultiHuntPrepare m_SceneMHP;

	[SerializeField]
	UILabel m_LabelOperationName;

	[SerializeField]
	UILabel m_LabelOperationArea;

	[SerializeField]
	UILabel m_LabelOperationOverview;

	[SerializeField]
	GameObject m_ObjPassword;

	[SerializeField]
	UILabel m_LabelPassword;

	[SerializeField]
	TweenPosition m_TweenPosition;
	
	[SerializeField]
	TweenAlpha m_TweenAlpha;

	[SerializeField]
	Transform m_RightPosition;

	[SerializeField]
	Transform m_LeftPosition;
	
	[SerializeField]
	MultiHuntImageLoader m_ImageLoader;

	[SerializeField]
	UIAnchor m_Anchor;

    [SerializeField]
    private GameObject m_ObjectBackCancel;

	MultiPlayOperationInfo m_info;
	MultiHuntRewardWindow m_RewardWindow;

	/// <summary>
	/// True while the panel sits at the left anchor; it flips as soon as a move starts, not when it
	/// ends.
	/// </summary>
	bool m_PositioningLeftFlag = false;

	System.Action m_didTweenEnd;
	System.Action m_didTweenAlphaEnd;

	bool m_IsTweening = false;

	// ===========================================================================
	// Functions

	public void changePositionToLeft( System.Action didEnd )
	{	
		// Already on the left: the callback runs at once and no tween starts.
		if( m_PositioningLeftFlag ) {
			if( didEnd != null ) { didEnd(); } return;
		}

		m_didTweenEnd = didEnd;
		m_PositioningLeftFlag = true;

		m_TweenAlpha.duration = 0.3f;
		m_TweenPosition.from = m_RightPosition.localPosition;
		m_TweenPosition.to = m_LeftPosition.localPosition;
		// Reset before Play so the position tween restarts from the new from value.
		m_TweenPosition.Reset();
		m_TweenPosition.enabled = true;
		m_TweenPosition.Play( true );

		m_IsTweening = true;

        // バックカンセル
        m_ObjectBackCancel.SetActive(true);
	}

	public void changePositionToRight( System.Action didEnd )
	{	
		// Already on the right: the callback runs at once.
		if( !m_PositioningLeftFlag ) {
			if( didEnd != null ) { didEnd(); } return;
		}
		
		m_didTweenEnd = didEnd;
		m_PositioningLeftFlag = false;
		
		m_TweenAlpha.duration = 0.3f;
		m_TweenPosition.from = m_LeftPosition.localPosition;
		m_TweenPosition.to = m_RightPosition.localPosition;
		m_TweenPosition.Reset();
		m_TweenPosition.enabled = true;
		m_TweenPosition.Play( true );

		m_IsTweening = true;

		// バックカンセル
		m_ObjectBackCancel.SetActive(true);
	}

	void SlideIn( System.Action didEnd )
	{
		m_didTweenEnd = didEnd;

		if( !m_PositioningLeftFlag ) {
			// The slide starts 200 units outside the current anchor, right of the right one or
			// left of the left one; e.g. a right anchor at x 300 slides in from x 500.
			m_TweenPosition.from = new Vector3( m_RightPosition.localPosition.x + 200.0f, m_RightPosition.localPosition.y, m_RightPosition.localPosition.z );
			m_TweenPosition.to = m_RightPosition.localPosition;
		} else {
			m_TweenPosition.from = new Vector3( m_LeftPosition.localPosition.x - 200.0f, m_LeftPosition.localPosition.y, m_LeftPosition.localPosition.z );
			m_TweenPosition.to = m_LeftPosition.localPosition;
		}

		m_TweenPosition.duration = 0.2f;
		m_TweenPosition.Reset();
		m_TweenPosition.enabled = true;
		m_TweenPosition.Play( true );
		
		// Alpha rises from 0 to 1 over the same 0.2 s as the move.
		m_TweenAlpha.duration = 0.2f;
		m_TweenAlpha.from = 0.0f;
		m_TweenAlpha.to = 1.0f;
		m_TweenAlpha.Reset();
		m_TweenAlpha.enabled = true;
		m_TweenAlpha.Play( true );

		m_IsTweening = true;

		// バックカンセル
		m_ObjectBackCancel.SetActive(true);
	}

	void FadeOut( System.Action didEnd )
	{
		// Kept apart from m_didTweenEnd, so a fade and a position move can each hold their own
		// callback.
		m_didTweenAlphaEnd = didEnd;

		m_TweenAlpha.duration = 0.2f;
		m_TweenAlpha.from = 1.0f;
		m_TweenAlpha.to = 0.0f;
		m_TweenAlpha.Reset();
		m_TweenAlpha.enabled = true;
		m_TweenAlpha.Play( true );

		m_IsTweening = true;

		// バックカンセル
		m_ObjectBackCancel.SetActive(true);
	}

	public void updateOperationInfomation( MultiPlayOperationInfo info )
	{
		// The first info is shown at once without fade or sound; an info with the same TemplateID
		// as the shown one changes nothing.
		if( m_info != null ) {
			if( m_info.TemplateID == info.TemplateID ) {
				return;
			}
		} else {
			ChangeInfomation( info );
			return;
		}

		// For a different operation a sound plays, and the content is swapped only after the
		// fade-out ends.
		AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1019, false, false);
		this.FadeOut( () =>
		             { 	
		             ChangeInfomation( info );					
		             } 
			);
	}

	void ChangeInfomation( MultiPlayOperationInfo info )
	{
		m_info = info;

		// A null info hides the three labels and skips the image loader; the slide-in still runs.
		if( m_info != null ) { 
			m_ImageLoader.Init( info.OperationImgURL );
			m_LabelOperationName.enabled = true;
			m_LabelOperationArea.enabled = true;
			m_LabelOperationOverview.enabled = true;
            m_LabelOperationName.SetLavelWithScaling(info.OperationName);
            m_LabelOperationArea.SetLavelWithScaling(info.OperationArea);
            m_LabelOperationOverview.SetLavelWithScaling(info.OperationOverView);
        }
		else {
			m_LabelOperationName.enabled = false;
			m_LabelOperationArea.enabled = false;
			m_LabelOperationOverview.enabled = false;
		}

		SlideIn( null );	
	}

	public void changePasswordDisp( bool disp, string password = "" )
	{
		if( disp ) {
			m_ObjPassword.SetActive(true);

			// An empty password shows "-----" instead.
			if( password != string.Empty ) {
                m_LabelPassword.SetLavelWithScaling(password);
			}
			else {
                m_LabelPassword.SetLavelWithScaling("-----");
			}
		}
		else {
			m_ObjPassword.SetActive(false);

		}
	}

	//==================================================================================================================
	//ダイアログを閉じる関数

	public void DialogAllClose(){

		if( m_RewardWindow != null ) 
		{ 
			m_RewardWindow.Dispose(); 
		}
	}	


	// ===========================================================================
	
	void onButtonReward()
	{
		// Ignored when no operation is set or the scene is tap-locked.
		if( m_info == null ) { return; }

		if( m_SceneMHP.isTapLocked ) { return; }

		// setReward runs on the info before the window opens with it; the close callback clears
		// m_RewardWindow.
		m_info.setReward();
		m_RewardWindow = MultiHuntRewardWindow.Open (()=>{
			m_RewardWindow = null;
		} ,m_info);
	}

	void OnTweenEnd()
	{
		// Cleared after running, so a later tween end does not repeat it.
		if( m_didTweenEnd != null ) {
			m_didTweenEnd(); m_didTweenEnd = null;
		}

		// After the callback, the flag drops and the back-cancel object hides.
		m_IsTweening = false;

		// バックカンセル
		m_ObjectBackCancel.SetActive(false);
	}

	void OnTweenAlphaEnd()
	{
		if( m_didTweenAlphaEnd != null ) {
			m_didTweenAlphaEnd(); m_didTweenAlphaEnd = null;
		}
	}

	void OnDestroy()
	{
		m_didTweenEnd = null;
		m_didTweenAlphaEnd = null;
	}

	void Update()
	{
		// The anchor camera is found by layer on any frame where it is missing.
		if(m_Anchor.uiCamera == null)
		{
			m_Anchor.uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
	}

}
