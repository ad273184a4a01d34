/*
 * Builds and updates one side's deck list under a UIGrid. Init creates one CBUICardInDeck per
 * battle card and names each by the prefab name plus a two-digit index. Beat and AllBeat later
 * find cards by that name and mark them dead. Awake hides the panel until isDraw is set.
 */
using UnityEngine;

public class CBUIDeckRoot : MonoBehaviour {
	//=================================================================================
	//定義
	//=================================================================================
	private enum EDir
	{
		Left,
		Right,
	}
	
	//=================================================================================
	//フィールド
	//=================================================================================
	[SerializeField]
	private CBUICardInDeck	_Prefabs;
	
	[SerializeField]
	private UIPanel			m_Panel;
	
	[SerializeField]
	private UIGrid			m_Grid;
	[SerializeField]
	private EDir			m_Dir;
	
	
	/// <summary>
	/// Visibility is controlled only through the panel's enabled flag. The GameObject stays active.
	/// </summary>
	public bool isDraw	{
												get{return m_Panel.enabled;}
												set{
													m_Panel.enabled = value;
												}
											}
	
	private string ObjectName			{get{return _Prefabs.name;}}
	
	//=================================================================================
	//メソッド
	//=================================================================================
	
	// カードの初期化処理
	public void Init( BattleCardInfo[] card, bool isActive )
	{
		// A null array leaves the component, the GameObject and the grid unchanged.
		if( card == null )
		{
			return;
		}
		// An inactive deck disables and hides the whole object and builds no cards.
		enabled = isActive;
		gameObject.SetActive( enabled );
		if( enabled == false )
		{
			return;
		}
		for( int i = 0; i < card.Length; ++i )
		{
			CBUICardInDeck obj = Instantiate( _Prefabs ) as CBUICardInDeck;
			obj.transform.parent = m_Grid.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			// For example, index 3 gets the suffix "03". Beat depends on exactly this naming.
			obj.name = ObjectName + i.ToString("00");
			obj.Init( card[i].Card, m_Dir == EDir.Left );
			if( card[i].Dead )
			{
				obj.Dead();
			}
		}
		// Reposition runs once, after every child has been added, so the grid lays them out
		// together.
		m_Grid.Reposition();
	}
	
	public void Beat( int deckIdx )
	{
		// An index with no matching child is ignored.
		Transform iter = m_Grid.transform.FindChild(ObjectName + deckIdx.ToString("00"));
		if( iter == null )
		{
			return;
		}
		CBUICardInDeck card = iter.GetComponent<CBUICardInDeck>();
		card.Dead();
	}
	public void AllBeat()
	{
		// Assumes the children are named with the consecutive indices that Init created, 00 up to
		// childCount-1.
		for( int i = 0; i < m_Grid.transform.childCount; ++i )
		{
			Beat( i );
		}
	}
	
	private void Awake()
	{
		if( m_Panel == null )
		{
			m_Panel = GetComponent<UIPanel>();
		}
		// Falls back to a UIPanel on the same object. If there is none, isDraw is not touched.
		if( m_Panel != null )
		{
			isDraw = false;
		}
	}
	private void Start () {
	
	}
	private void Update () {
	
	}
}
