/*
 * Controls the multiplayer result screen. Start hides the reward panels by disabling their
 * position tweens and fills the mission name, clear time, shot count, hit rate and head-shot
 * labels with fixed text literals rather than result data. Two local flags, both set to true,
 * decide the failed and new-record sprites, so both end up disabled. Update returns early while a
 * fade runs and does nothing else, and onButtonNext only writes a log line.
 */
using UnityEngine;


/// <summary>
/// マルチプレイのリザルト画面の表示制御
/// </summary>
public class UIMultiPlayResult : MonoBehaviour {
	//ミッション名 Label
	[SerializeField]
	private UILabel		            m_LableMissionName;
	//クリア時間 Lavel
	[SerializeField]
	private UILabel		            m_LabelClearTime;
	//撃った回数 Label
	[SerializeField]
	private UILabel		            m_LabelShootCount; 
	//ヒット率   Label
	[SerializeField]
	private UILabel		            m_LabelHitRate;
	//頭部命中   Label
	[SerializeField]
	private UILabel		            m_LabelHeadShot;
	[SerializeField]
	private UISprite                m_SpriteNewRecord;
	[SerializeField]
	private UISprite		        m_SpriteFailed;

	[SerializeField]
	private TweenPosition		    m_TwnPosClearTime;			//クリアタイム
	[SerializeField]
	private TweenPosition		    m_TwnPosShootCount;			//撃った回数
	[SerializeField]
	private TweenPosition		    m_TwnPosHitRate;			//ヒット率
	[SerializeField]
	private TweenPosition		    m_TwnPosHeadShot;			//頭部命中
	[SerializeField]
	private TweenPosition		    m_TwnPosRoomMasterReward;	//部屋主勝利報酬
	[SerializeField]
	private TweenPosition		    m_TwnPosRoomSuccessReward;	//部屋主クリア報酬
	[SerializeField]
	private TweenPosition		    m_TwnPosSuccessReward;		//クリア報酬
	[SerializeField]
	private TweenPosition		    m_TwnPosAchievementReward;	//達成報酬
	[SerializeField]
	private TweenPosition		    m_TwnPosDrop;				//ドロップ報酬
	
	private void Start(){
		
		Debug.LogWarning("ZALDENEXNetAPIMultiPlayResult::Start()!");
		
		// Viewを見えない状態に。
		m_TwnPosRoomMasterReward.enabled = false;
		m_TwnPosRoomSuccessReward.enabled = false;
		m_TwnPosSuccessReward.enabled = false;
		m_TwnPosAchievementReward.enabled = false;
		m_TwnPosDrop.enabled = false;
		
		
		m_LableMissionName.text = "仮のオペレーション掃討作戦";	//ミッション名
		m_LabelClearTime.text = "123.456";
		m_LabelShootCount.text = "78";
		m_LabelHitRate.text = "90.12";
		m_LabelHeadShot.text = "34";
		
		// クリアフラグ
		bool isClear = true;
		// With isClear true the failed sprite is hidden; a false value would show it.
		if(isClear == true){
			m_SpriteFailed.enabled = false;
		}
		else{
			m_SpriteFailed.enabled = true;
		}
		//ニューレコードフラグ
		bool isNewRecord = true;
		// A true isNewRecord hides the new-record sprite, and false shows it.
		if(isNewRecord == true){
			m_SpriteNewRecord.enabled = false;
		}else{
			m_SpriteNewRecord.enabled = true;
		}
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		// Nothing follows this check, so Update has no effect either way.
		if( GraphicsMng.Inst.Fade.isFade )
			return;
	}
	
	/// <summary>
	/// ボタン出現
	/// </summary>
	public void onButtonNext(){
		// The button handler only logs and starts no scene change.
		Debug.Log("onButtonNext");
	}
}
