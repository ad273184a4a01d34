/*
 * Moves and turns one scene camera, found by path in Init, mostly relative to the local position
 * captured there. Only one effect runs at a time: each Set* call restarts the shared timer and
 * stores a kind in m_RotDir. UpdateAngle is called repeatedly; it advances the timer, applies that
 * kind's motion from the timer's PastRate, and clears the kind back to eMax once the timer reports
 * End. UpdateWalk moves only the height and is also reused inside the turn effects. Init has to
 * run first, because m_CameraObj is only assigned there and every transform write goes through it.
 */
using UnityEngine;

//====================================================
/// <summary>
/// カメラ管理クラス
/// </summary>
//====================================================
public class MFCameraCtrl
{
	//====================================================
	/// <summary>
	/// 歩行演出時に参照する。
	/// 値が大きいと上下移動が強くなる。
	/// </summary>
	//====================================================
	public float Walk_Bounce_Rate = 0.0625f;

	//====================================================
	/// <summary>
	/// カメラのポジション
	/// </summary>
	//====================================================
	Vector3 m_DefaultPos = Vector3.zero;
	
	//====================================================
	/// <summary>
	/// 演出の種類
	/// </summary>
	//====================================================
	enum ERotDir
	{
		eLeft,			// 左回転
		eRight,			// 右回転
		eFront,			// 正面回転(左右別向き用)
		eBound,			// 跳ね上がり
		eMoveUp,		// カメラ目線移動上
		eMoveDown,		// カメラ目線移動下
		/// <summary>
		/// Acts as the idle value. While m_RotDir holds it, UpdateAngle returns false and leaves
		/// the transform alone. SetDefaultAngle, ResetTransform and a finished timer all set it.
		/// </summary>
		eMax
	}
	
	//====================================================
	/// <summary>
	/// 回転方向
	/// </summary>
	//====================================================
	ERotDir m_RotDir = ERotDir.eMax;
	
	//====================================================
	/// <summary>
	/// 回転角度
	/// </summary>
	//====================================================
	Vector3 ROT_ANGLE_LEFT = new Vector3( 0.0f, -25.0f, 0.0f );
	/// <summary>
	/// Yaw targets in degrees about the Y axis. SetAngle blends from 0 toward them, so eLeft ends
	/// at -25 and eRight at +25.
	/// </summary>
	Vector3 ROT_ANGLE_RIGHT = new Vector3( 0.0f, 25.0f, 0.0f );

	//====================================================
	/// <summary>
	/// 演出用タイマー
	/// </summary>
	//====================================================
	Timer m_RotTimer = new Timer();

	//====================================================
	/// <summary>
	/// 歩行演出時に参照するオブジェクト
	/// </summary>
	//====================================================
	GameObject m_CameraObj;	// Camera

	//====================================================
	/// <summary>
	/// バウンド演出で使用する
	/// </summary>
	//====================================================
	float BiasHeight = Mathf.Abs(Mathf.Sin(Mathf.PI * 1.5f));
	
	//====================================================
	/// <summary>
	/// 初期化
	/// </summary>
	//====================================================
	public void Init()
	{		
		// カメラ情報を初期化
		m_CameraObj = GameObject.Find( "MBG01/Camera" ).gameObject;	// カメラオブジェクト
		// Captured once here. The walk, bound and vertical effects and SetDefaultPos all place the
		// camera relative to this value.
		m_DefaultPos = m_CameraObj.transform.localPosition;				// ポジション
		
		// 角度と位置を初期状態に戻す
		SetDefaultAngle();
	}

	//====================================================
	/// <summary>
	/// 演出用カメラ移動
	/// </summary>
	//====================================================
	public void UpdateWalk( float fAnimRatio )
	{
		// Only the height varies here, and x and z are pinned to the default. When SetDoorWalk
		// calls this, it overwrites x and z right afterwards.
		m_CameraObj.transform.localPosition = new Vector3(m_DefaultPos.x, GetCameraY(fAnimRatio), m_DefaultPos.z );
	}

	/// <summary>
	/// 演出用カメラ角度変更
	/// </summary>
	public bool UpdateAngle()
	{
		// タイマー更新
		m_RotTimer.Update();

		if( m_RotDir == ERotDir.eLeft )
		{
			SetAngle( ROT_ANGLE_LEFT, m_RotTimer.PastRate );
		}
		else if( m_RotDir == ERotDir.eRight )
		{
			SetAngle( ROT_ANGLE_RIGHT, m_RotTimer.PastRate );
		}
		else if(m_RotDir == ERotDir.eFront)
		{
			SetAngle(Vector3.zero, m_RotTimer.PastRate);
		}
		else if(m_RotDir == ERotDir.eBound)
		{
			SetBound(m_RotTimer.PastRate);
		}
		else if(m_RotDir == ERotDir.eMoveUp)
		{
			SetMoveVertical (m_RotTimer.PastRate, true);
		}
		else if(m_RotDir == ERotDir.eMoveDown)
		{
			SetMoveVertical (m_RotTimer.PastRate, false);
		}
		else
		{
			return false;
		}

		// タイマー処理が終了したら回転情報をリセット
		if( m_RotTimer.End )
		{
			// Checked after the motion is applied, so the last call still draws the final pose.
			// Only then is the effect cleared, and the next call returns false.
			m_RotDir = ERotDir.eMax;
		}

		return true;
	}

	//====================================================
	/// <summary>
	/// デフォルト表示に戻す
	/// </summary>
	//====================================================
	public void SetDefaultPos()
	{
		m_CameraObj.transform.localPosition = m_DefaultPos;
	}
	public void SetDefaultAngle()
	{
		m_RotDir = ERotDir.eMax;
		// An angle of 0 about up is the identity rotation, so this zeroes any yaw left by eLeft or
		// eRight.
		m_CameraObj.transform.localRotation = Quaternion.AngleAxis(Vector3.zero.y, Vector3.up ); 
		SetDefaultPos();
	}

