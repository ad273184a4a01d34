/*
 * Runs one cooperative hunt session by wiring a network model, a view and a stage controller
 * together through callbacks registered in Init. Map setup, then a fade, then the hunt info
 * handshake, then the wave start exchange lead to enemy popping. Popping waits on two flags, which
 * are reset each wave: the start jingle has ended, and every client is ready. Guests resend ready
 * and wave-end messages every 5 seconds until the master's pop or result arrives. Wave end leads
 * either to the next wave or to the finish path; the master and guests reach the result scene in
 * different orders. Connection errors go through one guarded exit path that returns to the prepare
 * scene. Letters added to the RPC StatesList mark how far the flow has reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SceneMultiHunt : MultiCtrlBase
{
	#region Property
	[SerializeField] private SceneMultiHuntView _View;

	private SceneMultiHuntModel _Model;
	private ZALDENEXPhotonRPCCtrl _RPCCtrl;

	[SerializeField] private MHStageCtrl _StageCtrl;
	
	// send
	private bool _IsDestory = false;
	
	// EventManage
	private bool _FlagJingleEnded;
	private bool _FlagReadyCallAllRecieved;

	// Callブック
	private Action _TimerStart = null;
	private bool _IsConnectionError = false;

	// パケットロスシュミレーション機能
	[SerializeField] private PhotonLagSimulationGui m_PhotonLagSimulation;
	#endregion Property


	#region Method
	/// <summary>
	/// Loads the scene prefab and runs Init immediately, so callers get a fully wired controller.
	/// </summary>
	public static SceneMultiHunt Open()
	{
		GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("MultiHunt/Hunt/SceneMultiHunt") ) as GameObject;
		SceneMultiHunt ctrl = obj.GetComponent<SceneMultiHunt>();
		ctrl.Init();

		return ctrl;
	}
	
	private void _Dispose()
	{
		// Disposes the base framework first, then the model, view and stage. After this, the flag
		// makes OnDestory skip, and StopAllCoroutines ends any resend loops that are still
		// running.
		Dispose();
		_Model.Dispose();
		_View.Dispose();
		_StageCtrl.Dispose();

		_TimerStart = null;
			
		// MultiTouch OFF
		InputMng.Inst.SetMultiTouch(false);

		_IsDestory = true;

		this.StopAllCoroutines();
	}
	
	private void OnDestory()
	{
		if(_IsDestory)	return;
		_Dispose();
	}

	/// <summary>
	/// The order matters here. The view must be initialised before the stage, because the stage
	/// reads the player camera, the UI camera and the sight transform from the view.
	/// </summary>
	private void Init()
	{
		// パケットロスシュミレーション機能
		InitLagSimulation();

		// Framework初期化
		Init(this.GetType());

		// RPCContron
		_RPCCtrl = PhotonConnectCtrl.GetInstance().GetRPCCtrl();

		// ModelInstance//
		_Model = new SceneMultiHuntModel();
		// EventManage//
		// 通信エラー//
		// 誰かが部屋から退出される
		_Model.EntryCallBack((errorCause) => OnConnectionError(errorCause),
							 (photonPlayerID,customProperties) => OnPlayerLeaveRoom (photonPlayerID, customProperties),
							 (enemyPara) => OnHitEnemy(enemyPara),
							 (deadEnemyIndex) => OnKnockDownEnemy(deadEnemyIndex),
							 (personalityList) => OnChatReceive(personalityList)	);
		_Model.EntryGuestCallBack((popedEnemy)=>OnPopEnemyForGuest(popedEnemy), 
		                          (playerList)=>OnPlayerDamageForGuest(playerList), 
		                          (clearTime)=>OnResultForGuest(clearTime),
		                          (errorCause, targetid)=>OnForceConnectiDisConnect(errorCause,targetid));
		
		// ViewInstance//
		_View.Init(_Model);
		_View.EntryCallBack((clearTime) => OnGameFinish( clearTime ),
		                                  (textID) => OnChat(textID),
		                                  (hit) => OnShot(hit));
		
		// StateChageInstance//
		_StageCtrl.Init(_Model.IsMasterClient, _View.GetPlayerCamera(), _View.GetUICamera(), _View.GetSightTransform(), () => OnEndMapInitialise());
		_StageCtrl.EntryCallBack((enemyIndex, damage)=>OnPlayerDamageForMaster(enemyIndex,damage), (enemyIndexList, enemyPopIndexList) => OnPopEnemyForMaster(enemyIndexList, enemyPopIndexList), (viewTransForm, rarity) => OnGetReward(viewTransForm, rarity), () => OnWaveFinish());
		
		// マルチタッチON
		InputMng.Inst.SetMultiTouch(true);
	}

	// ハンターの強制切断
	private void OnForceConnectiDisConnect(int errorCause, int[] targetid)
	{
		// Marks the forced disconnect, then handles it the same way as a normal connection error.
		_RPCCtrl.StatesList.Add("S3");	
		OnConnectionError(errorCause);
	}

	// 通信回線エラー
	private void OnConnectionError(int errorCause)
	{
		_RPCCtrl.StatesList.Add("S1");
		// エラーの記録
		_Model.SetDisconnectRecord();


		// The master does not leave the scene here. It ignores further messages from every other
		// player's GamePlayerID, marks them disconnected and tells the guests to stop. Only guests
		// take the exit path.
		if(_Model.IsMasterClient)
		{
			// 接続が切れた他のプレイヤーからの通信を無視する設定を行う
			Dictionary<string, object>[] objCustomProperties = _Model.GetAllPlayersCumtomProperties();
			for (int i = 0; i < objCustomProperties.Length; i++)
			{
				int objGamePlayerID = (int)objCustomProperties[i]["GamePlayerID"];
				if (objGamePlayerID != GameMng.Inst.PlayerInfo.PlayerID) {
					_RPCCtrl.addIgnoreList(objGamePlayerID);
				}
			}

			// 自分以外の接続が完了したプレイヤーの接続を切る
			_View.SetOtherPlayerDisconnect(_Model.SelfPlayerID);
			// ほかの通信停止
			_Model.SendHuntForceDisconnect(errorCause, null);
		}
		else
		{
			// 切断の準備（戻るボタンを表示する）
			ErrorGoToMultiHuntMain(errorCause);
		}
	}

	// 誰かが部屋を退出した時
	private void OnPlayerLeaveRoom(int photonPlayerID, Dictionary<string,object> customProperties)
	{
		// エラーが起こった事を記録する
		_Model.SetDisconnectRecord();

		// The leaving player's custom properties must contain an int "GamePlayerID". A guest only
		// leaves when that ID belongs to the master, and it passes cause -1.
		int playerid = (int)customProperties["GamePlayerID"];
		
		// 他のプレイヤーの接続を切る
		_View.SetPlayerDisconnect(playerid);
		
		// マスタークライアントでなければ何も処理しない
		if(!_Model.IsMasterClientByPlayerID( playerid) ) return;
		// マスタークライアントが退出したのでマルチハントに戻る
		ErrorGoToMultiHuntMain(-1);
	}

	// 切断の準備（戻るボタンを表示する）
	private void ErrorGoToMultiHuntMain(int errorCause)
	{
		// 以前にエラーが起きたかどうか
		if(_IsConnectionError) return;
		// After the early return, _IsConnectionError is false here, so isErrorBefore only reflects
		// the model's earlier error record.
		bool isErrorBefore = _IsConnectionError;
		isErrorBefore |= _Model.IsConnectionError;
		_Model.SetConnectionError();

		// 通信エラーありのセッティング
		_IsConnectionError = true;
		// 通信の切断
		_RPCCtrl.StatesList.Add("T2");
		// 敵の消去
		_StageCtrl.StopEnemyAction();
		_RPCCtrl.StatesList.Add("T3");
		
		// 結果画面さえ出れば何もいらない
		if(_Model.IsInitialized && _Model.IsStartResultEffect ) return;
		_RPCCtrl.StatesList.Add("T4");
		
		// 一回でもエラーが起こった場合は即戻る
		if(isErrorBefore)
		{
			RequestGoToMultiHunt();
			return;
		}

		// エラーのポップアップの表示アニメーションが完了したら戻る
		_View.SetDispError("MULTIPLAY_POPUP_500", errorCause, () =>
		{
			RequestGoToMultiHunt();
			return;
		});
	}

	
	/// <summary>
	/// The model request comes first. Only then does the scene fade to the prepare screen, where
	/// the City BGM starts and everything is disposed.
	/// </summary>
	private void RequestGoToMultiHunt()
	{
		// 前のスペースに戻る
		_Model.RequestGoToMultiHunt( () =>
		{
			// 準備シーンに戻る
			SetSceneWithFadeOut(EMultiScene.ePrepare, () =>
			{
				SoundMng.Inst.BGM.Play(SoundDefine.BGM.City);
				_Dispose();
			});
		});
	}

	private void OnChat(int textID)
	{
		_Model.Chat(textID, (objectArray) => OnChatReceive(objectArray) );
	}
	private void OnChatReceive(object[] param)
	{
		_View.SetChatReceive(param);
	}

	// Map初期化が終わりました
	private void OnEndMapInitialise()
	{
		// フライング防止のフラグたち
		_FlagJingleEnded = false;
		// Both gates are cleared so that a ready message or jingle left over from earlier cannot
		// start enemies early. _TimerStart holds the game-start timer until the first pop uses it.
		_FlagReadyCallAllRecieved = false;
		// Callback
		_TimerStart = _View.TimerStartForGameStart;

		// Viewの初期化
		_View.SetWaveCount(_StageCtrl.GetWaveCount(), _StageCtrl.GetMaxWaveCount());
		// 音楽の再生
		SoundMng.Inst.BGM.Play(SoundDefine.BGM.MultiPlay);

		// 通信回線実験
		_RPCCtrl.StatesList.Add("A");

		// マップ表示更新
		_StageCtrl.UpdateMapObject( () =>
		{
			// 通信回線実験
			_RPCCtrl.StatesList.Add("B");

			// フェードイン開始
			GraphicsMng.Inst.Fade.In(0.3f);
			// Everything below runs only after the 0.3 second fade-in finishes. The start jingle
			// (SetGameStart) runs at the same time as the network handshake, and OnJingleEnd and
			// OnReadyCallAllRecieved meet at the two flags.
			GraphicsMng.Inst.Fade.DidEnd += () =>
			{
				// 通信回線実験
				_RPCCtrl.StatesList.Add("C");

                // TIMEOUT時に戻るシーン変更処理（通信エラーと同じ）
                _Model.EntryGuestTimeOutCallBack( (errorCause) => OnConnectionError(errorCause) );
				// ハンターの初期化情報受信を待つ
				_Model.CompleteGetHuntInformation( () =>
				{
					// イベントハンドラーのEntyrCallBackのSENDでも判別してるかもしれないが一応
					if(_Model.IsConnectFailed)
					{
						// Cause -1 marks a failure found locally rather than one reported by the
						// network.
						OnConnectionError(-1);
						return;
					}

					// 通信回線実験
					_RPCCtrl.StatesList.Add("D");

					// プロトコルの切り替え
					_Model.RemoveSyncReceiver();

					// MasterClientの持ち時間を取得する
					_Model.RestHuntTime = _View.GetRestHuntTime();

                    // NOTICE:プロトコル切り替えの最後に、TIMEOUT時に戻るシーン変更処理（通信エラーと同じ）
                    _Model.EntryGuestTimeOutCallBack((errorCause) => OnConnectionError(errorCause));
                    
                    // マップ初期化
                    _Model.WaveStart(0, (list) =>
                    {
                    	// 通信回線実験
                    	_RPCCtrl.StatesList.Add("E");

                    	// イベントハンドラーのEntyrCallBackのSENDでも判別してるかもしれないが一応
						if(_Model.IsConnectFailed)
						{
							OnConnectionError(-1);
							return;
						}

						// ロードパネル演出が終わったよ
						_View.SetCompeleteSync( System.Convert.ToInt32( list[1] ) );
						
                        // サウンドがしっかり流れ始めて居ない件を解消
						_Model.WaveStartReady( () =>
						{
							// 通信回線実験
							_RPCCtrl.StatesList.Add("F");

							// Guests also start a resend loop. It stops at the first pop message
							// or on dispose.
							OnReadyCallAllRecieved();

							// マスター以外の人はループさせる
							if(!_Model.IsMasterClient)
							{
								// 通信回線実験
								_RPCCtrl.StatesList.Add("G");

								StartCoroutine("SendWaveStartReadyAgain");
							}
						}
						);
						
                        // 一度キャンセルされた判定を戻す
                        _Model.SetInitialized();
                    });

			    });

				// ゲーム開始演出
				_View.SetGameStart( (errorCause) => OnConnectionError(errorCause), () => OnJingleEnd() );
			};
		});
	}

	// Wavemapが始まるときに呼ばれる
	private void OnWaveStart()
	{
		// プロトコル切り替え
		StopCoroutine("SendWaveEndAgain");

		// フライング防止のフラグたち
		_FlagJingleEnded = false;
		_FlagReadyCallAllRecieved = false;
		// Callback
		_TimerStart = _View.TimerStartForWaveStart;
		// ViewのRevertReset
		_View.SetWaveCount(_StageCtrl.GetWaveCount(), _StageCtrl.GetMaxWaveCount());
		
		// 撃破数を０にもどす
		_View.ResetCompeleteSync();

		// カットシーン表示→マップ表示変更→通信の順番で行わないと死ぬ
		_StageCtrl.UpdateMapObject( () =>
		{
			// フェード
			GraphicsMng.Inst.Fade.In(1f);
			// Same handshake as the game start, but with a 1 second fade and no wait for hunt
			// info.
			GraphicsMng.Inst.Fade.DidEnd += () =>
			{
				// MasterClientの持ち時間を取得する
				_Model.RestHuntTime = _View.GetRestHuntTime();

                // タイムアウト時に戻るシーン変更処理（通信エラーと同じ）
                _Model.EntryGuestTimeOutCallBack((errorCause) => OnConnectionError(errorCause));
                // マップ初期化
				_Model.WaveStart(0, (list) =>
				{
					// ロードパネル（ロード中…文字の枠）を消す
					// ヘッドショットが演出後）
					_View.SetCompeleteSync( System.Convert.ToInt32( list[1] ) );
					
					// ネットを開始する
					// サウンドがしっかり流れ始めて居ない件を解消
					_Model.WaveStartReady( () =>
					{
						OnReadyCallAllRecieved();

						// マスター以外の人はループさせる
						if(!_Model.IsMasterClient)
						{
							StartCoroutine("SendWaveStartReadyAgain");
						}
					}
					);
				});

				// ウェーブ開始演出
				// 通信エラーかどうかをチェックも加える
				_View.SetWaveStart(_StageCtrl.GetWaveCount(), _StageCtrl.GetMaxWaveCount(), (errorCause) => OnConnectionError(errorCause), () => OnJingleEnd());
			};
		});
	}

	// PopEnemyが届くまでゲストは搬入を続ける
	private IEnumerator SendWaveStartReadyAgain()
	{
		// Never ends on its own. OnPopEnemyForMaster, OnPopEnemyForGuest or StopAllCoroutines in
		// _Dispose stop it.
		while(true)
		{
			// タイムアウトギリギリで帰ってくる事を想定
			yield return new WaitForSeconds(5f);
			
			// The reply is ignored; only the resent message matters.
			_Model.WaveStartReady(() => { });
		}
	}
	
	// ゲームスタート・ウェーブスタートのジングルが終わったよ
	private void OnJingleEnd()
	{
		// Whichever of the two events arrives second starts the enemies. For example, if the
		// jingle ends first, the flag is set and nothing happens; when the ready message arrives,
		// it sees the flag and calls OnStartEnemyPop.
		_FlagJingleEnded = true;
		if(_FlagReadyCallAllRecieved)	OnStartEnemyPop();
	}
	// クライアント全員のゲームスタートの準備ができたよ
	private void OnReadyCallAllRecieved()
	{
		// フライング防止
		_FlagReadyCallAllRecieved = true;
		if(_FlagJingleEnded)	OnStartEnemyPop();
	}

	// 敵をポップしてアクションをはじめます
	private void OnStartEnemyPop()
	{
		// 敵の出すロックを解除
		_StageCtrl.SetLockPopEnemy(false);
		// Unlocks popping before starting the AI, so enemies can appear as soon as they act.
		_StageCtrl.StartEnemyAIAction();
	}

	// Wave終了しました
	private void OnWaveFinish()
	{
		// 敵の出現をロック
		_StageCtrl.SetLockPopEnemy(true);

		// 通信
		_Model.WaveEnd(_StageCtrl.GetAllEnemyIndexInWave(),()=>
		{
			// プロトコル切り替え
			if(!_Model.IsMasterClient)	StartCoroutine("SendWaveEndAgain");
			_Model.RemoveSyncReceiver();
			
			// Gameが終わっていない場合はView
			if(!_Model.IsGameEnd)
			{
				_StageCtrl.SetNextWave();
				// Both branches hand OnWaveStart to the view as the continuation.
				_View.SetWaveFinish( () => OnWaveStart() );
			}
			else
			{
				// ゲームが終わっている場合は先にゲームを終了する
				_View.WaveFinishToGameFinish( () => OnWaveStart() );
			}
		});

	}

	// ゲームが終了しました
	private void OnGameFinish( int clearTime )
	{
		// タイムをModelに記録
		_Model.SetPlayResult(clearTime);
		
		// Master Clientのみ Result画面への移動の確認がある
		_StageCtrl.SetLockPopEnemy(true);
		// Reached on the master through the view's finish callback. It stops enemies locally
		// before sending HuntEnd.
		_StageCtrl.StopEnemyAction();
		_View.SetGameFinish(clearTime, (didEnd)=>OnResultForMaster(didEnd));
		
		// 通信
		_Model.HuntEnd(clearTime);
	}

	/// <summary>
	/// Master order: confirm hunt end, drop the sync receivers, fetch the results, send the record,
	/// release the view's loading, then fade to the result scene and dispose.
	/// </summary>
	private void OnResultForMaster(Action didEnd)
	{
		// 通信
		_Model.CompleteHuntEnd( () =>
		{
			// イベントハンドラの削除
			_Model.RemoveSyncReceiver();
			
			// リザルトを受け取って保存する
			_Model.RequestMultiPlayResult( () =>
			{
				_Model.SendRecord(() =>
				{
					// ローディングが終わった
					if (didEnd != null)
					{
						didEnd();
					}

					// Scene移動
					SetSceneWithFadeOut(EMultiScene.eResult, () =>
					{
						// ModelをDispose
						_Dispose();
					});
				});
			} );
		});
	}

	private void OnResultForGuest(int clearTime)
	{
		// プロトコル切り替え
		StopCoroutine("SendWaveEndAgain");

		// タイムをModelに記録
		_Model.SetPlayResult(clearTime);
		
		// Master Clientのみ Result画面への移動の確認がある
		_StageCtrl.SetLockPopEnemy(true);
		// Guests use a different order from the master. They set the result-effect flag first, so
		// a later connection error does not leave the scene. Then they fetch the results, send the
		// record, and only then confirm hunt end.
		_StageCtrl.StopEnemyAction();

		// Guest側は対応不備の為、ローディングが終わった段階でゲーム終了処理をおくらせる処理を記述しているのでここで行う
		_Model.SetStartResultEffect();

		// View
		_View.SetGameFinish(clearTime, (didEnd)=>
	    {
			// 通信
			_Model.RequestMultiPlayResult( () =>
			{
			    // Gameがしっかり終わった印としてGameEndが通る直前でPopEnemyが届くようになっているのをなくす
			    _Model.CompleteHuntEndForQualityMng();   
			    
			    _Model.SendRecord(() =>
				{
				    // ロードを防ぐ設定
					_Model.CompleteHuntEnd( () =>
					{
						// ローディングが終わった
						if (didEnd != null)
						{
							didEnd();
						}
						
					    // Scene移動
						SetSceneWithFadeOut(EMultiScene.eResult, () =>
						{
							// ModelをDispose
							_Dispose();
						});
					});
				});
				
			});
    	});
	}

	// ゲストのループ処理（WaveEnd）
	private IEnumerator SendWaveEndAgain()
	{
		while(true)
		{
			// タイムアウトギリギリで帰ってくる事を想定
			yield return new WaitForSeconds(5f);
			
			// Sends the current wave's enemy indices again each time, ignoring the reply.
			_Model.WaveEnd(_StageCtrl.GetAllEnemyIndexInWave(), () => { });
		}
	}

	// ダメージを受けた
	private void OnPlayerDamageForMaster(byte enemyIndex, short damage)
	{
		// 通信で行動内容をおくる
		_Model.PlayerDamage(enemyIndex,damage,() =>
		{
			// 受けた事を表現する
			_View.SetDamage(damage);
		});
	}

	/// <summary>
	/// objectArray[0] holds the enemy index as a byte and objectArray[1] the damage as a short. The
	/// view shows objectArray[1] rather than the callback's arguments.
	/// </summary>
	private void OnPlayerDamageForGuest(object[] objectArray)
	{
		// 攻撃結果を演出に反映させる
		_StageCtrl.PlayerDamage(Convert.ToByte(objectArray[0]),(index, damage) =>
		{
			_View.SetDamage( Convert.ToInt16( objectArray[1] ) );
		});
	}

	// 敵がひとりポップしました
	private void OnPopEnemyForMaster(byte[] enemyIndexList, byte[] enemyPopIndexList)
	{
		// 通信で行動内容をおくる
		_Model.PopEnemy(enemyIndexList, enemyPopIndexList,()=>
		{
			// 受けた事を表現する
			_StageCtrl.PopEnemyLesser(enemyIndexList, enemyPopIndexList);

			// ユーザー側の時間を送る
			if(_TimerStart != null)
			{
				// Only the first pop after a game or wave start fires the timer, because it is
				// cleared straight after. The same pop also ends the guest's ready resend loop.
				_TimerStart();
				_TimerStart = null;

				StopCoroutine("SendWaveStartReadyAgain");
			}
		});
	}
	
	// 敵がひとりポップしました
	private void OnPopEnemyForGuest(object[] objectArray)
	{
		// ポップした敵の数を記録する
		_RPCCtrl.PopedEnemy = ((byte[])Convert.ChangeType(objectArray[0], typeof(byte[]))).Length;
		// objectArray[0] is the list of popped enemy indices, and its length is recorded as the
		// pop count. objectArray[1] is the matching list of pop indices.
		_StageCtrl.PopEnemyLesser((byte[])Convert.ChangeType(objectArray[0], typeof(byte[])),
		                          (byte[])Convert.ChangeType(objectArray[1], typeof(byte[])));

		// ユーザー側の時間を送る
		if(_TimerStart != null)
		{
			_TimerStart();
			_TimerStart = null;

			StopCoroutine("SendWaveStartReadyAgain");
		}
	}

	// 敵を撃った
	private void OnShot(RaycastHit hit)
	{
		// 敵にヒットしたか判断する
		MHEnemyModel.HitInfo cHit = _StageCtrl.GetHitEnemyLesserOne(hit);
		// Only the nearest hit drives the sight feedback, and it counts only when neither index is
		// the 255 error value.
		if(cHit.EnemyIndex != CONFIG.ERR_INT_255 && cHit.RegionIndex != CONFIG.ERR_INT_255 )
		{
			_View.OnHitShoot(cHit.IsHead);
		}

		// 貫通してヒットした敵の判定
		MHEnemyModel.HitInfo[] cHitList = _StageCtrl.GetHitEnemyLesser(hit);
		
		// 敵にヒットダメージを送る
		_Model.EnemyHit(cHitList,(objectArray) => OnHitEnemy(objectArray));
		
		// ゲーム側の処理
		if(cHitList != null)
		{
			_View.SetShotFlag(cHitList.Length, _Model.GetHeadShotCount(cHitList));
		}
		else
		{
			_View.SetShotFlag(0, 0);
		}
	}

	/// <summary>
	/// objectArray[0] and [1] are byte arrays passed to the damage effect. Enemies it reports dead
	/// are sent through the model, and they are only knocked down locally once the send completes.
	/// </summary>
	private void OnHitEnemy(object[] objectArray)
	{
		// 演出を流す
		_StageCtrl.DamageHitEnemyLesser((byte[])Convert.ChangeType(objectArray[0], typeof(byte[])),
		                                (byte[])Convert.ChangeType(objectArray[1], typeof(byte[])),
		                                (deadEnemyIndex) =>
		{
			// 限度値の可能性が出る
			_Model.KnockDownEnemy(deadEnemyIndex,()=> OnKnockDownEnemy(deadEnemyIndex));
		});
	}

	private void OnKnockDownEnemy(byte[] deadEnemyIndex)
	{
		// 倒し切った演出を表示する
		_StageCtrl.KnockDownEnemy(deadEnemyIndex);

		// 撃破数を表示する
		_View.IncKillCountInWave(deadEnemyIndex);
	}

	// Rewardを取った
	private void OnGetReward(Transform viewTransForm, int rarity)
	{
		// View演出
		_View.SetDropReward(viewTransForm,rarity);
	}
	
	// RPCキャッシュの更新
	void Update ()
	{
		// Refreshes the model's RPC cache every frame while the scene is alive.
		_Model.RpcCacheUpdate();
	}
	
	private void InitLagSimulation()
	{
		// パケットロスシュミレーション機能（UIの消失）
		GameObject.Destroy(m_PhotonLagSimulation.gameObject);
	}

	// ドロップアウトが発生した可能性のある原因を記録する
	public void LogAbnormalFunction(MultiPlayQualityControl.EDisconnectType type)
	{
		_Model.LogAbnormalFunction(type);
	}
	#endregion Method
}
