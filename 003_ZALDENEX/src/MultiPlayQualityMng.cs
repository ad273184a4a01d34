/*
 * Wraps MultiPlayQualityControl and decides when a communication-quality measurement starts or
 * ends, from the RPC name, whether it is sent or received, and whether this peer is host. Start
 * RPCs map to a measurement pattern that is passed to the control. End RPCs and disconnects record
 * the current wave, read from the scene's UIMHWaveCtrl. The other public methods forward straight
 * to the control.
 */
using System;
using UnityEngine;

public class MultiPlayQualityMng : MonoBehaviour {

	private MultiPlayQualityControl m_Ctrl;
	private bool m_isHost;

	public static MultiPlayQualityMng Create( bool isHost ) {

		MultiPlayQualityControl ctrl = MultiPlayQualityControl.Inst;
		// This expects the component on the same object as the control singleton, and the host
		// flag stored here is what the RPC checks depend on.
		MultiPlayQualityMng inst = ctrl.transform.GetComponent<MultiPlayQualityMng>();
		inst.Init( isHost );
		return (inst);
	}
	public void Init( bool isHost ) {
		m_Ctrl = MultiPlayQualityControl.Inst;
		m_isHost = isHost;
	}

	public static MultiPlayQualityMng GetInstance() {

		MultiPlayQualityControl ctrl = MultiPlayQualityControl.Inst;
		// Returns the component without calling Init, so it keeps whatever host flag and control
		// an earlier Create set.
		MultiPlayQualityMng inst = ctrl.transform.GetComponent<MultiPlayQualityMng>();
		
		return (inst);
	}

	public bool MeasurementStart( string rpcName, bool isSend ) {
		m_Ctrl.Logging( "マルチハント通信品質ログ：測定開始確認 Name="+rpcName );

		bool retFlg = false;
		MultiPlayQualityControl.EMeasurementPtn ptn = MultiPlayQualityControl.EMeasurementPtn.None;
		if( CheckMeasurementStartRpc( rpcName, isSend, out ptn ) ) {
			retFlg = m_Ctrl.MeasurementStart( ptn );
		}

		return( retFlg );
	}

	public bool MeasurementEnd( string rpcName, bool isSend ) {
		m_Ctrl.Logging( "マルチハント通信品質ログ：測定終了確認 Name="+rpcName );

		bool retFlg = false;
		if( CheckMeasurementEndRpc( rpcName, isSend ) ) {
			// This is a normal end: disconnect is false, and the cause argument is only the
			// default.
			SetRecord( false, DisconnectCause.Exception );
		}

		return( retFlg );
	}

	public void MeasurementTypeChange( MultiPlayQualityControl.EMeasurementPtn ptn ) {
		m_Ctrl.MeasurementTypeChange( ptn );
	}

	public void DisconnectRecord( DisconnectCause disCase ) {
		SetRecord( true, disCase );
	}

	public void Send( Action didEnd ) {
		m_Ctrl.Send( didEnd );
	}
	public void PingStart() {
		m_Ctrl.PingStart();
	}
	public void SetOperationData( int operationId, int leaderId, ulong startTime ) {
		m_Ctrl.SetOperationData( operationId, leaderId, startTime );
	}

	public void Dispose() {
		MultiPlayQualityControl.Dispose();
	}

	private bool CheckMeasurementStartRpc( string rcpName, bool isSend, out MultiPlayQualityControl.EMeasurementPtn ptn ) {

		bool retFlg = false;
		ptn = MultiPlayQualityControl.EMeasurementPtn.None;

		// A host sending RPCStartOperation and a non-host sending RPCCompleteGetHuntInformation
		// both start HuntStart. RPCWaveEnd starts WaveChange for either role, but only when it is
		// sent.
		switch( rcpName ) {
		case "RPCStartOperation":
			if( m_isHost && isSend == true ) {
				retFlg = true;
				ptn = MultiPlayQualityControl.EMeasurementPtn.HuntStart;
			}
			break;
		case "RPCCompleteGetHuntInformation":
			if( m_isHost == false && isSend == true ) {
				retFlg = true;
				ptn = MultiPlayQualityControl.EMeasurementPtn.HuntStart;
			}
			break;
		case "RPCWaveEnd":
			if( isSend == true ) {
				retFlg = true;
				ptn = MultiPlayQualityControl.EMeasurementPtn.WaveChange;
			}
			break;
			default:
				retFlg = false;
				break;
		}

		return( retFlg );
	}

	private bool CheckMeasurementEndRpc( string rcpName, bool isSend ) {

		bool retFlg = false;

		// RPCWaveStart ends a measurement when the host sends it or a non-host receives it.
		// RPCCompleteHuntEnd ends one when the host receives it or a non-host sends it.
		switch( rcpName ) {
		case "RPCWaveStart":
			if( m_isHost && isSend == true ) {
				retFlg = true;
			}
			else if( m_isHost == false && isSend == false ) {
				retFlg = true;
			}
			break;
		case "RPCCompleteHuntEnd":
			if( m_isHost && isSend == false ) {
				retFlg = true;
			}
			else if( m_isHost == false && isSend == true ) {
				retFlg = true;
			}
			break;
			default:
				retFlg = false;
				break;
		}

		return( retFlg );
	}

	private void SetRecord( bool disconnect, DisconnectCause disCase = DisconnectCause.Exception ) {
		UIMHWaveCtrl hCtrl = GameObject.FindObjectOfType<UIMHWaveCtrl>();
		// If the scene has no UIMHWaveCtrl, nothing is recorded.
		if( hCtrl != null ) {
			m_Ctrl.MeasurementEnd( hCtrl.GetWave(), disconnect, disCase );
		}
	}

	public void LogAbnormalFunction( MultiPlayQualityControl.EDisconnectType type ) {
		UIMHWaveCtrl hCtrl = GameObject.FindObjectOfType<UIMHWaveCtrl>();
		if( hCtrl != null ) {
			m_Ctrl.LogAbnormalFunction( hCtrl.GetWave(), type );
		}
	}
}
