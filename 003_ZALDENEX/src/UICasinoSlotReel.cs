/*
 * Animates one slot column made of two strips that slide along local y. Init(idx) shifts both
 * strips by a random whole number of 50-unit pieces and records the column index. Play(retValue)
 * stores the base positions and starts the step machine, and Stop asks it to stop. Update then
 * goes through a start hop, constant rotation, rotation until IsStopPos finds retValue in this
 * column's rows of m_StopNumPos, an exponential settle, a shake, and back to eWait. IsPlay is
 * false only in eWait, and SetHuntEnd forces eWait at once.
 */
using UnityEngine;

public class UICasinoSlotReel : MonoBehaviour {
	// ---------------------------------------------
	// Serialize 
	// ---------------------------------------------

	// 各リール
	private enum EReel {
		eFirst,
		eSecond
	};
	[SerializeField]
	private GameObject[] m_Reel	= new GameObject[REEL_COUNT_MAX];

	// ---------------------------------------------
	// public プロパティ
	// ---------------------------------------------

	// ---------------------------------------------
	// private 変数
	// ---------------------------------------------

	// フラグ
	private bool	m_Init;		// 初期化済みか？
	private bool	m_Stop;		// 停止フラグ

	// 演出
	private enum EStep {
		eWait,		// 待機
		eStart,		// 開始
		eRotate,	// 回転
		eStop,		// 停止
		eStopFade,	// 停止フェード
		eShake		// 振動
	};
	private EStep	m_Step;	// 現在の演出ステップ
	private float	m_Time;	// 経過時間

	// リール関係
	private const int	REEL_COUNT_MAX	= 2;					// リールの数

	private const int	REEL_NUMBER_MAX	= 5;					// リールの数字の種類

	private int			m_Idx;									// 何本目のリールか？
	private float[]		m_BasePos		= new float[REEL_COUNT_MAX];	// 演出の基点座標
	/// <summary>
	/// Row is m_Idx*2 plus the strip index and column is the slot index computed in IsStopPos, so
	/// the six rows cover column indices 0 to 2.
	/// </summary>
	private int[][]		m_StopNumPos	= new int[][]{			// 停止位置の配列(下記表を参照してください)
		/*   中央  |  左   |  右  |  左  |  右  */
		new int[]{	1, 3,	2, 5,	4	},	// 0
		new int[]{	5, 2,	4, 1,	3	},	// 1
		new int[]{	2, 1,	3, 5,	4	},	// 2
		new int[]{	1, 3,	4, 2,	5	},	// 3
		new int[]{	5, 4,	1, 2,	3	},	// 4
		new int[]{	2, 4,	5, 3,	1	}	// 5
	};
	private int			m_RetValue;								// 停止位置

	// 演出サイクル関係
	private const float	REEL_START_TIME		= 0.2f;				// 開始演出の時間
	private const float	REEL_STOP_TIME		= 0.2f;				// 停止演出の時間
	private const float	REEL_SHAKE_TIME		= 0.2f;				// 振動演出の時間
	private const float REEL_HEIGHT			= 250.0f;			// リールの長さ
	private const float REEL_MOVE_STRAT		= 10.0f;
	private const float REEL_MOVE_VALUE		= 25.0f;			// 回転移動量
	private const float REEL_MOVE_SHAKE		= 2.0f;				// 振動移動量
	private const float REEL_PIECE_SIZE		= 50.0f;			// 数字の大きさ

	// 各リールの座標配列						{	1,		2,		3,		4,		5		}
	// 中央のリールはIndexが小さいほうが上	｜	0		1		2		3		0		｜
	// 左右のリールはIndexが小さいほうが下	｜	3		4		0		1		2		｜

	// ---------------------------------------------
	// プロパティ
	// ---------------------------------------------


	// ---------------------------------------------
	// 公開メソッド
	// ---------------------------------------------
	// オーバーライド可能なメソッド
	// ---------------------------------------------
	

	// ---------------------------------------------
	// メソッド
	// ---------------------------------------------
	public void Init(int idx){
		// Repeated calls are ignored, so the random offset and m_Idx are set only once.
		if(m_Init) return;

		// 開始位置をずらす
		int		ivalue	= Random.Range(-1, REEL_COUNT_MAX);
		for(int i = 0; i < REEL_COUNT_MAX; i++){
			Vector3		pos	= m_Reel[i].transform.localPosition;
			pos.y	+= Mathf.Floor(REEL_PIECE_SIZE*ivalue);
			m_Reel[i].transform.localPosition	= pos;
		}
		m_Idx	= idx;

		m_Init	= true;
	}

