/*
 * Builds and runs the mission progress HUD. Open instantiates the prefab, and Init fills dungeon
 * and quest names, creates one goal row per target plus a time limit part, then pushes counts
 * through UpdateQuestText. Quest counts live in the static m_Progress and m_isUpdate, so they are
 * shared by every instance and outlive a destroyed HUD. UpdateLabels turns the floor position into
 * a percentage, and the component enables itself only while that number counts up in Update.
 */
using UnityEngine;

/// <summary>
/// フロア進行状況
/// </summary>
public class MUIFloorProgress : MCView
{
	// 一つ前の %
	int			m_Prev	= 0;

	// 階数合計オブジェクト
	Transform	m_ObjectFloorMax	= null;

	// ゲージ経過タイマー
	Timer		m_Timer	= new Timer(false, 1.5f);

	// アニメーション時間
	[SerializeField]
	float		m_AnimTime	= 1.5f;

	// 次回 %
	int			m_Next		= -1;

	/// <summary>
	/// アニメーションしているか
	/// </summary>
	public bool isAnim
	{
		// True only between UpdateLabels starting a count-up and Update finishing it.
		get{ return this.enabled; }
	}

	// クエスト数値を更新するか?
	static bool			m_isUpdate	= true;
	/// <summary>
	/// Instance property over a static field, so setting it on one HUD sets it for all.
	/// </summary>
	public  bool		isUpdate
	{
		get{ return m_isUpdate; }
		set{ m_isUpdate	= value; }
	}

	/// <summary>
	/// クエスト数値を保持しておく
	/// </summary>
	static ProgressInfo	m_Progress	= new ProgressInfo();

	/// <summary>
	/// 作成＆初期化
	/// </summary>
	public static MUIFloorProgress Open(Camera camera, int missionId)
	{
		GameObject	prefab	= MCSceneAssets.Load("Mission/UIMissionProgress");
		GameObject	obj		= Instantiate(prefab) as GameObject;
		
		MUIFloorProgress prog	= obj.AddComponent<MUIFloorProgress>();
		prog.Init(camera, GameMng.Inst.MissionInfo.QuestInfo);
		
		return prog;
	}

