/*
 * Holds a fixed table of achievement definitions, each pairing an ID string with an array of
 * counts, and hands them out by TableCode. The DataSet instances are static fields. The TABLE
 * property builds an array of them on first read. Table casts the enum to an int and indexes that
 * array, so the array order and the enum values must stay aligned one for one.
 */
using System.Collections.Generic;

/// <summary>
/// アチーブメント定義
/// </summary>
public class AchievementDefine
{
  /// <summary>
  /// Placed in slots of a DataSet list where no count is given; it equals int.MaxValue, the largest
  /// value an int count can hold.
  /// </summary>
  public const int INVALID = int.MaxValue;

  /// <summary>
  /// 対象データ
  /// </summary>
  public class DataSet
  {
    public string ID;     // アチーブメントID
    /// <summary>
    /// List lengths differ between entries (five for most, three for some), so readers must check
    /// Length before indexing.
    /// </summary>
    public int[] List;   // ノルマ達成に必要な回数

    public DataSet(string id, int[] list)
    {
      ID = id;
      List = list;
    }
  }

  /// <summary>
  /// ログインアチーブメント
  /// </summary>
  private static DataSet LOGIN = new DataSet( "ZALDENEX_LOGIN",  new int[]{ 2, 77, 777, 50, 100});
  private static DataSet DP = new DataSet( "ZALDENEX_DP",  new int[]{ 2000, 123456, 777777, 10000, 100000});
  private static DataSet INVITATION = new DataSet( "ZALDENEX_INVITATION",  new int[]{ 1, 3 ,5});
  private static DataSet COLLECTION = new DataSet("ZALDENEX_COLLECTION",  new int[]{ 10, 77, 777, 50, 100});

  /// <summary>
  /// 闘技場達成
  /// </summary>
  private static DataSet COLOSSEUM_WIN = new DataSet("ZALDENEX_COLOSSEUM_WIN",  new int[]{ 5, 777, 7777, 100, 500});
  private static DataSet COLOSSEUM_BATTLE = new DataSet("ZALDENEX_COLOSSEUM_BATTLE",  new int[]{ 10, 777, 7777, 200, 1000});
  /// <summary>
  /// The rank entries from here down to COLOSSEUM_RANKA fill their first three slots with INVALID
  /// and give counts only in the last two.
  /// </summary>
  private static DataSet COLOSSEUM_RANKS_PLUS = new DataSet("ZALDENEX_COLOSSEUM_RANKS_PLUS", new int[]{ INVALID, INVALID, INVALID, 1, 5 });
  private static DataSet COLOSSEUM_RANKS = new DataSet("ZALDENEX_COLOSSEUM_RANKS", new int[]{ INVALID, INVALID, INVALID, 1, 5 });
  private static DataSet COLOSSEUM_RANKA_PLUS = new DataSet("ZALDENEX_COLOSSEUM_RANKA_PLUS", new int[]{ INVALID, INVALID, INVALID, 1, 5 });
  private static DataSet COLOSSEUM_RANKA = new DataSet("ZALDENEX_COLOSSEUM_RANKA", new int[]{ INVALID, INVALID, INVALID, 1, 5 });
  private static DataSet COLOSSEUM_RANKB_PLUS = new DataSet("ZALDENEX_COLOSSEUM_RANKA",  new int[]{ 1, 3 ,5});
  private static DataSet COLOSSEUM_RANKB = new DataSet("ZALDENEX_COLOSSEUM_RANKA_PLUS",  new int[]{ 1, 3 ,5});
  private static DataSet COLOSSEUM_RANKC = new DataSet("ZALDENEX_COLOSSEUM_RANKS",  new int[]{ 1, 3 ,5});
  private static DataSet COLOSSEUM_RANKD = new DataSet("ZALDENEX_COLOSSEUM_RANKS_PLUS",  new int[]{ 1, 3 ,5});