	// リールが動き出す
	public void Play(int retValue){
		for(int i = 0; i < REEL_COUNT_MAX; i++){
			Vector3		pos		= m_Reel[i].transform.localPosition;
			// Floored so the start hop and the rotation use a whole-number base.
			m_BasePos[i]		= Mathf.Floor(pos.y);
		}

		m_Time			= 0.0f;
		m_Stop			= false;
		m_Step			= EStep.eStart;
		m_RetValue		= retValue;
	}

	// リールを停止させる
	public void Stop(){
		m_Stop	= true;
	}

	public void SetHuntEnd() {
		m_Step = EStep.eWait;
	}

	// 演出中か？
	public bool IsPlay(){
		return m_Step != EStep.eWait;
	}

	// ---------------------------------------------
	// コルーチン
	// ---------------------------------------------

	new void Start() {
	}

	new void Update() {
		if(!m_Init) return;

		// 経過時間を加算
		if(m_Step != EStep.eWait) {
			m_Time	+= AppMng.DeltaTime;
		}

		// 演出中なら演出を実行
		switch(m_Step) {
			case EStep.eWait: break;
			case EStep.eStart:
				StartMove();
				break;
			case EStep.eRotate:
				Rotate();
				break;
			case EStep.eStop:
				ExecStop();
				break;
			case EStep.eStopFade:
				StopFade();
				break;
			case EStep.eShake:
				Shake();
				break;
		}
	}

	// 指定の位置で止まったか？
	private bool IsStopPos() {
		// IsStopPos is only reached from ExecStop during eStop, so correct is 1 in every call
		// shown.
		int		correct	= 0;
		if(m_Step == EStep.eStop) {
			correct	= 1;
		}

		// チェック
		for(int i = 0; i < REEL_COUNT_MAX; i++) {
			float	cur	= Mathf.Floor(m_Reel[i].transform.localPosition.y);
			
			// 停止位置か？
			if((int)(Mathf.Floor(cur)%REEL_PIECE_SIZE) == 0) {
				// 範囲外は無駄なので
				if( cur <= -150 || cur >= 150   ){
					continue;
				}

				int	idx1	= m_Idx*REEL_COUNT_MAX + i;			// 停止位置のIndex計算
				// Worked values with correct 1: cur -50 gives (50/50)%5-1 = 0, cur 0 gives 1, cur
				// 100 gives 3, and cur -100 gives -1, which takes the branch below.
				int	idx2	= Mathf.Abs((int)(Mathf.Floor(cur + 100.0f)/REEL_PIECE_SIZE)) %REEL_NUMBER_MAX - correct;		// 停止位置のIndex計算

				// 補正
				if(idx2 < 0) {
					// At cur -100 the lookup switches to the other strip's row and its last
					// column: for i 0 with m_Idx 1 this reads row 3, column 4.
					idx1	= m_Idx*REEL_COUNT_MAX + ((i == (int)EReel.eFirst)? (int)EReel.eSecond: (int)EReel.eFirst);
					idx2	= 4;
				}

				// 一致でtrue
				if(m_StopNumPos[idx1][idx2] == m_RetValue) {
					// The first strip whose slot holds m_RetValue ends the check, and strip 0 is
					// tested first.
					return true;
				}
			}
		}

		return false;
	}

	// リールを移動させる
	private void RotateReel() {
		for(int i = 0; i < REEL_COUNT_MAX; i++) {
			Vector3		curPos	= m_Reel[i].transform.localPosition;

			switch(m_Step) {
				case EStep.eStart:		// 開始
					// Half-sine hop above the base: at m_Time 0.1 the sine is 1, so y is base+10,
					// and it is back at the base by 0.2.
					curPos.y = m_BasePos[i] + REEL_MOVE_STRAT * (Mathf.Sin(Mathf.PI * (m_Time / REEL_START_TIME)));
					break;
				case EStep.eRotate:		// 回転
				case EStep.eStop:
					// A fixed 25 units per frame, so the spin speed depends on the frame rate.
					curPos.y	-= REEL_MOVE_VALUE;
					break;
				case EStep.eStopFade:	// 停止フェード
					// Eases 50 units downward: at m_Time 0.2, 1-e^-6 ≈ 0.9975, so y ≈ base-49.88
					// before StopFade floors it.
					curPos.y	= m_BasePos[i] - REEL_PIECE_SIZE*(1.0f - Mathf.Exp(-6.0f * m_Time/REEL_START_TIME));
					break;
				case EStep.eShake:		// 振動
					// Dips up to 2 units below the base and comes back over 0.2 seconds.
					curPos.y	= m_BasePos[i] - REEL_MOVE_SHAKE * Mathf.Sin(Mathf.PI * (m_Time/REEL_SHAKE_TIME));
					break;
			}

			// リールが一周したら戻す
			if(m_Reel[i].transform.localPosition.y <= -REEL_HEIGHT) {				
				curPos.y	+= REEL_HEIGHT*2.0f;			// リールを1周させる
            }

			m_Reel[i].transform.localPosition	= curPos;
        }
	}

