/*
 * Greys out or hides this object's UIWidget while a watched UIScrollBar rests at one end. Start
 * shows or hides the bar, caches the widget and runs Update once so the first frame is already
 * right; Update then re-checks every frame.
 */
using UnityEngine;

/// <summary>
/// UIScrollView状態の変更表示
/// </summary>
[RequireComponent(typeof(UIWidget))]
public class UIScrollWatcher : MonoBehaviour
{
	public UIScrollBar	_TargetObj;

	public enum EMode
	{
		Min = 0,
		Max,
	}
	public EMode	_Mode;
	public bool	_MatchToConditionWhenGrayout = true;
	public bool	_TargetUndisp;
	public bool _DisabledTargetWhenUndisp = true;

	private	bool	_MatchToConditionWhenUndisp;

	private	UIWidget	m_Widget;

	// Use this for initialization
	void Start ()
	{
		if ( _TargetObj != null )
		{
			_TargetObj.gameObject.SetActive( !_TargetUndisp );
		}

		this.m_Widget = GetComponent<UIWidget>();

		Update();	//初回判定
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( this.m_Widget == null )
		{
			this.enabled	= false;
			return;
		}
		// A missing or faded bar counts as hidden.
		if ( _TargetObj == null || _TargetObj.alpha < 1 )
		{
			if ( this._DisabledTargetWhenUndisp )
				this.m_Widget.enabled	= false;

			return;
		}

		bool	isMatchToCondition = IsMatchToCondition( this._TargetObj.scrollValue );

		if ( _MatchToConditionWhenGrayout )
		{
			this.m_Widget.alpha	= ( ( isMatchToCondition ) ? 0.5f : 1 );
		}
		this.m_Widget.enabled	= ( isMatchToCondition && _MatchToConditionWhenUndisp ) ? false : true;
	}

	private bool IsMatchToCondition( float val )
	{

		switch( _Mode )
		{
		case EMode.Min:
			// True for values in (-1, 0]; 0.01 rounds up to 1 and fails.
			return Mathf.CeilToInt( val ) == 0;

		case EMode.Max:
			// True for values in [1, 2); 0.999 floors to 0 and fails.
			return Mathf.FloorToInt( val ) == 1;
		}
		return false;
	}
}
