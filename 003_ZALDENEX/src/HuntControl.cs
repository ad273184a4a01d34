using System;
using System.Collections;

/// <summary>
/// Keeps a hunt result that could not be sent (the server asked for an app update) across the
/// reboot, and sends it again during the next boot (BootLoad queues RetryRequestHuntEnd while Inst
/// is set).
/// </summary>
public class HuntControl
{
	/// <summary>
	/// The pending result, or null when there is none.
	/// </summary>
	public static HuntControl Inst { get; private set; }

	private bool m_IsRetry;
	private int m_Stage;
	private ArrayList m_HuntCardInfoList;
	private SendHuntInfo m_SendInfo;
	private int[] m_CasinoDrumList;
	private int m_HuntTime;
	private int[] m_LotList;

	/// <summary>
	/// Remembers the hunt_end parameters; isRetry false keeps them without sending them again.
	/// </summary>
	public static HuntControl Create( bool isRetry, int stage, ArrayList huntCardInfoList, SendHuntInfo sendInfo, int[] casinoDrumList, int huntTime, int[] lotList )
	{
		HuntControl control = new HuntControl();
		control.m_IsRetry			= isRetry;
		control.m_Stage				= stage;
		control.m_HuntCardInfoList	= huntCardInfoList;
		control.m_SendInfo			= sendInfo;
		control.m_CasinoDrumList	= casinoDrumList;
		control.m_HuntTime			= huntTime;
		control.m_LotList			= lotList;
		Inst = control;
		return control;
	}

	/// <summary>
	/// Boot step: sends the kept hunt_end once. The result is dropped whether or not the server
	/// took it, so a failing result does not block every later boot.
	/// </summary>
	public static void RetryRequestHuntEnd( Action<bool> didEnd )
	{
		HuntControl control = Inst;
		Inst = null;
		if( control == null || !control.m_IsRetry )
		{
			didEnd( true );
			return;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntEnd(
			control.m_Stage, control.m_HuntCardInfoList, control.m_SendInfo,
			control.m_CasinoDrumList, control.m_HuntTime, control.m_LotList,
			( bool success, ZALDENEXNetAPIHunt.EErrType type ) =>
			{
				didEnd( true );
			});
	}
}
