/*
 * Holds the banners the carousel shows and their textures. UpdateList converts the game's hunt
 * banner data into entries and drops dated entries whose time limit counter is no longer valid. It
 * then hands the rest to a looping collection that tracks the focused item. Downloads are chained
 * one item at a time through LoadFromServer. CacheTexture then loads each image from local storage
 * into a dictionary keyed by image URL. The Get methods read the entry at an offset from the
 * focus, which the view uses with -1, 0 and 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHuntBannerModel
{
    private class Info
    {
		private UIHuntBanner.Info _Info;
		private EndDate _endDate;
		private Info( UIHuntBanner.Info source )
		{
			_Info = source;
			_endDate = new EndDate( _Info.endDate );
		}
		public int huntTemplateId{ get{ return _Info.huntTemplateId; } }
		public string imageUrl { get { return _Info.imageUrl; } }
		public EndDate endDate { get { return _endDate; } }

		public static List<Info> Generate( List<UIHuntBanner.Info> sources )
		{
			List<Info> retList = new List<Info>();
			foreach (UIHuntBanner.Info source in sources) {
				retList.Add( new Info( source ) );
			}
			return retList;
		}

		public override string ToString()
		{
			return _Info.ToString();
		}
	}
	public class EndDate
	{
		/// <summary>
		/// False when the source end date is zero; _timeLimit is then left null, so callers must
		/// check this flag before reading it.
		/// </summary>
		public bool _isDisplay;
		public TimeLimitCounter _timeLimit;
		public EndDate( ulong endDate )
		{
			_isDisplay = endDate != 0;
			if( _isDisplay )
			{
				_timeLimit = new TimeLimitCounter();
				_timeLimit.UpdateJST( endDate );
				_timeLimit.Dump();
			}
		}
	}

	private LoopCollection<Info> m_Items = new LoopCollection<Info>();

	public bool isValid{ get { return 0 < m_Items.Count; } }
	public bool isScroll{ get { return 1 < m_Items.Count; } }

	public UIHuntBannerModel(){}

	public void Init()
	{
		UpdateList();
	}

	public void UpdateList()
	{
		List<UIHuntBanner.Info> banners = UIHuntBanner.Info.Generate( GameMng.Inst.HuntInfo.Banner.ToArray() );
		m_Items.SetList( Validate( Info.Generate( banners ) ) );
	}

	private List<Info> Validate( List<Info> sources )
	{
		// Entries without a display end date are always kept; dated ones are removed once their
		// counter reports invalid.
		sources.RemoveAll( item =>
		{
			if (!item.endDate._isDisplay)
			{
				return false;
			}
			return !item.endDate._timeLimit.isValid;
		});
		return sources;
	}

	public void MoveFocus( int moveIndex )
	{
		m_Items.MoveFocus( moveIndex );
	}

	public void LaodFromServer( Action didEnd )
	{
		LoadFromServer( didEnd, 0);
	}
	/// <summary>
	/// Each download's callback starts the next index whether it succeeded or not, so didEnd runs
	/// after the last item's callback; with an empty list it runs immediately.
	/// </summary>
	private void LoadFromServer( Action didEnd, int index )
	{
		if( index >= m_Items.Count )
		{
			didEnd();
			return;
		}
		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer(
			  BannerAssetManager.EBanner.eEventBillbord
			, (success) =>
			{
				LoadFromServer( didEnd, index + 1 );
			},
			m_Items[ index ].imageUrl, true);
	}

	public IEnumerator CacheTexture( Action didLoad )
	{
		int cacheCount = 0;
		LoadBanner( (success, asset, id) => 
		{
			cacheCount++;
		});
		
		// Callbacks are counted rather than successes, so a failed load still lets the wait end
		// once one callback per entry has arrived.
		while( cacheCount < m_Items.Count )
		{
			yield return 0;
		}
		if( didLoad != null )
		{
			didLoad();
		}
	}

	public Texture2D GetTexture( int distination )
	{
		Info info = m_Items.GetInfoByFocus( distination );
		// Returns null until CacheTexture has stored the image for that entry's URL.
		if( !m_Textures.ContainsKey( info.imageUrl ) )
		{
			return null;
		}
		return m_Textures[ info.imageUrl ];
	}
	public int GetFocusHuntId( int distination )
	{
		Info info = m_Items.GetInfoByFocus( distination );
		return info.huntTemplateId;
	}
	public EndDate GetEndDate( int distination )
	{
		Info info = m_Items.GetInfoByFocus( distination );
		return info.endDate;
	}

	Dictionary<string, Texture2D> m_Textures = new Dictionary<string, Texture2D>();
	private void LoadBanner( Action<bool, Texture2D, int> didLoad )
	{
		for (int index = 0; index < m_Items.Count; index++) {
			LoadBanner( m_Items[index], didLoad );
		}
	}
	private void LoadBanner( Info info, Action<bool, Texture2D, int> didLoad )
	{
		// A URL already in the dictionary answers synchronously with the cached texture, so later
		// loads of a shared image reuse it.
		if( m_Textures.ContainsKey( info.imageUrl ) )
		{
			if( didLoad != null )
			{
				didLoad( true, m_Textures[ info.imageUrl ], info.huntTemplateId );
			}
			return;
		}

		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal<Texture2D>(
			  BannerAssetManager.EBanner.eEventBillbord
			, (success,texture) => 
			{
				// Two entries sharing a URL can both start a load before either returns, so the
				// second result must not be added again.
				if( !m_Textures.ContainsKey(info.imageUrl))
				{
					m_Textures.Add( info.imageUrl, texture );
				}
				if (didLoad != null) 
				{
					didLoad( success, texture, info.huntTemplateId );
				}
			}, info.imageUrl);
	}

	public void Dispose()
	{
		if( m_Items != null )
		{
			m_Items.Dispose();
		}
		m_Textures.Clear();
	}

	private void Dump()
	{
		for( int index = 0 ; index < m_Items.Count ; index++ )
		{
		}
	}
}
