/*
 * Keeps a gun's ammo and shot timing as inspector-tuned data. AmmoData counts rounds left and
 * rounds fired against a maximum. ShotInterval counts shots within a stroke of _ShotPerStroke
 * rounds and picks the next wait. The model's Shot advances both counters, Reload refills the ammo
 * and restarts the stroke count, and the controller sets the reloading and lock flags directly.
 */
using System;
using UnityEngine;

[Serializable]
public class UIMHShooterModel
{
    [SerializeField] private AmmoData _AmmoData;
    [SerializeField] private ShotInterval _CoolTime;

    #region Property
    public AmmoData Ammo { get { return _AmmoData; } }
    public bool isOutOfAmmo { get { return _AmmoData._AmmoNum == 0; } }

    public float CoolTime{ get { return _CoolTime._waitTime; } }

    public float StrokeWaitTime{ get { return _CoolTime.GetStrokeTime(); } }

    public float IntervalTime{ get { return _CoolTime.Interval; } }
    public bool isValidShot { get { return _CoolTime.IsValidShot(); } }
    /// <summary>
    /// True before any shot and right after the last shot of a stroke, because the counter wraps to
    /// 0 at that point.
    /// </summary>
    public bool isNonStroke { get { return _CoolTime._count == 0; } }

    public bool IsReloading { get; private set; }
    public bool IsLockGun { get; private set; }
    #endregion Property

    #region Sub Class
    [Serializable]
    struct ShotInterval
    {
        #region Editor Param
        [Tooltip("1ストロークで発射する弾数")]
        [SerializeField] private int _ShotPerStroke;

        [Tooltip("1発ごとのインターバル(s)")]
        [SerializeField] private float _Interval;

        [Tooltip("1ストロークごとのクールタイム(s)")]
        [SerializeField] private float _CoolTime;

        [NonSerialized]
        [Tooltip("実際の待ち時間")]
        public float _waitTime;

        [NonSerialized]
        [Tooltip("次に発射可能な時間")]
        private float _nextTime;

        [NonSerialized]
		[Tooltip("1ストローク内での使用ショット数")]
        public int _count;
        #endregion

        #region Method
        public float Interval
        {
            get
            {
                return _Interval;
            }
        }

        public void Init()
        {
            Reset();
            _nextTime = 0f;
        }
        
        /// <summary>
        /// _nextTime is 0 after Init, so the first shot is allowed.
        /// </summary>
        public bool IsValidShot()
        {
            return _nextTime <= Time.time;
        }

        public void Reset()
        {
            _count = 0;
            _waitTime = _Interval;
        }

		public void Shot()
		{
            // Wraps the counter every _ShotPerStroke shots, so that value must not be 0 or the
            // modulo throws. With 3 per stroke, the shots give counts 1, 2, 0, and the waits are
            // the interval, the interval, then the stroke cool time.
            _count = ( ++_count ) % _ShotPerStroke;
			_waitTime = ( _count == 0 ) ? _CoolTime : _Interval;
            _nextTime = Time.time + _CoolTime;
        }

        public float GetStrokeTime()
        {
            if ( _count == 0 ) return _Interval;
            // Gives the time left in the stroke: with a cool time of 1.0, an interval of 0.1, 3
            // shots per stroke and a count of 1, it is 1.0 + 2 × 0.1 = 1.2.
            return _CoolTime + (_ShotPerStroke - _count) * _waitTime;
        }
        #endregion Method
    }
    [Serializable]
    public struct AmmoData
    {
        #region Editor Param
        /// <summary>
        /// Only the maximum is serialized; the current and total counts are runtime values that
        /// Init fills in.
        /// </summary>
        [Range(0, 32767)][Tooltip("最大装填数")][SerializeField] private int _MaxAmmo;
        [NonSerialized] public int _AmmoNum;

        [NonSerialized] public int _SumAmmo;
        #endregion

        // パラメータ指定コンストラクタ.
        public AmmoData( int maxAmmo )
        {
            _MaxAmmo = maxAmmo;
            _AmmoNum = 0;
            _SumAmmo   = 0;
        }

        #region Property
        public int _maxAmmo
        {
            get { return _MaxAmmo; }
            private set { _MaxAmmo = value; }
        }
        #endregion Property

        #region Method
        public void Init()
        {
            _AmmoNum = _MaxAmmo;
            _SumAmmo   = 0;
        }

        public void Reload()
        {
            _AmmoNum = _MaxAmmo;
        }

        public bool Shot()
        {
            // An empty magazine leaves both counters unchanged and returns false.
            if( _AmmoNum == 0 ) return false;
            --_AmmoNum;
            ++_SumAmmo;
            return true;
        }
        #endregion Method
    }
    #endregion Sub Class
    #region Method
    public void Init()
    {
        _AmmoData.Init();
        _CoolTime.Init();
    }

	public bool Shot()
	{
        _CoolTime.Shot();
        _AmmoData.Shot();
		return true;
    }

    public void Reload()
    {
        _AmmoData.Reload();
        _CoolTime.Reset();
    }

    public void SetReloading( bool isReloading )
    {
        IsReloading = isReloading;
    }

    public void SetLockGun( bool isLock )
    {
        IsLockGun = isLock;
    }
    #endregion Method
}
