/*
 * Each frame, mirrors a UIInput's text onto this object's sprite, label and button-message
 * components. If _Input is null the component disables itself, and SetLabel turns it back on.
 * Start runs one Update immediately.
 */
using UnityEngine;

//InputLabelの変化を監視するのは、Delegateでは難しそうだったので
//コンポーネント経由で監視する形にしました
public class InputWatcher : MonoBehaviour
{
	public		UIInput			_Input;
	public		bool			_isCatchDisable;

	public		bool			_isSprite;
	public		bool			_isButton;

	public		bool			_isWarningColor;
	public		int				_WarningTextNum;
	public		int				_CutbackTextNum;
	
	public void	SetLabel(UIInput input)
	{
		_Input = input;
		
		enabled = true;
	}
	
	/// <summary>
	/// isEmpty shows the sprite and label and disables the buttons. A false value does the reverse.
	/// </summary>
	public	void		SetEnable(bool isEmpty)
	{
		if( _isSprite )
		{
			SetSprite(isEmpty);
		}
		if( _isButton )
		{
			SetButton(!isEmpty);
		}
	}
	
	
	bool IsInputEnable()
	{
		if( _isCatchDisable )
		{
			return _Input.enabled;
		}
		else
		{
			return true;
		}
	}
	void		SetSprite(bool bEnable)
	{
		UISprite s	= transform.GetComponent<UISprite>();
		if( s != null )
		{
			s.enabled = bEnable;
		}
		
		UILabel l	= transform.GetComponent<UILabel>();
		if( l != null )
		{
			l.enabled = bEnable;
		}
	}
	void		SetButton(bool bEnable)
	{
		UIButtonMessage[] buttons = transform.GetComponents<UIButtonMessage>();
		foreach( UIButtonMessage b in buttons )
		{
			b.SetEnable(bEnable);
		}
	}
	
	void		SetWarning(int textNum)
	{
		UILabel l	= transform.GetComponent<UILabel>();
		if( l != null &&
		   _isWarningColor &&
		   _WarningTextNum != 0 )
		{
			l.color = ( textNum > _WarningTextNum ) ? Color.red : Color.white;
		}
	}
	
	void		Start()
	{
		Update();
	}
	
	void		Update()
	{
		
		if( _Input == null )
		{
			enabled = false;
			return;
		}
		
		// Empty text, or an input found disabled when _isCatchDisable is set, counts as empty.
		if( (string.IsNullOrEmpty(_Input.text)) || (IsInputEnable() == false) )
		{
			SetEnable( true );
		}
		else
		{
			// Example: with _CutbackTextNum 10, text of 5 characters keeps the sprite shown and
			// the buttons off. Text of 12 characters hides the sprite and enables the buttons.
			SetEnable( _Input.text.Length <= _CutbackTextNum || (IsInputEnable() == false) );
		}
	}
	
}