	/// <summary>
	/// 途中データを更新
	/// </summary>
	/// <param name="isUpdate"></param>
	public static void TryUpdate(bool isUpdate = true)
	{
		MUIFloorProgress	obj	= FindObjectOfType(typeof(MUIFloorProgress)) as MUIFloorProgress;
		if(obj == null)			return;

		// 次回更新？
		obj.isUpdate	= isUpdate;
		// Passing false only stores the flag, so later UpdateQuestText calls keep showing the last
		// stored counts.
		if(!obj.isUpdate)		return;

		// 数値更新
		obj.UpdateQuestText();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="camera"></param>
	void Init(Camera camera, QuestInfo info)
	{
		InitInternalLabel(false);
		InitInternalSprite();

		m_Timer	= new Timer(false, m_AnimTime);

		// カメラ設定
		UIAnchor[]	anchors	= transform.GetComponentsInChildren<UIAnchor>();
		for(int i=0; i<anchors.Length; i++)
		{
			anchors[i].uiCamera	= camera;
		}

		// 情報Null
		if(info == null)	return;

		// 文言更新
		Labels["Label_DungeonName"].SetLavelWithScaling(LocalizeName.QuestFieldName(info.SeanarioID, info.IsCampaign));
		Labels["Label_FloorMax"].text	= info.Mission_Floor.ToString();
		Labels["Label_QuestName"].SetLavelWithScaling(info.Title);

		// 進行状況の作成
		int	index	= InitProgress(info);

		// 時間設定
		MUITimeLimit	limit	= transform.GetComponentInChildren<MUITimeLimit>();
		limit.Init(info);
		// index is the number of goal rows, so the timer row is placed after them; with one enemy
		// row and one event row it is 2.
		limit.gameObject.AddComponent<UIFProgressTimer>().Init(index);

		// 表示座標を正しく設定
		IUIFProgressText[]	texts	= transform.GetComponentsInChildren<IUIFProgressText>();
		foreach(IUIFProgressText text in texts)
		{
			text.SetPos();
		}

		// 数値更新
		UpdateQuestText(info);
		this.isUpdate	= true;

		// アニメーションはしていない
		this.enabled	= false;
	}

	/// <summary>
	/// クエスト数値をリセット
	/// </summary>
	public void ResetQuestText()
	{
		// Clears the stored counts, then refills them from the current quest.
		m_Progress.Init();

		isUpdate	= true;
		UpdateQuestText();
		isUpdate	= true;
	}

	/// <summary>
	/// クエスト数値を反映
	/// </summary>
	public void UpdateQuestText(QuestInfo info = null)
	{
		if(info == null)	info	= GameMng.Inst.MissionInfo.QuestInfo;

		// クエスト文言更新
		UIFProgressNorma[] norma	= transform.GetComponentsInChildren<UIFProgressNorma>();

		// 情報NULLか表示なし
		if(info == null || info.Type == QuestDefine.EType.none)
		{
			// 無効化
			foreach(UIFProgressNorma text in norma)
			{
				// With no quest, or a quest of type none, every goal row is hidden.
				text.gameObject.SetActive(false);
			}

			// 処理終了
			return;
		}

		// 更新
		if(isUpdate)
		{
			// Copies the quest into m_Progress only while updating is on; otherwise the rows show
			// the stored values.
			m_Progress.Set(info);
		}

		// 文言更新
		foreach(UIFProgressNorma text in norma)
		{
			text.UpdateProgress(
				m_Progress.Get(text.isEnemyCount, text.isMultiply, text.Index),
				info,
				IsLastFloorEvent(info));
		}
	}

	/// <summary>
	/// 進行状況の初期化
	/// </summary>
	int InitProgress(QuestInfo info)
	{
		// 作成
		GameObject	prefab	= null;
		TweenPosition	root	= transform.GetComponentInChildren<TweenPosition>();

		int			index	= 0;

		if(info.IsMultiplyProgress)
		{
			// Enemy rows come first, one per enemy type, then event rows; with two enemy types and
			// one event type, indices 0 and 1 hold enemy columns 0 and 1, index 2 holds event
			// column 0, and 3 is returned.
			SetMultiplyProgress(info, true, root, ref index);
			SetMultiplyProgress(info, false, root, ref index);
		}
		else
		{
			// 討伐数？
			if(info.GetClearEnemySum() > 0)
			{
				// Single mode adds at most two rows and skips any goal whose total is zero.
				UIFProgressNorma.Open(index ++, root.transform, true);
			}

			// イベント数？
			if(info.GetClearEventSum() > 0)
			{
				UIFProgressNorma.Open(index ++, root.transform, false);
			}
		}

		// 時間
		prefab	= MCSceneAssets.Load("Mission/Parts/TimeLimit");
		GameObject	timeObj	= Instantiate(prefab) as GameObject;

		// The prefab's local position is read before reparenting and restored after, because
		// setting parent keeps the world position.
		Vector3	pos		= timeObj.transform.localPosition;
		timeObj.transform.parent		= root.transform;
		timeObj.transform.localScale	= Vector3.one;
		timeObj.transform.localPosition	= pos;

		return index;
	}

	// エネミー数か？のフラグを分ける
	void SetMultiplyProgress(QuestInfo info, bool isEnemy, TweenPosition root, ref int index)
	{
		int	 sum	= isEnemy ? info.GetTargetEnemyTypeNum() : info.GetTargetEventTypeNum();

		for(int i=0; i<sum; i++)
		{
			UIFProgressNorma.Open(index ++, root.transform, isEnemy, i);
		}
	}

	/// <summary>
	/// フロアの締めの階か？
	/// </summary>
	/// <param name="info"></param>
	/// <returns></returns>
	bool IsLastFloorEnemy(QuestInfo info)
	{
		// 1体だけか？
		if(info.GetClearEnemySum() != 1)
		{
			return false;
		}

		// キャンペーン時
		if(info.IsCampaign)
		{
			var room	= ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionEventLastRoomList(info.ID);
			if(room.enemy_id == 0)	return	false;

			// 討伐数かどうか？
			return info.GetClearEnemyNum(room.enemy_id) == 1;
		}

		// シナリオクエスト時
		var rooms = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomListAry(info.SeanarioID, info.Mission_Floor - 1);
		foreach(var r in rooms)
		{
			// 現在のフロアのデータを探す
			if(r.position == info.Mission_Step - 1)
			{
				if(r.enemy_id == 0)	return false;

				// 討伐数かどうか？
				return info.GetClearEnemyNum(r.enemy_id) == 1;
			}
		}
		return false;
	}

	/// <summary>
	/// フロアの締めの階でのイベントか？
	/// </summary>
	/// <param name="info"></param>
	/// <returns></returns>
	bool IsLastFloorEvent(QuestInfo info)
	{
		// 1回だけか？
		if(info.GetClearEventSum() != 1)
		{
			return false;
		}

		// キャンペーン時
		if(info.IsCampaign)
		{
			// Campaign quests use the quest's last room; the result is true when that room's event
			// and after event clear counts add up to exactly 1.
			var room	= ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionEventLastRoomList(info.ID);
				
			int clear	= info.GetClearEventNum(room.event_id);
			clear += info.GetClearEventNum(room.after_event_id);
			return clear == 1;
		}

		// シナリオクエスト時
		var rooms = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEventRoomListAry(info.SeanarioID, info.Mission_Floor - 1);
		// Scenario rooms come from the zero-based floor, and the room whose position equals the
		// zero-based step is used; no match gives false.
		foreach(var r in rooms)
		{
			// 現在のフロアのデータを探す
			if(r.position == info.Mission_Step - 1)
			{
				int clear = 0;
				clear	+= info.GetClearEventNum(r.event_id);
				clear	+= info.GetClearEventNum(r.after_event_id);
				return clear == 1;
			}
		}
		return false;
	}

	/// <summary>
	/// 数値を更新
	/// </summary>
	public void UpdateLabels(int floorNum, MissionFloorArea floor)
	{
		// フロア
		Labels["Label_FloorNum"].text	= (++ floorNum).ToString();

		// クリア％計算
		if(m_ObjectFloorMax == null)
		{
			m_ObjectFloorMax	= Labels["Label_FloorMax"].transform.parent;
		}

		QuestInfo	info	= GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo();
		// Guards the division below: with one step, Mission_FloorStep - 1 is zero, so 000 is shown
		// instead.
		if(info == null || info.Mission_FloorStep == 1)
		{
			Labels["Label_percentage"].text	= "000";
			return;
		}

		// Example: HexIndex 3 with 9 steps gives 3 / 8 * 100 = 37.5, floored to 37.
		float	rate		= floor.HexIndex / (float)(info.Mission_FloorStep - 1) * 100f;
		int		progress	= Mathf.FloorToInt(rate);

		// 変更無し
		if(m_Next == progress) return;

		// 初回以外は補間する
		if(m_Next == -1 || m_Next > progress)
		{
			// The first value, or one lower than before, is shown at once; only increases are
			// animated.
			m_Next	= progress;

			// 初回
			Labels["Label_percentage"].text	= m_Next.ToString();
		}
		else
		{
			m_Timer	= new Timer(false, m_AnimTime);

			// 2回目以降
			m_Prev	= m_Next;
			m_Next	= progress;

			// Enabling the component starts Update, which counts from m_Prev to m_Next.
			this.enabled	= true;
		}
	}

	/// <summary>
	/// 毎フレーム更新関数
	/// </summary>
	void Update()
	{
		// 継続時間更新
		bool	isFinish	= m_Timer.Update();

		// 数字を進める
		Labels["Label_percentage"].text		= GetProgressCount(m_Timer.PastRate).ToString();

		// まだ終わってない
		if(!isFinish)	return;

		// アニメーション終了
		this.enabled	= false;
	}

	/// <summary>
	/// progressのみ前回から補間する
	/// </summary>
	int GetProgressCount(float progress)
	{
		// 経過時間の比率から誤差の補間
		float	val	= m_Prev * (1 - progress) + m_Next * progress;
		// Linear blend, floored: from 25 to 50 at a past rate of 0.5 gives 37.5, shown as 37.
		return Mathf.FloorToInt(val);
	}
}
