/*
 * Holds a card's abilities as an array of AbilityInfo built from ability template IDs. Every
 * constructor passes its IDs to Init, which drops zero IDs and builds each AbilityInfo from the
 * app ParamManager's master data. ReplaceSlot and AddSlot do not change the instance passed in:
 * they copy its template IDs into a new array, edit that array and build a new object from it.
 * Readers such as GetAbility, GetAcquiredIdx and GetAbilityTempIdAry walk the array by index.
 */
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// カード能力値情報
/// </summary>
public class CardAbilityInfo 
{
	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="abilityTemplateIDAry">能力template List</param>
	public CardAbilityInfo( int abilityTemplateIDAry )
	{
		// A single ID becomes a one-element array, so passing 0 produces an object with no
		// abilities.
		int[] ary = { abilityTemplateIDAry };
		Init( ary );
	}
	/// <summary>
	/// 生成
	/// </summary>
	/// <param name="abilityTemplateIDAry">能力template List</param>
	public CardAbilityInfo( int[] abilityTemplateIDAry )
	{
		Init( abilityTemplateIDAry );
	}
	
	/// <summary>
	/// コピー生成
	/// </summary>
	public CardAbilityInfo(CardAbilityInfo cardAbilityInfo)
	{
	    // Rebuilds from template IDs through Init, so the copy gets its own AbilityInfo objects
	    // looked up again from master data.
	    int[] ary = new int[cardAbilityInfo.GetAbilityNum()];
	    for (int i = 0; i < ary.Length; i++)
	    {
	        ary[i] = cardAbilityInfo.GetAbility(i).TemplateID;
	    }
	    Init(ary);
	}
	
 	/// <summary>
	/// スロット置換
	/// </summary>
	public static CardAbilityInfo ReplaceSlot(CardAbilityInfo info, int slot, int newAbilityId)
	{
	    if (info == null) 		{ return null; }
		// Slot -1, or a slot at or past the count, returns an unchanged copy instead of editing.
		if (slot == -1 || info.GetAbilityNum() <= slot) 
	    {
	    	return new CardAbilityInfo( info ); 
	    }

        // IDを配列で取得 
        int[] abilityAry = new int[info.GetAbilityNum()];
        for (int i = 0; i < info.GetAbilityNum(); i++)
        {
            // 対象を取得してID取得
            AbilityInfo ability = info.GetAbility(i);
            // Example: IDs {10,20,30}, slot 1, new ID 0 gives {10,0,30}; Init then drops the zero,
            // so the result holds two abilities {10,30}.
            abilityAry[i] = ability.TemplateID;
        }
        
        // 差し替え
        abilityAry[slot] = newAbilityId;

        // 構築
        return new CardAbilityInfo(abilityAry);
	}

 	/// <summary>
	/// スロット追加
	/// </summary>
	public static CardAbilityInfo AddSlot(CardAbilityInfo info, int tempalteId)
	{
	    if (info == null)
	    {
	        return null;
	    }
	    // A zero ID or an already full list of 3 returns the same instance, not a copy. Example:
	    // {10,20} plus 30 gives a new object holding {10,20,30}.
	    if (tempalteId == 0 || info.GetAbilityNum() == 3)
	    {
	        return info;
	    }

        // IDを配列で取得 
        int[] abilityAry = new int[info.GetAbilityNum() + 1];
        for (int i = 0; i < info.GetAbilityNum(); i++)
        {
            // 対象を取得してID取得
            AbilityInfo ability = info.GetAbility(i);
            abilityAry[i] = ability.TemplateID;
        }

        // 追加
        abilityAry[info.GetAbilityNum()] = tempalteId;

        // 構築
        return new CardAbilityInfo(abilityAry);
	}

	/// <summary>
	/// 取得している能力数
	/// </summary>
	/// <returns>能力個数</returns>
	public int GetAbilityNum()
	{
		if( m_AbilityAry != null )
		{
			return m_AbilityAry.Length;
		}
		return 0;
	}
	
	/// <summary>
	/// 能力データ取得
	/// </summary>
	/// <param name="idx">配列添字</param>
	/// <returns>能力情報</returns>
	public AbilityInfo GetAbility( int idx )
	{
		// Only the upper bound is checked; an index at or beyond the count returns null.
		if( idx < GetAbilityNum() )
		{
			return m_AbilityAry[ idx ];
		}
		return null;
	}

	/// <summary>
	/// 能力のテンプレートIDの配列を作る
	/// </summary>
	/// <returns>テンプレートIDの配列</returns>
	public int[] GetAbilityTempIdAry()
	{
		System.Collections.Generic.List<int> ret = new System.Collections.Generic.List<int>();
		
		// IDs come out in stored order, with zeros already removed by Init.
		for( int i=0; i<GetAbilityNum(); i++ )
		{
			ret.Add( GetAbility( i ).TemplateID );
		}
		
		return ret.ToArray();
	}
	
	/// <summary>
	/// 取得済みかどうか
	/// </summary>
	/// <param name="templateId"></param>
	/// <returns>取ってたらtrue</returns>
	public bool IsAcquired(int templateId)
	{
	    int result = GetAcquiredIdx(templateId);
	    return !(result == -1);
	}
	
	/// <summary>
	/// 取得済み能力のIDX
	/// </summary>
	/// <param name="templateId"></param>
	/// <returns>取ってなかったら-1</returns>
	public int GetAcquiredIdx(int templateId)
	{
	    // Linear search returning the first match, so with duplicate IDs the lowest index wins; -1
	    // means not held.
	    for (int i = 0; i < GetAbilityNum(); ++i)
	    {
	        AbilityInfo ability = GetAbility(i);
	        if (ability.TemplateID == templateId)
	        {
	            return i;
	        }
	    }
	    return -1;
	}
	
	/// <summary>
	/// ダンプ
	/// </summary>
	public void Dump( ref string str)
	{
		// Appends each ability's own dump text to str in array order.
		if( m_AbilityAry != null )
		{
			for( int i = 0; i < m_AbilityAry.Length; i++ )
			{
				m_AbilityAry[ i ].Dump( ref str );
			}
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="abilityTemplateIDAry"></param>
	void Init( int[] abilityTemplateIDAry )
	{
		// Keeps non-zero IDs in their original order. Example: {10,0,30} becomes {10,30}.
		System.Collections.ArrayList list = new System.Collections.ArrayList();
		for( int i = 0; i < abilityTemplateIDAry.Length; i++ )
		{
			if( abilityTemplateIDAry[ i ] != 0 )
			{
				list.Add( abilityTemplateIDAry[ i ] );
			}
		}
		abilityTemplateIDAry = (int[])list.ToArray( typeof( int ) );
		
		// The array is sized after filtering; an empty result returns before any master-data
		// access.
		m_AbilityAry = new AbilityInfo[ abilityTemplateIDAry.Length ];
		if( m_AbilityAry.Length == 0 )
		{
			return;
		}
			
		ZALDENEX.Net.Tm_ability	paramAbility = ZALDENEXApp.SharedInstance.ParamManager.GetParam<ZALDENEX.Net.Tm_ability>();
		for( int i = 0; i < m_AbilityAry.Length; i++ )
		{
			// If the Tm_ability table is not available, the entries stay null while GetAbilityNum
			// still reports the full count.
			if( paramAbility == null )
			{
				continue;
			}
			
			int abilityID = abilityTemplateIDAry[ i ];
			m_AbilityAry[ i ] = new AbilityInfo( ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityList( abilityID ) );
		}
	}

	private AbilityInfo[] m_AbilityAry;
}
