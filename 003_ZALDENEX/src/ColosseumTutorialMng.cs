/*
 * Tracks the colosseum part of the tutorial: which scripted battles the player has fought, the
 * battle now selected, bonus points and a practice flag. BootInit builds a TutorialBattleMng and
 * clears the three battle slots. Init then takes the current step from TutorialMng and asks
 * TutorialBattleMng to load every battle entry for the deck group. Load copies a loaded battle log
 * into BattleMng, SetBattleIdx records the selected battle in the next free slot, and the count
 * and end checks read those slots. Most public methods return early or return an empty value once
 * TutorialMng reports the tutorial as ended.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using ZALDENEX.Net;

public class ColosseumTutorialMng
{
	// ----------------------------- Define
	private const int BATTLE_COUNT_MAX = 3;
	/// <summary>
	/// Marks an empty slot in m_BattleIdx. IsBattleEnd and GetBattleCount compare against the
	/// literal -1, which equals this value.
	/// </summary>
	private const int INVALID_DATA		= -1;
	private const int DECK_GROUP_MAX = 3;
	public static readonly int LEAGUE_NUM = 4;

	// ----------------------------- Field
	private TutorialBattleMng m_TutorialBattleMng;

	/// <summary>
	/// Holds one entry per fought battle: the battle index that was selected when it was recorded,
	/// or INVALID_DATA until that slot is filled.
	/// </summary>
	private int[] m_BattleIdx = new int[BATTLE_COUNT_MAX];
	/// <summary>
	/// Index into TutorialBattleMng.BattleLog and BattleDeck. Load(int, ...) sets it, and
	/// GetDeckInfo(), GetCardList and SetBattleIdx read it.
	/// </summary>
	private int m_SelectIndex;
	private int m_GroupID;
	private int m_BonusPoint;
	private bool m_IsPractice;

	// ----------------------------- Proerty
	public int TutorialStep { get; private set; }
	public TutlrialBattleResultMng BattleMng { get; private set; }
	/// <summary>
	/// Reads the global TutorialMng singleton on every access, so the early returns below start
	/// taking effect as soon as the whole tutorial ends.
	/// </summary>
	private bool IsEnd{ get { return TutorialMng.Inst.IsEnd; } }

    // ----------------------------- Init

	public ColosseumTutorialMng()
	{
		BootInit();
	}

    /// <summary>
    /// Runs from the constructor. It replaces both managers, empties every slot and clears the
    /// bonus points, but it leaves m_SelectIndex and m_IsPractice as they are.
    /// </summary>
    public void BootInit()
	{
		m_TutorialBattleMng = new TutorialBattleMng();
		m_TutorialBattleMng.Init();

		BattleMng = new TutlrialBattleResultMng();
		
		for( int i = 0; i < BATTLE_COUNT_MAX; i++ )
		{
			m_BattleIdx[i] = INVALID_DATA;
		}

		m_BonusPoint = 0;
	}
	
	public void Init()
	{
		if( IsEnd ) { return; }
		TutorialStep = TutorialMng.Inst.GetDone();
		// GetDeckGroup returns 0, so every load below uses group 0.
		m_GroupID = GetDeckGroup();
		
		// 3戦分 ＋ 練習バトル
		for( int i = 0; i < BATTLE_COUNT_MAX + 2; i++ )
		{
			// Requests battle entries 0 through 4 (BATTLE_COUNT_MAX + 2 = 5 loads). Load(int, ...)
			// and the practice Load later read what these requests filled in.
			m_TutorialBattleMng.Load(i, m_GroupID, delegate(bool success) {
				if( !success )
				{
				}
			});
		}
	}

    // ----------------------------- Execute Method

	public void Done()
	{
		if( IsEnd ) { return; }
		// The local step advances even when TutorialMng.Done is skipped because the
		// eAreanaComplete revision is already done, so in that case the two counters can differ.
		TutorialStep++;
		
		if( !TutorialMng.Inst.IsDone(TutorialDefine.ETutorialRivision.eAreanaComplete) )
		{
			TutorialMng.Inst.Done();
		}

		string strl = 
			"[ColosseumTutorialMng] DoneStep : " + ((TutorialDefine.ETutorialEvent)(TutorialStep - 1)).ToString() +
				"\n[ColosseumTutorialMng] NextStep : " + ((TutorialDefine.ETutorialEvent)(TutorialStep)).ToString();
	}

	
	/// <summary>
	/// Fills the slots with 0, 1, 2 so that IsBattleEnd returns true and GetBattleCount returns 3.
	/// This works only because GetBattleIdx returns the live field array, not a copy.
	/// </summary>
	public void SetBattleEnd()
	{
		if( IsEnd ) { return; }
		int[] idx = GetBattleIdx();
		for( int i = 0; i < idx.Length; i++ )
		{
			idx[i] = i;
		}
	}

	/// <summary>
	/// Returns true only when no slot still holds -1. Once the tutorial has ended it returns true
	/// at once.
	/// </summary>
	public bool IsBattleEnd()
	{
		if( IsEnd ) { return true; }
		bool isEnd = true;
		int[] idxList = GetBattleIdx();
		for( int i = 0; i < idxList.Length; i++ )
		{
			if( idxList[i] == -1 )
			{
				isEnd = false;
			}
		}
		return isEnd;
	}

    /// <summary>
    /// Example: with slots {2, -1, -1}, GetBattleCount gives 1, so this returns 3 - 1 = 2.
    /// </summary>
    public int GetRestBattleCount()
	{
		if( IsEnd ) { return 0; }
		return (BATTLE_COUNT_MAX - GetBattleCount());
	}

    /// <summary>
    /// Despite its name, restBattle counts the filled slots, not the remaining ones.
    /// </summary>
    public int GetBattleCount()
	{
		if( IsEnd ) { return 0; }
		int restBattle = 0;
		int[] idxList = GetBattleIdx();
		for( int i = 0; i < idxList.Length; i++ )
		{
			if( idxList[i] != -1 )
			{
				restBattle += 1;
			}
		}
		
		return restBattle;
	}
	
	/// <summary>
	/// Loads the practice battle asynchronously. On success it copies PracBattleLog into BattleMng
	/// before calling didLoad, and didLoad receives the success flag either way. When the tutorial
	/// has ended, didLoad is not called at all.
	/// </summary>
	public void Load(Action<bool> didLoad)
	{
		if( IsEnd ) { return; }
		m_TutorialBattleMng.LoadPractice(delegate(bool success) {
			if( success )
			{
				BattleMng.UpdateFrom(m_TutorialBattleMng.PracBattleLog.items);
			}
			if( didLoad != null )
			{
				didLoad(success);
			}
		});
	}
	
	/// <summary>
	/// Runs synchronously and expects Init to have loaded BattleLog[idx]. It records idx as the
	/// selection that SetBattleIdx uses later, then reports true straight away.
	/// </summary>
	public void Load(int idx, Action<bool> didLoad)
	{
		if( IsEnd ) { return; }
		m_SelectIndex = idx;
		BattleMng.UpdateFrom(m_TutorialBattleMng.BattleLog[m_SelectIndex].items);
		if( didLoad != null )
		{
			didLoad(true);
		}
	}

    /// <summary>
    /// Writes the selected index into the first empty slot. Example: slots {2, -1, -1} with
    /// selection 0 become {2, 0, -1}. When all three slots are full nothing changes.
    /// </summary>
    public void SetBattleIdx()
	{
		if( IsEnd ) { return; }
		for( int i = 0; i < BATTLE_COUNT_MAX; i++ )
		{
			if( m_BattleIdx[i] != INVALID_DATA ) { continue; }
			m_BattleIdx[i] = m_SelectIndex;
			return;
		}
	}
	
	/// <summary>
	/// Returns the field array itself, so callers that write into it change this manager's state.
	/// After the tutorial ends it returns a new empty array, so callers' loops do nothing.
	/// </summary>
	public int[] GetBattleIdx()
	{
		if( IsEnd ) { return new int[0]; }
		return m_BattleIdx;
	}

	public ZALDENEX.Net.TutorialBattleDeck_list GetPracticeDeckInfo()
	{
		if( IsEnd ) { return null; }
		// Only the first item of the practice deck is returned.
		return m_TutorialBattleMng.PracBattleDeck.items[0];
	}

    public ZALDENEX.Net.TutorialBattleDeck_list GetDeckInfo()
	{
		return GetDeckInfo( m_SelectIndex );
	}
	
	public ZALDENEX.Net.TutorialBattleDeck_list GetDeckInfo(int index)
	{
		if( IsEnd ) { return null; }
		return m_TutorialBattleMng.BattleDeck[index].items[0];
	}

	/// <summary>
	/// Builds one CardInfo per practice deck item by looking up its card_id in the card parameter
	/// table.
	/// </summary>
	public CardInfo[] GetPracticeCardList()
	{
		if( IsEnd ) { return new CardInfo[0]; }
		int num = m_TutorialBattleMng.PracBattleDeck.items.Length;
		CardInfo[] list = new CardInfo[num];
		for( int i = 0; i < num; i++ )
		{
			int key = m_TutorialBattleMng.PracBattleDeck.items[i].card_id;
			Tm_card_list param = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(key, true);
			list[i] = new CardInfo(param);
		}
		return list;
	}

    /// <summary>
    /// Same as GetPracticeCardList, but for the deck of the battle picked by m_SelectIndex.
    /// </summary>
    public CardInfo[] GetCardList()
	{
		if( IsEnd ) { return new CardInfo[0]; }
		int num = m_TutorialBattleMng.BattleDeck[m_SelectIndex].items.Length;
		CardInfo[] list = new CardInfo[num];
		for( int i = 0; i < num; i++ )
		{
			int key = m_TutorialBattleMng.BattleDeck[m_SelectIndex].items[i].card_id;
			Tm_card_list param = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(key, true);
			list[i] = new CardInfo(param);
		}
		return list;
	}

	/// <summary>
	/// Points add up with no limit. Only BootInit clears them.
	/// </summary>
	public void AddBonusPoint(int point)
	{
		m_BonusPoint += point;
	}

	public int GetBonusPoint()
	{
		return m_BonusPoint;
	}

	public void SetPracticeBattle(bool isPractice)
	{
		m_IsPractice = isPractice;
	}

 	public bool GetPracticeBattle()
	{
		return m_IsPractice;
	}
    // ----------------------------- Other Info

	private int GetDeckGroup()
	{
		// デフォルトのバトルデータを使うようにする for 1.9
		return 0;
	}
}