  /// <summary>
  /// 依頼達成
  /// </summary>
  private static DataSet FAMELEVEL = new DataSet("ZALDENEX_FAMELEVEL",  new int[]{ 3, 7, 77, 10, 20});
  private static DataSet QUESTCLEAR = new DataSet("ZALDENEX_QUESTCLEAR",  new int[]{ 10, 77, 777, 30, 50});

  private static DataSet MISSION_WIN = new DataSet("ZALDENEX_MISSION_WIN",  new int[]{ 20, 777, 7777, 300, 1000});
  private static DataSet MISSION_TRAPFALSE = new DataSet("ZALDENEX_MISSION_TRAPFALSE",  new int[]{ 5, 15, 100});

  private static DataSet HUNT = new DataSet("ZALDENEX_HUNT",  new int[]{ 10, 77, 777, 100, 500});
  private static DataSet CAPTURE = new DataSet("ZALDENEX_CAPTURE",  new int[]{ 10, 777, 7777, 200, 500});
  private static DataSet MERGE = new DataSet("ZALDENEX_MERGE",  new int[]{ 30, 777, 7777, 100, 500});

  private static DataSet COCKTAIL = new DataSet("ZALDENEX_COCKTAIL",  new int[]{10, 777, 7777, 100, 500});

  /// <summary>
  /// Each value is the index of its DataSet in TABLE; eMax equals the entry count (22) and is not
  /// itself a valid entry.
  /// </summary>
  public enum TableCode
  {
    eLogin = 0,
    eDP = 1,
    eInvitation = 2,
    eCollection = 3,
    eColosseum_Win = 4,
    eColosseum_Battle = 5,
    eColosseum_RankS_Plus = 6,
    eColosseum_RankS = 7,
    eColosseum_RankA_Plus = 8,
    eColosseum_RankA = 9,
    eColosseum_RankB_Plus = 10,
    eColosseum_RankB = 11,
    eColosseum_RankC = 12,
    eColosseum_RankD = 13,
    eFameLevel = 14,
    eQuestClear = 15,
    eMission_Win = 16,
    eMission_TrapFalse = 17,
    eHunt = 18,
    eCapture = 19,
    eMerge = 20,
    eCocktail = 21,
    eMax,
  }

  /// <summary>
  /// Backing array; it is null until TABLE is first read.
  /// </summary>
  private static DataSet[] m_TABLE = null;
  private static DataSet[] TABLE
  {
    get
    {
      // The array is built lazily on first read, after the static DataSet fields have been
      // initialized in declaration order, so every slot holds a constructed entry.
      if (m_TABLE == null)
      {
        m_TABLE = new DataSet[]{ 
          LOGIN,
        DP,
        INVITATION,
        COLLECTION,
        COLOSSEUM_WIN,
        COLOSSEUM_BATTLE,
        COLOSSEUM_RANKS_PLUS,
        COLOSSEUM_RANKS,
        COLOSSEUM_RANKA_PLUS,
        COLOSSEUM_RANKA,
        COLOSSEUM_RANKB_PLUS,
        COLOSSEUM_RANKB,
        COLOSSEUM_RANKC,
        COLOSSEUM_RANKD,
        FAMELEVEL,
        QUESTCLEAR,
        MISSION_WIN,
        MISSION_TRAPFALSE,
        HUNT,
        CAPTURE,
        MERGE,
        COCKTAIL
        };
      }
      return m_TABLE;
    }
    // Assignments to TABLE are accepted and discarded; only the getter ever sets m_TABLE.
    set
    {
    }
  }

  /// <summary>
  /// The lookup goes by enum position: eLogin (0) gives LOGIN and eCocktail (21) gives COCKTAIL.
  /// eMax (22), or any value outside 0..21, indexes past the array and throws
  /// IndexOutOfRangeException.
  /// </summary>
  public static DataSet Table(TableCode tableCode)
  {
    return TABLE[(int)tableCode];
  }
}
