/*
 * Serves card images by keeping one CardAtlasManager per sprite type and indexing them by casting
 * CardResourceDefine.ESpriteType to int. Awake creates each manager as a component on this
 * GameObject and gives it its own memory capacity and file-name tail. A load picks the manager for
 * a type and hands it a callback, which receives a UIAtlas, or null when the file is absent or
 * fails to load. Clear, stop and GC-lock calls go out to every manager or to chosen indices. The
 * preload methods walk player, collection or battle data, turn card IDs into file names with
 * CardResources.MakeFileName and queue loads, some of them counted against GraphicsMng's loaded
 * counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardAssetManager : AssetManagerBase
{	
	// ----------------------------------------
	// Define..
	// ----------------------------------------
	static readonly uint[] CAPACITY  = { 40, 20, 10, 300 };
	
	// ファイル名の後ろの文字列
	static readonly string[] FILE_TAIL = { string.Empty, "_b", "_c", "_d"};


	// ----------------------------------------
	// Member.
	// ----------------------------------------
	private System.Action<bool> m_didEndDelegate;
	/// <summary>
	/// Filled in Awake, and every other method assumes Awake has already run. Indices 0 to 3 are
	/// used directly throughout the class.
	/// </summary>
	private CardAtlasManager[] m_Atlas;


	// ----------------------------------------
	// Public method.
	// ----------------------------------------
	public void ClearMemCache()
	{
		// Stopping first empties every queue, so requests still waiting cannot reload entries
		// right after they are cleared.
		StopLoad();
		foreach( CardAtlasManager atlas in m_Atlas)
		{
			atlas.ClearMemCache();
		}
	}
	//カード詳細の連打対応用メソッド。
	public void ClearMemCacheSub(bool bClearLarge = false)
	{
		StopLoad();
		
		// Managers 1 and 2 are always cleared. Manager 0 keeps its entries unless bClearLarge is
		// true.
		m_Atlas[1].ClearMemCache();
		m_Atlas[2].ClearMemCache();
		if(bClearLarge)
		{
			m_Atlas[0].ClearMemCache();
		}
	}
			
	public void ClearMemCache(CardResourceDefine.ESpriteType type)
	{
		StopLoad();
		
		// Loads are stopped in every manager, not only in the one being cleared.
		m_Atlas[(int)type].ClearMemCache();
	}

	public void ClearAll()
	{
		ClearMemCache();
	}
	public void ClearAllComplete()
	{
		// 読込み停止.
		foreach( CardAtlasManager atlas in m_Atlas)
		{
			// Each manager's ClearAll stops its own loads and empties its memory cache, but unlike
			// ClearMemCache it does not release the storage cache's memory.
			atlas.ClearAll();
		}
	}

	public void StopLoad()
	{
		foreach( CardAtlasManager atlas in m_Atlas)
		{
			atlas.StopLoad();
		}
	}

	public void LoadCardAtlas(CardResourceDefine.ESpriteType type, string fileName, System.Action<UIAtlas> didLoad)
	{
		// The wrapper only guards against a null didLoad, and the atlas passed on may be null. On
		// a cache hit, didLoad runs before this call returns.
		m_Atlas[(int)type].Load(fileName, delegate(UIAtlas atlas)
		{
			if(didLoad != null)
			{
				didLoad(atlas);
			}
		} );
	}
	
	public void LoadCardAtlas(CardResourceDefine.ESpriteType type, string fileName, UISprite uiSprite, System.Action<bool> didLoad = null, ResourceManagerBase.LoadType loadType = ResourceManagerBase.LoadType.Coroutin, bool interrupt = false)
	{
		CardAtlasManager atlasMng = m_Atlas[(int)type];
		// GetFileName adds the type's tail, so this compares against the name the sprite would
		// show. If it already matches, nothing is queued and didLoad gets false, meaning no load
		// happened.
		if(uiSprite.spriteName == atlasMng.GetFileName(fileName))
		{
			if(didLoad != null)
			{
				didLoad(false);
			}
			return;
		}
		
		if(type == CardResourceDefine.ESpriteType.eSmall)
		{//小アトラスは解放する
			// Small-type sprites are blanked while they wait, so they show nothing instead of the
			// previous card. Other types keep their old image until the new one arrives.
			uiSprite.atlas = null;
			uiSprite.spriteName = string.Empty;
		}
		// This is set before Load because a cache hit runs the callback inside Load, and that
		// callback must already see this name.
		uiSprite.finalSpriteName = fileName;
		atlasMng.Load(fileName, uiSprite, delegate(UIAtlas atlas)
		{
			try
			{
				// Say the sprite is asked for A, then for B before A arrives: A's callback finds
				// "B" here and leaves the sprite alone, yet still reports true.
				if(uiSprite.finalSpriteName == fileName)
				{
					uiSprite.atlas = atlas;
					uiSprite.spriteName = atlasMng.GetFileName(fileName);
				}
				
				if(didLoad != null)
				{
					didLoad(true);
				}
			}
			catch
			{
				//ここに来る場合は、sprite自体が破壊された場合なので
				//コルーチンを中断しておく
				return;
			}
			
			// Only reached when the callback did not throw. A finished load for the type whose
			// value is 0 schedules CoroutineForGC.
			if(type == 0)
			{
				StartCoroutine("CoroutineForGC");
			}
		}, loadType, interrupt);
	}
	/// <summary>
	/// Yields one frame, then unloads assets Unity finds unused and runs a generation-0 collection.
	/// </summary>
	IEnumerator CoroutineForGC()
	{
		yield return 0;
		Resources.UnloadUnusedAssets();
		System.GC.Collect(0);
	}
	
	// 起動時のロード.
	public void BootLoad(ZALDENEX.Net.DownloadingProgessData progressData, System.Action<bool> didEnd)
	{
		// didEnd is stored and then called at once with false after the caches are cleared.
		// Nothing is downloaded or loaded here.
		m_didEndDelegate = didEnd;
		
	    // 全部消す.
		ClearMemCache();
		m_didEndDelegate(false);
	}

	public void LockGCCollect(bool bLock)
	{
		foreach(CardAtlasManager atlas in m_Atlas)
		{
			atlas.LockGCCollect(bLock);
		}
	}
	/// <summary>
	/// lockAry is read at every manager index, so it needs at least as many entries as m_Atlas.
	/// </summary>
	public void LockGCCollect(bool[] lockAry)
	{
		for( int i = 0; i < m_Atlas.Length; i++)
		{
			m_Atlas[i].LockGCCollect(lockAry[i]);
		}
	}
	
	public void PreLoadTitle()
	{
		// The budget for small atlases is capacity 300 minus what MemoryCount reports for manager
		// 3. If that count is 0 and the player owns 350 cards, only the first 300 are queued.
		int memCnt = (int)CAPACITY[3] - m_Atlas[3].MemoryCount();
		int loadCnt = 0;
		
		CardInfo[] allCard = GameMng.Inst.PlayerInfo.Card.GetCardAry();
		// Both the i bound and loadCnt stop at memCnt, so a zero or negative budget queues
		// nothing.
		for(int i = 0; i < allCard.Length && i < memCnt; i++)
		{
			LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, CardResources.MakeFileName(allCard[i].ID), ResourceManagerBase.LoadType.Thread);
			if(++loadCnt >= memCnt)
			{
				break;
			}
		}
		
		// A second budget, taken from manager 0 with capacity 40, covers card images for the decks
		// of types 0 and 1.
		memCnt = (int)CAPACITY[0] - m_Atlas[0].MemoryCount();
		loadCnt = 0;
		//メインデッキのカード
		for(int i = 0; i < 2; i++)
		{
			// The inner break leaves only the current deck, and this check then skips the next
			// one. With a budget of 40 and two decks of 30 cards, the first deck queues 30 and the
			// second queues 10.
			if(loadCnt >= memCnt)
			{
				break;
			}
			DeckInfo deck = GameMng.Inst.PlayerInfo.Deck.GetDeckByType((PlayerDeckInfo.EDeckType)i);
			for(int j = 0; j < deck.DeckNum; j++)
			{
				LoadCardAtlas(CardResourceDefine.ESpriteType.eCard, CardResources.MakeFileName(deck.GetCardByIdx(j).ID), ResourceManagerBase.LoadType.Thread);
				if(++loadCnt >= memCnt)
				{
					break;
				}
			}
		}
	}
	
	public void PreLoadHunt(int id, bool bUseThread = false, System.Action didLoad = null)
	{
		string fileName = CardResources.MakeFileName(id);
		// On the coroutine path, both loads are only queued, and didLoad runs right after
		// queueing, before either atlas arrives.
		if(!bUseThread)
		{
			LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, fileName, ResourceManagerBase.LoadType.Coroutin);
			LoadCardAtlas(CardResourceDefine.ESpriteType.eCard, fileName, ResourceManagerBase.LoadType.Coroutin);
			if(didLoad != null)
			{
				didLoad();
			}
			return;
		}
		
		// On the thread path, the card load is queued from the small load's callback. A full GC
		// and then didLoad follow the card load, so didLoad runs once both loads have answered,
		// whether or not they succeeded.
		LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, fileName, ResourceManagerBase.LoadType.Thread, delegate(){
			LoadCardAtlas(CardResourceDefine.ESpriteType.eCard, fileName, ResourceManagerBase.LoadType.Thread, delegate(){
				System.GC.Collect();
				if(didLoad != null)
				{
					didLoad();
				}
			});
		});
	}
	
	public void PreLoadZukan()
	{
		// The texture loader is reset before any new load is queued and counted.
		GraphicsMng.Inst.ClearCardTexLoader();
		
		int waitTexCount = 0;
		
		PlayerCollectionInfo collInfo = GameMng.Inst.PlayerInfo.Collection;
		
		// Pages load in three passes: the pages from GetCompletePage, then each index's start
		// page, then every other page. The third pass skips pages listed in either of the first
		// two.
		List<int> recentlyPageList = new List<int>(collInfo.GetCompletePage());
		List<int> indexStartPageList = new List<int>();
		int indexNum = collInfo.GetIndexNum();
		for(int i = 0; i < indexNum; i++)
		{
			indexStartPageList.Add(collInfo.GetIndexStartPage(i));
		}
		
		PlayerCollectionPageInfo pageInfo = null;
		bool startAchievementOrFlg = false;
		for(int i = 0; i < recentlyPageList.Count; i++)
		{
			pageInfo = collInfo.GetPage(recentlyPageList[i]);
			// Only the first page from GetCompletePage is counted: its TotalCardNum goes into
			// waitTexCount and its loads increment the loaded counter. Every other page loads
			// uncounted, and with an empty list the total stays 0.
			if(!startAchievementOrFlg)
			{//先頭ページだけロード完了数をカウントする
				startAchievementOrFlg = true;
				PreLoadZukan(pageInfo, ResourceManagerBase.LoadType.Thread, true, ref waitTexCount);
			}
			else
			{
				PreLoadZukan(pageInfo, ResourceManagerBase.LoadType.Thread, false, ref waitTexCount);
			}
		}
		
		//索引の先頭ページを先にロードしておく
		for(int i = 0; i < indexStartPageList.Count; i++)
		{
			pageInfo = collInfo.GetPage(indexStartPageList[i]);
			PreLoadZukan(pageInfo, ResourceManagerBase.LoadType.Thread, false, ref waitTexCount);
		}
		
		//残りのページをロード
		int pageNum = collInfo.GetPageNum();
		for(int i = 0; i < pageNum; i++)
		{
			pageInfo = collInfo.GetPage(i);
			if(recentlyPageList.Contains(i))
			{//ロード済みのページは飛ばす
				continue;
			}
			if(indexStartPageList.Contains(i))
			{//ロード済みのページは飛ばす
				continue;
			}
			PreLoadZukan(pageInfo, ResourceManagerBase.LoadType.Thread, false, ref waitTexCount);
		}
		GraphicsMng.Inst.SetCountMax(waitTexCount);
	}
	
	//コロシアム・探索用。
	public void PreMemClearCardBattle(BattleDeckInfo myDeck, BattleDeckInfo enemyDeck)
	{
		// Manager 2 is emptied in every battle mode. The key pruning below runs only in colosseum
		// or tutorial.
		m_Atlas[2].ClearMemCache();
		
		//コロシアムとチュートリアル以外の時は消さない
		if(!GameMng.Inst.isColosseumBattle && !TutorialMng.Inst.IsExec())
		{
			return;
		}
		
		// The keep list holds untailed file names for every card in both decks, duplicates
		// included.
		System.Collections.Generic.List<string> keeps = new System.Collections.Generic.List<string>(myDeck.CardNum + enemyDeck.CardNum);
		for(int i = 0; i < myDeck.CardNum; i++)
		{
			keeps.Add(CardResources.MakeFileName(myDeck.Card[i].BaseCardID));
		}
		for(int i = 0; i < enemyDeck.CardNum; i++)
		{
			keeps.Add(CardResources.MakeFileName(enemyDeck.Card[i].BaseCardID));
		}
		
		bool isEraseEmptyImageAsset = true;
		
		//残しておきたいのは残して古いのを削除していく。
		CardAtlasManager assets = m_Atlas[3];
		// For each manager, the keep names become that manager's keys through GetFileName, and
		// every cached key not among them is removed. With tail "_b", keep name "X" protects key
		// "X_b" in manager 1.
		string[] clearKeys = System.Linq.Enumerable.ToArray(
			System.Linq.Enumerable.Except(
			assets.MemoryCacheKeys, 
			System.Linq.Enumerable.Select(keeps, delegate(string n) { 
				return assets.GetFileName(n); })
		));
		foreach(string key in clearKeys)
		{
			assets.ClearMemCacheAtKey(key, isEraseEmptyImageAsset);
		}
		
		assets = m_Atlas[0];
		clearKeys = System.Linq.Enumerable.ToArray(
			System.Linq.Enumerable.Except(
			assets.MemoryCacheKeys,
			System.Linq.Enumerable.Select(keeps, delegate(string n) { 
				return assets.GetFileName(n); })
		));
		foreach(string key in clearKeys)
		{
			assets.ClearMemCacheAtKey(key, isEraseEmptyImageAsset);
		}
		
		assets = m_Atlas[1];
		clearKeys = System.Linq.Enumerable.ToArray(
			System.Linq.Enumerable.Except(
			assets.MemoryCacheKeys,
			System.Linq.Enumerable.Select(keeps, delegate(string n) { 
				return assets.GetFileName(n); })
		));
		foreach(string key in clearKeys)
		{
			assets.ClearMemCacheAtKey(key, isEraseEmptyImageAsset);
		}
	}
		
	public void PreLoadCardBattle(BattleDeckInfo myDeck, BattleDeckInfo enemyDeck, bool isSkip)
	{
		//スキップなら1枚ずつだけ読み込む。
		int enemyNum = enemyDeck.CardNum;
		int myNum = myDeck.CardNum;
		
		System.Action finishSmall = null;
		// In skip mode only the first card of each deck is loaded, and each card-image load
		// increments the loaded counter through finishSmall. Otherwise finishSmall stays null.
		if(isSkip)
		{
			enemyNum = 1;
			myNum = 1;
			finishSmall = delegate()
			{
				GraphicsMng.Inst.IncrementLoadedCounter();
			};
		}
			
		int waitTexCount = 0;
		
		System.Action didLoadSmall = delegate(){
			GraphicsMng.Inst.IncrementLoadedCounter();
		};
		// Outside skip mode, every enemy small atlas is queued first, each counted in waitTexCount
		// and reported through didLoadSmall.
		if(!isSkip)
		{
			waitTexCount += enemyNum;
			for(int i = 0; i < enemyNum; i++)
			{
				LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, CardResources.MakeFileName(enemyDeck.Card[i].BaseCardID), ResourceManagerBase.LoadType.Thread, didLoadSmall);
			}
		}
		
		int loadMyCnt = 0;
		int loadEnemyCnt = 0;
		//自分と敵のカードを交互にロードしていく
		while( loadMyCnt < myNum || loadEnemyCnt < enemyNum)
		{
			if(loadMyCnt < myNum)
			{
				waitTexCount++;
				LoadCardAtlas(CardResourceDefine.ESpriteType.eCard, CardResources.MakeFileName(myDeck.Card[loadMyCnt].BaseCardID), ResourceManagerBase.LoadType.Thread, finishSmall);
				loadMyCnt++;
			}
			
			if(loadEnemyCnt < enemyNum)
			{
				waitTexCount++;
				LoadCardAtlas(CardResourceDefine.ESpriteType.eCard, CardResources.MakeFileName(enemyDeck.Card[loadEnemyCnt].BaseCardID), ResourceManagerBase.LoadType.Thread, finishSmall);
				loadEnemyCnt++;
			}
		}
		// The total passed on includes every counted small load and every card load queued above.
		GraphicsMng.Inst.AddCountMax(waitTexCount);
	}
	
	// ----------------------------------------
	// Unity event.
	// ----------------------------------------
	void Awake()
	{
		// Each manager is a separate component, so each one runs its own Update-driven queue.
		m_Atlas = new CardAtlasManager[CardResourceDefine.TYPE_MAX];
		for(int i = 0; i < CardResourceDefine.TYPE_MAX; i++)
		{
			m_Atlas[i] = gameObject.AddComponent<CardAtlasManager>();
			m_Atlas[i].Init(ZALDENEX.Net.CardPackLocalStorage.LocalPathOfCard, CAPACITY[i], FILE_TAIL[i]);
		}
	}
	
	// ----------------------------------------
	// Private method.
	// ----------------------------------------
	private void LoadCardAtlas(CardResourceDefine.ESpriteType type, string fileName, ResourceManagerBase.LoadType loadType = ResourceManagerBase.LoadType.Coroutin, System.Action didLoad = null)
	{
		// No sprite is passed, so the manager removes no earlier queued request on this call's
		// behalf. The wrapper drops the atlas argument.
		m_Atlas[(int)type].Load(fileName, null, delegate(UIAtlas atlas)
		{
			if(didLoad != null)
			{
				didLoad();
			}
		}, loadType);
	}
	
	/*
	 * コールバック呼出し数を数える場合は、
	 * waitTexCountにロード数を(※先に)足してからロードを行う。
	 */
	private void PreLoadZukan(PlayerCollectionPageInfo pageInfo, ResourceManagerBase.LoadType loadType, bool cntFlg, ref int waitTexCount)
	{
		System.Action didLoad = null;
		if(cntFlg)
		{
			// Counted pages add their total before any load is queued, because a cache hit calls
			// didLoad at once.
			waitTexCount += pageInfo.TotalCardNum;
			didLoad = delegate()
			{
				GraphicsMng.Inst.IncrementLoadedCounter();
			};
		}
		
		PlayerCollectionCardInfo card = null;
		string imgID = string.Empty;
		
		// Every slot up to PAGE_CARD_NUM_MAX is scanned. Empty slots and uncollected cards are
		// skipped, and each remaining card queues a small atlas by template ID.
		for(int i = 0; i < ZukanDefine.PAGE_CARD_NUM_MAX; i++)
		{
			card = pageInfo.GetCard(i);
			if(card == null)
			{
				continue;
			}
			
			//獲得したもののみにしておく
			if(!card.Collected)
			{
				continue;
			}
			
			imgID = CardResources.MakeFileName(card.BaseCardData.TemplateID);
			LoadCardAtlas(CardResourceDefine.ESpriteType.eSmall, imgID, loadType, didLoad);
		}
	}
	
	public void FlushCardLoad()
	{
		
	}
}