	//====================================================
	/// <summary>
	/// ディフェンスパース切り替え時に使用
	/// </summary>
	//====================================================
	public void ResetTransform()
	{
		m_RotDir = ERotDir.eMax;		// 情報リセット
		SetDefaultAngle();
	}

	//====================================================
	/// <summary>
	/// 回転処理開始
	/// </summary>
	//====================================================
	public void SetAngleL( float time )
	{
		// タイマーにセット
		m_RotTimer.Set( time );
		// There is only one timer and one m_RotDir, so starting any effect replaces one still
		// running. SetAngle always starts from yaw 0, so switching turns mid-way snaps the yaw
		// back to 0.
		m_RotDir = ERotDir.eLeft;
	}
	public void SetAngleR( float time )
	{
		// タイマーにセット
		m_RotTimer.Set( time );
		m_RotDir = ERotDir.eRight;
	}
	public void SetWalkSlow( float time )
	{
		// タイマーにセット
		m_RotTimer.Set( time );
		// eFront blends from 0 to Vector3.zero, so the yaw stays 0 and only the forward push from
		// SetDoorWalk is seen.
		m_RotDir = ERotDir.eFront;
	}

	public void SetFallBound(float time)
	{
		// タイマーにセット
		m_RotTimer.Set(time);
		m_RotDir = ERotDir.eBound;
	}

	public void SetMoveUp(float time)
	{
		// タイマーにセット
		m_RotTimer.Set(time);
		m_RotDir = ERotDir.eMoveUp;
	}

	public void SetMoveDown(float time)
	{
		// タイマーにセット
		m_RotTimer.Set(time);
		m_RotDir = ERotDir.eMoveDown;
	}

	//====================================================
	/// <summary>
	/// 歩行演出時のY座標を算出
	/// </summary>
	//====================================================
	private float GetCameraY( float ratio )
	{
		float rad = (1440.0f * ratio) / 180.0f * Mathf.PI;
		// 1440 degrees per unit ratio gives four full cosine cycles as ratio goes from 0 to 1.
		// BiasHeight is abs(sin 1.5π) = 1, so the bracket spans 0..2 and, with the default rate of
		// 0.0625, the offset spans 0..0.125. Ratio 0 gives cos 0 = 1 and an offset of 0; ratio
		// 0.125 gives 180 degrees, cos = -1 and an offset of 0.125. The camera therefore rises
		// above the default height and never dips below it.
		return m_DefaultPos.y + (Mathf.Cos( rad ) * -1.0f + BiasHeight) * Walk_Bounce_Rate;
	}
	
	//====================================================
	/// <summary>
	/// 渡された角度へ補間してカメラを回転
	/// </summary>
	//====================================================
	private void SetAngle( Vector3 endAngle, float ratio )
	{
		// A linear blend from yaw 0, not from the current rotation. For eLeft at ratio 0.5, 0·0.5
		// + (-25)·0.5 = -12.5 degrees.
		Vector3 angle = new Vector3( 0.0f, 
			0.0f * (1.0f-ratio) + endAngle.y * ratio, 
			0.0f );
		m_CameraObj.transform.localRotation = Quaternion.AngleAxis(angle.y, Vector3.up);
		
		// 扉演出
		SetDoorWalk(angle);
	}
	
	/// <summary>
	/// Halving the rate passed to UpdateWalk gives two height cycles over the effect instead of
	/// four. Afterwards x is set to 0 and z to r*3 while the height is kept, so z moves from 0 to 3
	/// as the timer runs.
	/// </summary>
	private void SetDoorWalk( Vector3 vRotate )
	{
		// カメラ時間から、カメラの位置を変更
		float r = m_RotTimer.PastRate;
		
		// 座標計算
		UpdateWalk( r * 0.5f );
		
		// カメラの方向に合わせて、推進力を得たような主観を演出
		r = m_RotTimer.PastRate;
		float y = m_CameraObj.transform.localPosition.y;
		
		// 直進、回転の目線変更
		m_CameraObj.transform.localPosition = new Vector3(0, y, r*3);
	}

	// 跳ね上がり
	void SetBound(float progressRatio)
	{
		float ratio = 1.0f - progressRatio;
		
		// The amplitude (1 - progress) shrinks to 0, so the camera settles exactly on the default
		// position. 540 and 720 degrees give 1.5 cosine cycles sideways and 2 sine cycles
		// vertically. At progress 0, x starts 1 to the side with y at the default. At 0.125, sin
		// 90° times 0.875 lifts y by 0.875.
		float rad1 = (540.0f * progressRatio) / 180.0f * Mathf.PI;
		float rad2 = (720.0f * progressRatio) / 180.0f * Mathf.PI;
		
		m_CameraObj.transform.localPosition 
			= new Vector3(
				m_DefaultPos.x + Mathf.Cos( rad1 ) * ratio,
				m_DefaultPos.y + Mathf.Sin( rad2 ) * ratio,
				m_DefaultPos.z );
	}

	// 縦移動
	void SetMoveVertical ( float progressRatio, bool isUp )
	{
		// The offset grows linearly to 0.5 at the end. Progress 0.5 gives +0.25 upward and -0.25
		// downward.
		int dir = isUp ? 1 : -1;
		m_CameraObj.transform.localPosition 
			= new Vector3(
				m_DefaultPos.x, 
				m_DefaultPos.y + progressRatio*0.5f *dir,
				m_DefaultPos.z );
	}
}
