/*
 * Draws the banner carousel. Three scroll slots show the textures of the entries before, at and
 * after the model's focus, and a label counts down to the focused banner's end date every frame.
 * When the revolver finishes a move, the view shifts the model's focus and redraws. A click
 * reports the focused hunt id to the callback given to Init. With fewer than two banners, the
 * revolver, its auto move and the arrows are switched off.
 */
using System;
using UnityEngine;

public class UIHuntBannerView: MonoBehaviour
{
	private UIHuntBannerModel _Model;
	[SerializeField] private UIRevolverRoot _Revolver;
	[SerializeField] private UIRevolverRootView _RevolverView;
	[SerializeField] private UIPanel _panelArrows;

	[SerializeField] private UIHuntBannerScroll _Banner_L;
	[SerializeField] private UIHuntBannerScroll _Banner_C;
	[SerializeField] private UIHuntBannerScroll _Banner_R;

	[SerializeField] private UILabel _lblEndDate;
	[SerializeField] private UISprite _sprEndDate;

	private Action<int> m_DidSelected;

	private TimeLimitCounter m_EndTimer;

	public void Init( UIHuntBannerModel model,  Action<int> didSelected )
	{
		_Model = model;
		_RevolverView._DidMoveEnd = callbackMoveEnd;

		m_DidSelected = didSelected;

		if (_Model.isScroll)
		{
			return;
		}
		_Revolver.enabled = false;
		_RevolverView.StopAutoMove();
		_panelArrows.gameObject.SetActive( false );
	}

	public void SetBanner()
	{
		_Banner_L.SetTexture( _Model.GetTexture(-1), false );
		_Banner_C.SetTexture( _Model.GetTexture( 0), true );
		_Banner_R.SetTexture( _Model.GetTexture( 1), false  );
		SetEndDate();
	}
	private void SetEndDate()
	{
		UIHuntBannerModel.EndDate endDate = _Model.GetEndDate(0);
		_lblEndDate.enabled = endDate._isDisplay;
		_sprEndDate.enabled = endDate._isDisplay;
		m_EndTimer = endDate._timeLimit;
		UpdateEndDate();
	}
	private void UpdateEndDate()
	{
		if(!_lblEndDate.enabled)
		{
			return;
		}
		_lblEndDate.text = Localization.Localize(
			"HUNT_SELECT_TIME",
			new object[]
			{
				m_EndTimer.RestDay,
				m_EndTimer.RestHour,
				m_EndTimer.RestMin,
				m_EndTimer.RestSec,
			});
	}

	private void callbackMoveEnd( int moveIndex )
	{
		// A move of zero leaves the focus unchanged, so no redraw is needed.
		if( moveIndex == 0 )
		{
			return;
		}
		_Model.MoveFocus( moveIndex );
		SetBanner();
	}

	private void OnClickBanner()
	{
		// EnableTouch on the owning banner toggles this component, so clicks are ignored while it
		// is disabled.
		if( !enabled )
		{
			return;
		}
		int huntId = _Model.GetFocusHuntId( 0 );
		if (m_DidSelected != null) 
		{
			m_DidSelected( huntId );
		}
	}

	private void Start ()
	{
	}
	
	private void Update ()
	{
		UpdateEndDate();
	}
}
