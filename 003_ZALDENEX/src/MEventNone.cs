/*
 * Handles a floor with no event. Init clears the 3D buttons and waits; Wait ends the step on the
 * first press of any button other than eMax, and the next update calls SetFaseEnd.
 */
using UnityEngine;

/// <summary>
/// 何もないフロア
/// </summary>
public class MEventNone : MEventBase
{
	private enum EStep
	{
		eWait,		// ボタン押下待ち
		eEnd,		// 次へ
	};

	private EStep m_Step;

	private MissionFieldMng FieldMng { get; set; }

	public MEventNone(MissionFloorArea area,MissionFieldMng fieldMng):base(area)
	{
		FieldMng = fieldMng;
	}

	protected override void Init() 
	{
		// イベントが無いので消去
		UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone,MUI3DBtnMng.EDir.eNone,0);
		SetStep( EStep.eWait);
	}
	protected override void UpdateEvent()
	{
		switch ( m_Step )
		{
		case EStep.eWait:		Wait();		break;
		case EStep.eEnd:
		default:				SetFaseEnd();	break;
		}
	}

	private void Wait()
	{
		// カーソル表示
		UIMng.SetEnableFooter(true);
		// eMax is treated as no press, so this returns every frame until another value appears.
		if ( UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax ) return;

		// ボタンを消す
		UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone,MUI3DBtnMng.EDir.eNone,0);
		UIMng.Btn3DMng.SetEnable( false );
		UIMng.SetEnableFooter(false);

		// 終了
		SetStep( EStep.eEnd );
	}

	private void SetStep( EStep step ){ m_Step = step; }
}
