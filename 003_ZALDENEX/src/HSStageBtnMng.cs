/*
 * Runs the hunt-select screen's row of stage buttons. Init reads the last hunt mode from GameMng
 * and builds one shared animation setting from the serialized durations. It then initializes each
 * button with the scene, its index and that setting, and counts how many buttons belong to each
 * hunt mode. SwitchHuntMode uses those counts to decide whether the other mode has any buttons, so
 * Init must run first. Changing CurrentHuntMode writes the mode back to GameMng and tells every
 * button.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ハント選択画面で進行可能なエリア一覧を操作するクラス
/// </summary>
public class HSStageBtnMng : MCView {

	[SerializeField]
	private HSStageBtn[] _StageBtn = new HSStageBtn[0];

	[SerializeField]
	private float _ScrollSpeed = UIInfobarScroll.TEXT_MOVE_SPEED;

	[SerializeField]
	private float _ScrollInterval = UIInfobarScroll.NEXT_RECENT_INTERVAL;

	[SerializeField]
	private float			_pointHideDuration;

	[SerializeField]
	private float			_pointShowDuration;

	[SerializeField]
	private float			_buttonHideDuration;

	[SerializeField]
	private float			_buttonShowDuration;

	[SerializeField]
	private float			_buttonSlideDuration;

	[SerializeField]
	public UITweener.Method	_method;

	private GameDefine.HuntMode _currentHuntMode;

	private Dictionary<GameDefine.HuntMode, int> _huntModeCounts = new Dictionary<GameDefine.HuntMode, int>();

	/// <summary>
	/// アニメーション設定を取得
	/// </summary>
	/// <value>The animation setting.</value>
	public BtnHuntSelectAnimationSetting AnimationSetting { get; private set; }

	public GameDefine.HuntMode CurrentHuntMode {
		get {
			return this._currentHuntMode;
		}
		set {
			// Returning early on an unchanged value skips the GameMng write and the button
			// refresh.
			if (this._currentHuntMode == value) { return; }
			// The chained assignment stores the new mode in both this field and GameMng in one
			// step.
			GameMng.Inst.LastHuntSelectMode = this._currentHuntMode = value;
			ChangeHuntMode();
		}
	}

	private void ChangeHuntMode() {
		foreach (var stageBtn in this._StageBtn) {
			stageBtn.ChangeHuntMode();
		}
	}

	public bool SwitchHuntMode() {
		bool ret = false;
		// For example, with buttons of modes Usual, Usual and Extra the counts are {Usual: 2,
		// Extra: 1}, so from Usual this switches to Extra and returns true. Modes other than Usual
		// and Extra fall through and return false.
		switch (this.CurrentHuntMode) {
		case GameDefine.HuntMode.Usual: 
			if (!this._huntModeCounts.ContainsKey(GameDefine.HuntMode.Extra)) { return ret; }
			this.CurrentHuntMode = GameDefine.HuntMode.Extra;
			// The selected area index is reset after the mode change, because indices from the
			// previous mode's list no longer apply.
			SceneHuntSelect.ResetSelectedHuntAreaIndex();
			ret = true;
			break;
		case GameDefine.HuntMode.Extra:
			if (!this._huntModeCounts.ContainsKey(GameDefine.HuntMode.Usual)) { return ret; }
			this.CurrentHuntMode = GameDefine.HuntMode.Usual;
			SceneHuntSelect.ResetSelectedHuntAreaIndex();
			ret = true;
			break;
		}
		return ret;
	}

	public void SetScrollConfig() {

	}

	public void ResetScrollConfig() {
		
	}


	/// <summary>
	/// シーン初期化
	/// </summary>
	public void Init( SceneHuntSelect scene ) {
		//最後に選択したハントエリアの種類を取得
		this._currentHuntMode = GameMng.Inst.LastHuntSelectMode;

		//アニメーションを設定
		this.AnimationSetting	= new BtnHuntSelectAnimationSetting(
		_pointHideDuration, _pointShowDuration, 
			_buttonHideDuration, _buttonShowDuration, _buttonSlideDuration,
			_method
		);

		// Init assigns the field directly rather than through CurrentHuntMode, so buttons are not
		// told of a change here; each button gets the mode state through its own Init.
		for( int i = 0; i < this._StageBtn.Length; i++ ) {
			HSStageBtn b = this._StageBtn[ i ];
			b.Init( scene, i, AnimationSetting );
			// Only key presence is tested later, so a count of 1 and a count of 5 act the same.
			if (!this._huntModeCounts.ContainsKey(b.HuntMode)) {
				this._huntModeCounts.Add(b.HuntMode, 0);
			}
			this._huntModeCounts[b.HuntMode]++;
		}
		// When no button has the Extra mode, the "Button_Hunt_Mode_R" object is deactivated.
		if (!this._huntModeCounts.ContainsKey(GameDefine.HuntMode.Extra)) {
			GameObject.Find("Button_Hunt_Mode_R").SetActive(false);
		}
	}

	public void SetEnabled(bool enabled)
	{
		for(int i = 0 ; i < _StageBtn.Length ; i++)
		{
			_StageBtn[i].SetEnabled(enabled);
		}
	}

	public void UpdateQuestInfo()
	{
		CheckQuestIcon();
	}

	private void Start () {

	}

	private void Update() {

	}

	/// <summary>
	/// クエスト情報の更新
	/// </summary>
	private void CheckQuestIcon()
	{
		// The campaign's received hunt quest takes priority; QuestInfoMng is asked only when the
		// campaign has none.
		QuestInfo info = GameMng.Inst.PlayerInfo.Campaign.GetRecievedQuestByType(QuestDefine.EType.eHunt);
		if(info == null)
			info = QuestInfoMng.Inst.GetRecievedQuestByType(QuestDefine.EType.eHunt);
		
		if(info != null)
		{
			// A cleared quest leaves every button's quest icon untouched.
			if (info.QuestState == QuestDefine.EState.eClear) { return; }
		}
		
		if(info != null)
		{
			for(int i = 0 ; i < _StageBtn.Length ; i++)
			{
				_StageBtn[i].SetQuestIcon(info);
			}
		}
	}
}
