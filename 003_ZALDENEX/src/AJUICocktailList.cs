using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cocktail (item) picker of the access device: lists the cocktails the player holds that can
/// still be attached, asks how many (AJUIItemNumWnd) and adds them to the present being written
/// (ePresent: TradeMng.SendAttachmentMng) or to the trade list of the current trade mode (eSend).
/// DidEnter fires after an item was added; DidEmpty when there is nothing to choose.
/// </summary>
public class AJUICocktailList : MonoBehaviour
{
	public enum EMode
	{
		ePresent,
		eSend,
	}

	public event Action DidEnter;
	public Action DidEmpty;

	private EMode m_Mode;
	private readonly List<CocktailInfo> m_List = new List<CocktailInfo>();

	public EMode Mode { get { return m_Mode; } }
	public IList<CocktailInfo> List { get { return m_List; } }

	public static AJUICocktailList Open( EMode mode )
	{
		GameObject prefab = MCSceneAssets.Load( AccessDefine.PrefabRoot + "AJUICocktailList" ) as GameObject;
		GameObject obj = prefab != null ? (GameObject)Instantiate( prefab ) : new GameObject( "AJUICocktailList" );
		AJUICocktailList com = obj.GetComponent<AJUICocktailList>() ?? obj.AddComponent<AJUICocktailList>();
		com.Init( mode );
		return com;
	}

	private void Init( EMode mode )
	{
		m_Mode = mode;
		m_List.Clear();
		PlayerCocktailInfo cocktails = GameMng.Inst.PlayerInfo.Value.Item.Cocktail;
		int num = cocktails.GetCocktailNum();
		for( int i = 0; i < num; i++ )
		{
			CocktailInfo info = cocktails.GetCocktail( i );
			if( info != null && GetRestNum( info ) > 0 )
			{
				m_List.Add( info );
			}
		}
	}

	private void Start()
	{
		if( m_List.Count == 0 && DidEmpty != null )
		{
			DidEmpty();
		}
	}

	private AttachmentMng Target
	{
		get
		{
			TradeMng trade = GameMng.Inst.TradeMng;
			return m_Mode == EMode.ePresent ? trade.SendAttachmentMng : trade.GetActiveAttachment();
		}
	}

	/// <summary>How many more of the cocktail can be attached: held count, capped by the list's room.</summary>
	public int GetRestNum( CocktailInfo info )
	{
		AttachmentMng target = Target;
		int held = info.Item_Count;
		if( target == null )
		{
			return held;
		}
		return Mathf.Min( held - target.GetItemNum( info.TemplateID ), target.GetRestItemRegisterNum( info.TemplateID ) );
	}

	/// <summary>List row handler: asks for the count of row index, then attaches it.</summary>
	public void Select( int index )
	{
		if( index < 0 || index >= m_List.Count )
		{
			return;
		}
		CocktailInfo info = m_List[index];
		AJUIItemNumWnd wnd = AJUIItemNumWnd.Open( GetRestNum( info ) );
		wnd.DidEnter = num => Attach( info, num );
	}

	/// <summary>Adds num of the cocktail to the target list and reports DidEnter.</summary>
	public void Attach( CocktailInfo info, int num )
	{
		if( num <= 0 )
		{
			return;
		}
		AttachmentInfo attachment = new AttachmentInfo( info, num );
		if( m_Mode == EMode.ePresent )
		{
			GameMng.Inst.TradeMng.SendAttachmentMng.AddInfo( attachment );
		}
		else
		{
			GameMng.Inst.TradeMng.AddTradeInfo( attachment );
		}
		if( DidEnter != null )
		{
			DidEnter();
		}
	}

	public void Dispose()
	{
		DidEnter = null;
		DidEmpty = null;
		if( this != null && gameObject != null )
		{
			Destroy( gameObject );
		}
	}
}
