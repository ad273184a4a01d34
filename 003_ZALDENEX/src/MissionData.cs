/*
 * Stores mission state as bit flags in one int. There is a connect bit and a success bit for
 * normal quests, and a second pair for campaign quests. The pair that is read or written is chosen
 * by the current quest's IsCampaign, and a write for one mode keeps the other mode's bits intact.
 */
using UnityEngine;
using ZALDENEX;

/// <summary>
/// ミッションデータ
/// </summary>
public class MissionData : IGameDataItem
{
  /// <summary>
  /// Bits 15 and 0 form the normal pair; bits 14 and 1 below form the campaign pair.
  /// </summary>
  const int ENABLE_CONNECT_BIT = ( 1 << 15 );   // 依頼接続可能フラグ（ここから依頼）
  const int EVENT_SUCCESS_BIT = ( 1 << 0 );     // イベント成否

  // キャンペーン
  const int ENABLE_CONNECT_BIT_C = ( 1 << 14 );    
  const int EVENT_SUCCESS_BIT_C = ( 1 << 1 );      
  
  public bool isConnect
  {
    get
    {
      return  isCampaign ? isConnectC : isConnectN;
    }
  }

  public bool isSuccess
  {
    get
    {
      return isCampaign ? isSuccessC : isSuccessN;
    }
  }

  /// <summary>
  /// Allocates one int slot; the base constructor calls Reset, which only zeroes it while GameMng
  /// or its quest info is unavailable.
  /// </summary>
  public MissionData() : base(1)
  { 
  }

  private bool isCampaign
  {
    get
    {
      return GameMng.Inst.MissionInfo.QuestInfo.IsCampaign;
    }
  }

  private bool isConnectN
  {
    get
    {
      return (_Data[0] & ENABLE_CONNECT_BIT) > 0;
    }
  }

  private bool isSuccessN
  {
    get
    {
      return (_Data[0] & EVENT_SUCCESS_BIT) > 0;
    }
  }

  private bool isConnectC
  {
    get
    {
      return (_Data[0] & ENABLE_CONNECT_BIT_C) > 0;
    }
  }


  private bool isSuccessC
  {
    get
    {
      return (_Data[0] & EVENT_SUCCESS_BIT_C) > 0;
    }
  }
  private int NormalData
  {
    get
    {
      return (_Data[0] & ENABLE_CONNECT_BIT) | (_Data[0] & EVENT_SUCCESS_BIT);
    }
  }
  
  private int CampaignData
  {
    get
    {
      return (_Data[0] & ENABLE_CONNECT_BIT_C) | (_Data[0] & EVENT_SUCCESS_BIT_C);
    }
  }

  /// <summary>
  /// 初期化
  /// </summary>
  public override void Reset()
  {
    if (GameMng.Inst == null || GameMng.Inst.MissionInfo == null || 
      GameMng.Inst.MissionInfo.QuestInfo == null)
    {
      base.Reset();
      return;
    }

    InitMission(GameMng.Inst.MissionInfo.QuestInfo.IsCampaign);
  }

  /// <summary>
  /// 冒険開始時の初期化
  /// </summary>
  public void InitMission(bool isCampaign)
  {
    // Clears only the pair for the mode being started: starting a campaign keeps the normal bits
    // and zeroes bits 14 and 1, and starting a normal quest does the reverse.
    if (isCampaign)
    {
      Set(0, NormalData);
    }
    else
    {
      Set(0, CampaignData);
    }
  }

  /// <summary>
  /// UGCイベント終了時
  /// </summary>
  public void SetEventResult(bool bSuccess)
  {
    // Example: in a campaign, with success and stored normal bits 32769 (bits 15 and 0), the
    // stored value becomes 16384 | 2 | 32769 = 49155.
    if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign)
    {
      int s = bSuccess ? EVENT_SUCCESS_BIT_C : 0;
      Set(0, (ENABLE_CONNECT_BIT_C | s) | NormalData);
    }
    else
    {
      int s = bSuccess ? EVENT_SUCCESS_BIT : 0;
      Set(0, (ENABLE_CONNECT_BIT | s) | CampaignData);
    }
  }


}
