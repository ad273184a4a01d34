/*
 * Sort bar with attribute and rarity buttons and two sprite labels, hidden once Init finishes.
 * Every setter looks up children by name in the inherited Buttons and Sprites maps.
 */
using UnityEngine;

public class ZMEUISortButton : MCView
{
	public void Init()
	{
		// The internal setup runs before any setter, since the setters read Buttons and Sprites.
		InitInternalSprite();
		InitInternalButton( false );
		SetDispSortBtn( false );
	}

	public void SetDispSortBtn( bool disp )
	{
		//表示切替
		gameObject.SetActive(disp);
	}

	/// <summary>
	/// Sets both buttons at once; the two methods below set each one on its own.
	/// </summary>
	public void SetEnableSortBtn( bool enabled )
	{
		//ボタンのEnable切り替え
		Buttons["Button_Sort_attribute"].GetComponent<UIButton>().isEnabled = enabled;
		Buttons["Button_Sort_Rare"].GetComponent<UIButton>().isEnabled = enabled;
	}

	public void SetEnableSortBtnAttribute( bool enabled )
	{
		//ボタンのEnable切り替え
		Buttons["Button_Sort_attribute"].GetComponent<UIButton>().isEnabled = enabled;
	}
	public bool GetEnableSortBtnAttribute(){
		return Buttons["Button_Sort_attribute"].GetComponent<UIButton>().isEnabled;
	}

	public void SetEnableSortBtnRare( bool enabled )
	{
		//ボタンのEnable切り替え
		Buttons["Button_Sort_Rare"].GetComponent<UIButton>().isEnabled = enabled;
	}

	public void SetLabelText( string sortRare, string sortAttr )
	{
		// A null or empty name leaves that sprite as it is. MakePixelPerfect resizes the sprite to
		// fit its new image.
		if(string.IsNullOrEmpty(sortRare) == false)
		{
			Sprites["Label_status"].spriteName = sortRare;
			Sprites["Label_status"].MakePixelPerfect();
		}
		if(string.IsNullOrEmpty(sortAttr) == false)
		{
			Sprites["Label_attr"].spriteName = sortAttr;
			Sprites["Label_attr"].MakePixelPerfect();
		}
	}

	void Start ()
	{
	}

	void Update ()
	{
	}
}
