/*
 * Each frame, shows the number from _NumText as localized quantity text on this object's UILabel,
 * using the singular and plural keys.
 */
using UnityEngine;

public class QuantityText : MonoBehaviour
{
	public	UILabel	_NumText;
	public	string	_keySingular = string.Empty;
	public	string	_keyMultiple = string.Empty;
	public	bool	_isQuantityOnly = true;

	private	UILabel	_label;

	// Use this for initialization
	void Start()
	{
		_label = GetComponent<UILabel>();
		// Once disabled, Update no longer runs until the component is re-enabled.
		this.enabled	= _label != null && _NumText != null;
		if ( !this.enabled )
			return;
	}
	
	// Update is called once per frame
	void Update()
	{
		if ( _label == null || _NumText == null )
		{
			_label = GetComponent<UILabel>();
			this.enabled	= _label != null && _NumText != null;
			if ( !this.enabled )
				return;
		}

		if ( string.IsNullOrEmpty( _NumText.text ) )
			return;

		try
		{
			int	num	= int.Parse( _NumText.text );

			_label.text = LocalizeName.Quantity( num, _keySingular, _keyMultiple, !_isQuantityOnly );
		}
		catch
		{
			// int.Parse throws on text such as "abc" or "1,000", so such input shows quantity 0.
			_label.text = LocalizeName.Quantity( 0, _keySingular, _keyMultiple, !_isQuantityOnly );
		}
	}
}