	// 開始演出実行
	private void StartMove() {
		// 開始時間が経過したら終了基点に合わせる
        if (m_Time >= REEL_START_TIME)
        {
            for (int i = 0; i < REEL_COUNT_MAX; i++)
            {
                Vector3 pos = m_Reel[i].transform.localPosition;
                if (pos.y % REEL_MOVE_VALUE != 0)
                {
                    float fValue = (int)(Mathf.Abs(pos.y) / REEL_MOVE_VALUE);
                    if (pos.y >= 0)
                    {
                        fValue++;
                    }
                    float dummyValue = Mathf.Abs(REEL_MOVE_VALUE * fValue - Mathf.Abs(pos.y));
                    pos.y -= Mathf.Min(dummyValue, Mathf.Abs(REEL_MOVE_VALUE - dummyValue));
                }
                // Rotation starts from the base recorded in Play, rounded up.
                pos.y = Mathf.CeilToInt(m_BasePos[i]);
                m_Reel[i].transform.localPosition = pos;
            }

            m_Time = 0.0f;
            m_Step = EStep.eRotate;

            return;
        }
        
		// リールを動かす
		RotateReel();
	}

	// 回転演出実行
	private void Rotate() {
		// 停止がnすとの場合リール位置を補正
		if(m_Stop) {
			// 補正
			for(int i = 0; i < REEL_COUNT_MAX; i++){
				 Vector3		pos	= m_Reel[i].transform.localPosition;
				 // Rounding up before eStop keeps the positions whole, so the multiple-of-50 test
				 // in IsStopPos can match.
				 pos.y	= Mathf.Ceil(pos.y);
				 m_Reel[i].transform.localPosition	= pos;
			}

			// 次の演出へ
			m_Time		= 0.0f;
			m_Step 		= EStep.eStop;
		}else{
			// リールを動かす
			RotateReel();
		}
	}

	// 停止演出実行
	private void ExecStop() {
		// 停止位置ならフェードへ
		if(IsStopPos()) {
			for(int i = 0; i < REEL_COUNT_MAX; i++){
				Vector3	pos	= m_Reel[i].transform.localPosition;
				// The matched position becomes the base from which the fade slides one more
				// 50-unit piece.
				m_BasePos[i]	= Mathf.Floor(pos.y);
			}

			// 次の演出へ
			m_Time	= 0.0f;
			m_Step	= EStep.eStopFade;
		}else{
			// リールを動かす
			RotateReel();
		}
	}

	// 停止フェード実行
	private void StopFade() {
		if(m_Time >= REEL_START_TIME) {
			// 綺麗に止める
			for(int i = 0; i < REEL_COUNT_MAX; i++) {
				Vector3		pos	= m_Reel[i].transform.localPosition;
				// Flooring removes the small remainder left by the exponential fade, and the base
				// is updated so the shake centres here.
				pos.y	= Mathf.Floor(pos.y);
				m_Reel[i].transform.localPosition	= pos;
				m_BasePos[i]	= pos.y;
			}

			// 停止SEを鳴らす
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND2013, false, false);

			// 次の演出へ
			m_Time		= 0.0f;
			m_Step		= EStep.eShake;
		}else{
			// リールを動かす
			RotateReel();
		}
	}


	// 振動演出実行
	private void Shake() {
		// Ends after 0.2 seconds, the same length as REEL_SHAKE_TIME.
		if(m_Time >= REEL_START_TIME) {
			for(int i = 0; i < REEL_COUNT_MAX; i++) {
				Vector3		pos	= m_Reel[i].transform.localPosition;
				// Snaps to the nearest multiple of 25: -60 gives dummy 10 against 15 and becomes
				// -50, and 70 gives dummy 5 against 20 and becomes 75.
				if(pos.y % REEL_MOVE_VALUE != 0) {
					float	fValue = (int)(Mathf.Abs(pos.y) / REEL_MOVE_VALUE);
					if(pos.y >= 0.0f) {
						fValue++;
					}
					float	dummyValue	= Mathf.Abs(REEL_MOVE_VALUE * fValue - Mathf.Abs( pos.y ));
					float	adjust		= Mathf.Min( dummyValue, Mathf.Abs(dummyValue - REEL_MOVE_VALUE));
					if( dummyValue >= Mathf.Abs(dummyValue - REEL_MOVE_VALUE) ) {
						pos.y -= adjust;
					}else{
						pos.y += adjust;
					}
				}
				m_Reel[i].transform.localPosition	= pos;
			}

			// 次の演出へ
			m_Time		= 0.0f;
			// Back in eWait, IsPlay turns false, which UIGimmickCasino reads as the slot having
			// stopped.
			m_Step		= EStep.eWait;
		}else{
			// リールを動かす
			RotateReel();
		}
	}
}
