/*
 * Counts shots and drives the firing and reload cycle as a state machine that Exec steps once per
 * frame, mirroring each change on UIBulletMng, which must be set first. UseBullet fires only in
 * eEnableShot. ReloadAction then picks either a cooldown or, once five shots are counted, a reload
 * chain of 2 + 0.4 + 0.5 + 0.1 = 3 seconds that clears the count. It also creates the current
 * Bullet and hit effects.
 */
using UnityEngine;

public class BulletMng
{
	private enum EState
	{
		eEnableShot = 0,
		eInterval,
		eLoadIntervalOnSound,
		eLoadInterval,
		eLoading,
		eLoadAfter,
	}

	private EState m_State = EState.eEnableShot;

	private bool m_Lock = false;

    public UIBulletMng UIBulletMng { private get; set; }

	private float m_Time = 0;
	private int m_UseBulletNum = 0;

	private float m_ShotInterval = 1.0f;

	public Bullet Bullet { get; private set; }

	public void Init()
	{
		m_UseBulletNum = 0;

		m_ShotInterval = 1.0f;
	}

	public void Exec()
	{
		float timeDeltaTime = Time.deltaTime;
		switch( m_State )
		{
			case EState.eEnableShot:
				UIBulletMng.SetReloadingDisp( false );
				break;

			case EState.eInterval:

				m_Time += timeDeltaTime;
				if( m_Time >= m_ShotInterval )
				{
					UIBulletMng.Button.SetShootBullet( true, true );
					UIBulletMng.SetDispShotEffect( false );
					m_State = EState.eEnableShot;
				}
				break;

			case EState.eLoadIntervalOnSound:

				m_Time += timeDeltaTime;
                // First reload stage: 2 s pass before the sound plays, and each following stage
                // starts again from zero.
                if( m_Time >= 2.0f )
				{
                    SoundMng.Inst.SE.Play( SoundDefine.SE.SND2000 );
					m_Time = 0;
					m_State = EState.eLoadInterval;
				}
				break;

			case EState.eLoadInterval:

				m_Time += timeDeltaTime;
				if( m_Time >= 0.4f )
				{
					m_Time = 0;

					UIBulletMng.SetDispShotEffect( false );

					m_State = EState.eLoading;
				}
				break;

			case EState.eLoading:

				// ロード時間に達していない場合.
				m_Time += timeDeltaTime;
				// The UI gets elapsed time against the 0.5 s load time; the shot count is cleared
				// only when loading completes.
				UIBulletMng.LoadingBullet( m_Time, 0.5f, false );
				if( m_Time >= 0.5f )
				{
					m_UseBulletNum = 0;

					m_Time = 0;

					m_State = EState.eLoadAfter;
				}
				break;

			case EState.eLoadAfter:
				m_Time += timeDeltaTime;
				if( m_Time >= 0.1f )
				{
					UIBulletMng.Button.SetShootBullet( true, true );
					UIBulletMng.LoadBullet();
					m_State = EState.eEnableShot;
				}

				break;

		}

	}

	public void ReloadAction()
	{
		// Five counted UseBullet calls raise the count to 5 and send the next call into the reload
		// chain; fewer give a cooldown of m_ShotInterval.
		if( m_UseBulletNum < 5 )
		{
			m_Time = 0;

			m_State = EState.eInterval;
		}
		else
		{
			UIBulletMng.DispReloading();
			m_Time = 0;

			m_State = EState.eLoadIntervalOnSound;

			SoundMng.Inst.SE.Play( SoundDefine.SE.SND2002 );
		}
	}

	public bool UseBullet( bool isDebug = false )
	{
		if ( m_State != EState.eEnableShot )
		{
			return false;
		}

		UIBulletMng.Button.SetShootBullet( false, true );
		UIBulletMng.SetDispShotEffect( true );

		// While locked, shots still fire but are not counted, so the count-based reload is never
		// reached.
		if ( m_Lock == false )
		{
			UIBulletMng.UseBullet( m_UseBulletNum );
			m_UseBulletNum ++;
		}

		return true;
	}

	public void ChargeBulletMax()
	{
		m_UseBulletNum = 0;
		UIBulletMng.Bullet.ChargeBulletMax();
	}

	public void SetBulletLock( bool enabled )
	{
		m_UseBulletNum = 0;
		m_Lock = enabled;
	}

	public void CreateBullet()
	{
		GameObject obj = ( GameObject )GameObject.Instantiate( MCSceneAssets.Load( "Hunt/Effect/ShotBullet" ) ) as GameObject;
		Bullet = obj.GetComponent<Bullet>();
		Bullet.Init( this );
	}

	public void CreateHitEffect( Vector3 point )
	{
		GameObject hitEffectObj = ( GameObject )GameObject.Instantiate( MCSceneAssets.Load( "Hunt/Effect/Hit_Effect" ), point, Quaternion.identity ) as GameObject;
		hitEffectObj.AddComponent<HitEffect>();
	}

	public void SetReloadingDisp( bool disp )
	{
		UIBulletMng.SetReloadingDisp( disp );
	}

	/// <summary>
	/// Clears only when the given bullet is the one CreateBullet last stored, so an older bullet
	/// cannot clear a newer one.
	/// </summary>
	public void DeleteBullet( Bullet bullet )
	{
		if( Bullet == bullet )
		{
			Bullet = null;
		}
	}

	public bool IsLoading()
	{
		return ( EState.eEnableShot != m_State );
	}

	/// <summary>
	/// Only the state changes; the count and the UI are left as they are.
	/// </summary>
	public void QuickReload()
	{
		m_State = EState.eEnableShot;
	}
}
