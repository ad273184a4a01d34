/*
 * Quest field selector that ties a stage-info model to a view. Open instantiates the prefab, and
 * Init wires the view's move callbacks into this class. When a move ends, the model focus shifts,
 * the view refreshes, _DidMoveFinish fires, and callbackCompleteFocus is scheduled after
 * _callbackWait seconds; a new move cancels that pending call. PlayFever locks the view and runs
 * ProcFeverEffect, which plays the fever animation on each stage with an active effect and moves
 * to the next one until none remain, then unlocks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
/// <summary>
/// クエスト選択用UI
/// </summary>
public class UIHuntFieldSelector : MonoBehaviour
{	
	/// <summary>
	/// モデル
	/// </summary>
	[SerializeField]
	UIHuntFieldSelectModel _Model = null;

	/// <summary>
	/// ビュー
	/// </summary>
	[SerializeField]
	UIHuntFieldSelectView _View = null;

	/// <summary>
	/// Delay in seconds between the end of a move and the spotlight and focus callback.
	/// </summary>
	[SerializeField]
	float _callbackWait = 0.25f;
	#region Event

	System.Action<HuntStageInfo> _DidMoveFinish = null;

	System.Action<HuntStageInfo> _DidFocus = null;

	#endregion

	/// <summary>
	/// フィーバー演出実行中フラグ
	/// </summary>
	bool m_isFeverProc = false;

	/// <summary>
	/// 開く
	/// </summary>
	/// <param name="focusHuntId">最初の場所</param>
	/// <returns></returns>
	public static UIHuntFieldSelector Open(
		Action<int> didSelected, 
		Action<HuntStageInfo> didMoveFinish,
		Action<HuntStageInfo> didFocus,
		Action didMoveProcEnd,
		int focusHuntId
	)
	{
		var obj = Instantiate(MCSceneAssets.Load("HuntSelectV2/UIRevolverHuntField")) as GameObject;
		var com = obj.GetComponent<UIHuntFieldSelector>();
		com.Init(focusHuntId, didSelected, didMoveFinish, didFocus, didMoveProcEnd);
		return com;
	}

	void Init(int focusHuntId, Action<int> didSelected, Action<HuntStageInfo> didMoveFinish, Action<HuntStageInfo> didFocus, Action didMoveProcEnd)
	{
		_DidFocus = didFocus;
		_DidMoveFinish = didMoveFinish;

		_Model.Init(focusHuntId);
		_View.Init(didSelected, callbackMove, callbackMoveEnd, didMoveProcEnd);

		// チュートリアル未終了 or フィーバー効果中はロック
		if (!GameMng.Inst.TutorialMng.IsEnd || IsFeverEffect())
		{
			// The view starts locked while the tutorial is unfinished or the focused stage has an
			// active fever effect.
			_View.Lock(true);
		}
	}

	/// <summary>
	/// フィーバー効果のチェック
	/// </summary>
	public bool IsFeverEffect()
	{
		// Offset 0 is the current focus. If no stage is found, there is no fever.
		var info = _Model.GetInfoByFocus(0);
		if (info == null)
		{
			return false;
		}

		return info.Fever.isEffect;
	}

	/// <summary>
	/// フィーバー演出を開始する
	/// </summary>
	/// <param name="didEnd">終了時コールバック</param>
	public void PlayFever(Action didEnd)
	{
		// 演出開始時は必ずロックしておく
		_View.Lock(true);

		base.StartCoroutine(ProcFeverEffect(
			() =>
			{
				if (didEnd != null)
					didEnd();

				// The unlock comes after the caller's didEnd has run.
				_View.Lock(false);
			}
		));
	}

	/// <summary>
	/// フィーバー演出でピックアップされているクエストを取得
	/// </summary>
	/// <returns></returns>
	public HuntStageInfo[] GetEffectedInfo()
	{
		return _Model.GetEffectedStageInfo();
	}

	/// <summary>
	/// フィーバー演出を実行予約
	/// </summary>
	public void ReserveFeverProc()
	{
		// Only callbackCompleteFocus reads this flag, to hold back DisplayReccomend, and
		// ProcFeverEffect clears it at the end. PlayFever itself does not set it.
		m_isFeverProc = true;
	}

	IEnumerator ProcFeverEffect(Action didEnd)
	{
		var info = _Model.GetInfoByFocus(0);

        int nextDist = 0;
		var isMove = false;


		// Ends the wait for the current move when the view reports that it is done. It is
		// registered just before each focus and removed right after, so it serves that one move
		// only.
		Action didMoveProc = () => {
			isMove = false;
		};

		yield return null;

		// フェード中は待つ
		while (AppMng.Inst.GraphicsMng.Fade.isFade)
		{
			yield return null;
		}

		// Waits out any running fade, then a further 0.125 s.
		yield return new WaitForSeconds(1f/8f);

		// Each pass spends 0.95 s in fixed waits (0.25 + 0.25 + 0.45) before the fever is marked
		// on the model. The loop also ends when the newly focused stage has no active effect.
		while (info.Fever.isEffect)
		{
			// まず表示演出
			_View.PlayFever_Entry();
			yield return new WaitForSeconds(0.25f);

			// ピックした音
			SoundMng.Inst.SE.Play(SoundDefine.SE.SND1022);

			yield return new WaitForSeconds(0.25f);

			_View.PlayFever_Wait(0.25f);
			yield return new WaitForSeconds(0.45f);

			// フィーバー判定を取る
			_Model.EffectedFever(0);

			// 次の移動地を調べる
			nextDist = _Model.SeekFeverDestination();
			// A destination of 0 means nothing further to visit.
			if (nextDist == 0)
			{
				break;
			}

			// The destination is used as the focus argument, the same kind of value as the 0 used
			// for the current stage.
			info = _Model.GetInfoByFocus(nextDist);
			isMove = true;

			_View.AddEvent_didMoveProc(didMoveProc);
			_View.FocusByHuntTemplateId(info.HuntID, true);


			// Polls every frame until didMoveProc clears isMove.
			while (isMove)
			{
				yield return null;
			}

			_View.SubEvent_didMoveProc(didMoveProc);
		}

		// 演出終了
		_View.PlayFever_Complete(() => {
			// Clears the reservation, refreshes the view and the recommendation, then runs didEnd,
			// which in PlayFever also unlocks the view.
			m_isFeverProc = false;
			_View.UpdateDisplay();
			_View.DisplayReccomend();
			if (didEnd != null)
				didEnd();
		});
	}

	/// <summary>
	/// リストの更新
	/// </summary>
	public void UpdateFieldList(HuntStageInfo focus = null)
	{
		// A null focus is passed on as template ID 0.
		UpdateFieldList(focus != null ? focus.HuntID : 0);
	}

	/// <summary>
	/// リストの更新
	/// </summary>
	public void UpdateFieldList(int huntTemplateId)
	{
		_Model.UpdateStageInfo(huntTemplateId);
		_View.UpdateDisplay();
		_View.ForceCallbackMoveEnd();
	}

	/// <summary>
	/// 渡された場所にフォーカスする
	/// </summary>
	public void Focus(int huntTemplateId)
	{
		_View.FocusByHuntTemplateId(huntTemplateId, false);
	}

	void callbackMove()
	{
		// Starting a move turns the spotlight off and cancels any pending completion, so a quick
		// second move does not fire a stale focus callback.
		_View.SpotLight(false);

		// 予約済みのフォーカス完了処理をキャンセル
		CancelInvoke("callbackCompleteFocus");
	}
	
	void callbackMoveEnd(int moveIndex)
	{
		_Model.MoveFocus(moveIndex);
		_View.UpdateDisplay();
		if (_DidMoveFinish != null)
			_DidMoveFinish(_Model.GetInfoByFocus(0));

		// Scheduled by name, so the string must match callbackCompleteFocus exactly for
		// callbackMove's CancelInvoke to find it.
		Invoke("callbackCompleteFocus", _callbackWait);
	}

	void callbackCompleteFocus()
	{
		_View.SpotLight(true);

		if (!m_isFeverProc)
		{
			_View.DisplayReccomend();
		}

		if (_DidFocus != null)
		{
			_DidFocus(_Model.GetInfoByFocus(0));
		}
	}
	
	void Start ()
	{
	}

    void Update()
    {
    }
}
