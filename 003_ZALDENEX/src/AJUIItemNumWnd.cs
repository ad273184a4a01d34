using System;
using UnityEngine;

/// <summary>
/// Count picker of the access device: chooses how many of an item to attach, between 1 and a
/// maximum, with +/- buttons. DidEnter gets the count; onClose (also the back key) cancels.
/// </summary>
public class AJUIItemNumWnd : MonoBehaviour
{
	public Action<int> DidEnter;
	public Action DidCancel;

	[SerializeField]
	private UILabel m_NumLabel;

	public int Num { get; private set; }
	public int Max { get; private set; }

	public static AJUIItemNumWnd Open( int max, int initial = 1 )
	{
		GameObject prefab = MCSceneAssets.Load( AccessDefine.PrefabRoot + "AJUIItemNumWnd" ) as GameObject;
		GameObject obj = prefab != null ? (GameObject)Instantiate( prefab ) : new GameObject( "AJUIItemNumWnd" );
		AJUIItemNumWnd wnd = obj.GetComponent<AJUIItemNumWnd>() ?? obj.AddComponent<AJUIItemNumWnd>();
		wnd.Max = Mathf.Max( 1, max );
		wnd.SetNum( initial );
		return wnd;
	}

	public void SetNum( int num )
	{
		Num = Mathf.Clamp( num, 1, Mathf.Max( 1, Max ) );
		if( m_NumLabel != null )
		{
			m_NumLabel.text = Num.ToString();
		}
	}

	public void onPlus()  { SetNum( Num >= Max ? 1 : Num + 1 ); }
	public void onMinus() { SetNum( Num <= 1 ? Max : Num - 1 ); }
	public void onMax()   { SetNum( Max ); }

	public void onEnter()
	{
		Action<int> didEnter = DidEnter;
		int num = Num;
		Dispose();
		if( didEnter != null )
		{
			didEnter( num );
		}
	}

	/// <summary>Cancels the picker (close button or back key).</summary>
	public void onClose()
	{
		Action didCancel = DidCancel;
		Dispose();
		if( didCancel != null )
		{
			didCancel();
		}
	}

	public void Dispose()
	{
		DidEnter = null;
		DidCancel = null;
		if( this != null && gameObject != null )
		{
			Destroy( gameObject );
		}
	}
}
