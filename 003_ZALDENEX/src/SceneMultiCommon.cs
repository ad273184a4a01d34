/*
 * Hosts the multiplayer scenes and prepares the move into them. GoToMultiHunt rebuilds the
 * multiplayer info, then chains three server requests (token, player sync, main menu), each
 * started only from the previous one's success callback; any failure ends the chain with
 * didEnd(false, response). After all three succeed, it opens the map downloader and hands off to
 * DownloadMapFile, which reports success with a null response. Start gives the common view the
 * prepare scene and a callback, and every later scene change from a controller comes back through
 * OnSetScene to SwitchSetScene, which opens the next controller and passes the same callback
 * along.
 */
using UnityEngine;


public class SceneMultiCommon : SceneBase {

	[SerializeField]
	private SceneMultiCommonView _CommonView = null;

	#region Methods

	/// <summary>
	/// マルチへ移行する
	/// </summary>
	/// <param name='didEnd'>完了ハンドラ</param>
	static public void GoToMultiHunt (System.Action<bool, ZALDENEX.Net.NetResponse> didEnd) {

		// マルチプレイ情報作り直し
		GameMng.Inst.MultiPlayInfo.Reset();
		// Reset runs before ReCreate, so the rebuilt info starts from cleared state.
		GameMng.Inst.MultiPlayInfo.ReCreate();

		// トークン生成
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayTokenGenerate((bool isSuccessToken, ZALDENEX.Net.NetResponse resToken) => {
			if(!isSuccessToken){
				if(didEnd != null) {
					// 通信失敗
					didEnd(false, resToken);
				}
				return;
			}
			ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayPlayerGetSync((bool isSuccessSync, ZALDENEX.Net.NetResponse resSync) => {
				if(!isSuccessSync){
					if(didEnd != null) {
						// 通信失敗
						didEnd(false, resSync);
					}
					return;
				}
				ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayMainmenu((bool isSuccessMain, ZALDENEX.Net.NetResponse resMain) => {
					if(!isSuccessMain){
						if(didEnd != null) {
							// 通信失敗
							didEnd(false, resMain );
						}
						return;
					}

					var downLoader = MultiPlayMapInfoDownloader.Open();
					DownloadMapFile(downLoader, didEnd);
				}, null);
			});
		});
	}
	#endregion

	#region MonoBehaviour functions
	void Start () {

		// The view starts with the prepare scene; Init always fades in.
		_CommonView.Init (
			SceneMultiHuntPrepare.Open(), 
			(MultiCtrlBase.EMultiScene scene) => { OnSetScene(scene); }
		);
	}

	// 破棄時
	void OnDestroy (){

		if (_CommonView != null){
			// 描画破棄
			_CommonView.Dispose ();
		}
	}

	#endregion

	/// <summary>
	/// シーンを検査する
	/// </summary>
	/// <param name='scene'>Scene.</param>
	private void OnSetScene(MultiCtrlBase.EMultiScene scene) {
		SwitchSetScene(scene);
	}

	/// <summary>
	/// シーンを切り替える
	/// </summary>
	private void SwitchSetScene( MultiCtrlBase.EMultiScene scene ) {

		// The hunt scene hides the common objects and cameras and skips the fade; prepare and
		// result show them and fade in. Any other enum value changes nothing.
		switch (scene) {
		case MultiCtrlBase.EMultiScene.ePrepare:
			// 準備シーンへ
			_CommonView.SetHideObject(false);
			_CommonView.SetScene(
				SceneMultiHuntPrepare.Open(), 
				(MultiCtrlBase.EMultiScene tmpScene) => { OnSetScene(tmpScene); },
				true
				);
			break;
		case MultiCtrlBase.EMultiScene.eHunt:
			// 討伐シーンへ
			_CommonView.SetHideObject(true);
			_CommonView.SetScene(
				SceneMultiHunt.Open(),
				(MultiCtrlBase.EMultiScene tmpScene) => { OnSetScene(tmpScene); },
				false
				);
			break;
		case MultiCtrlBase.EMultiScene.eResult:
			// リザルトシーンへ
			_CommonView.SetHideObject(false);
			_CommonView.SetScene(
				SceneMultiHuntResult.Open(),
				(MultiCtrlBase.EMultiScene tmpScene) => { OnSetScene(tmpScene); },
				true
				);
			break;
		}
	}

	/// <summary>
	/// マップファイルの検査・ダウンロード
	/// </summary>
	/// <param name='loader'>Loader.</param>
	private static void DownloadMapFile(MultiPlayMapInfoDownloader loader, System.Action<bool, ZALDENEX.Net.NetResponse> didEnd){
		// A loader that is already finished ends at once, without starting another download.
		if (loader.isDownloadFinished){
			if(didEnd != null) {
				// 正常にダウンロード完了
				loader.Dispose();
				didEnd(true, null);
			}
			return;
		}

		// ダウンロード
		loader.DownloadData();
		// The handler is set after DownloadData starts; each successful callback checks again and
		// recurses until isDownloadFinished is true, and a failed one ends with didEnd(false).
		loader.DidDownloadDelegate = ((isDownload) => {
			if (!isDownload){
				// ダウンロード失敗
				loader.Dispose();
				if(didEnd != null) {
					didEnd(false, null);
				}
				return;
			}
			DownloadMapFile(loader, didEnd);
		});
	}
}
