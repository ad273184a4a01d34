/*
 * Shared view for the multiplayer scenes; it owns the cameras, a hideable object and the atlas
 * loader, and holds the active scene controller. Init and SetScene both set the fade flag and call
 * SwitchScene, which disposes the old controller, gives the new one the cameras and the
 * scene-change callback, frees unused assets and runs a GC. It then loads the controller's atlas
 * if one is named. OnEndInitScene finishes the switch: a failed atlas load sends the app back to
 * the previous scene, and a success fades in when the flag is set.
 */
using UnityEngine;

/// <summary>
/// マルチ系シーンの共通的な View です。
/// </summary>
public class SceneMultiCommonView : MonoBehaviour {

	[SerializeField]
	private GameObject              _HideObject;
	[SerializeField]
	private Camera                  _SceneMainCamera;
	[SerializeField]
	private UICamera                _SceneMainUICam;
	[SerializeField]
	private AtlasLoader             _AtlasLoader;

	private MultiCtrlBase _NowCtrl;
	public Camera SceneCamera { get { return _SceneMainCamera; }}
	public UICamera SceneUICamera { get { return _SceneMainUICam; }}

	/// <summary>
	/// Read only in OnEndInitScene, which may run later as the atlas loader's callback, so the
	/// value set before SwitchScene is the one used.
	/// </summary>
	private bool _IsExecFade = true;
	
	/// <summary>
	/// シーンを準備する
	/// </summary>
	/// <param name="didSetScene"></param>
    public void Init(MultiCtrlBase newCtrl, System.Action<MultiCtrlBase.EMultiScene> didSetScene) {
		_IsExecFade = true;
		SwitchScene(newCtrl, didSetScene);
    }

    /// <summary>
    /// シーンを破棄する
    /// </summary>
    public void Dispose() {
		// The loader reference is cleared before the controller is disposed; SwitchScene uses it,
		// so no scene switch can follow Dispose.
		_AtlasLoader   = null;

		if(_NowCtrl != null){
			_NowCtrl.Dispose();
		}

	}
	
	/// <summary>
	/// シーンの非表示
	/// </summary>
	/// <param name="isHide"></param>
	public void SetHideObject( bool isHide ){
		// Cameras and the hide object are always set to the same visibility.
		_SceneMainCamera.enabled	= !isHide;
		_SceneMainUICam.enabled		= !isHide;
		_HideObject.SetActive( !isHide );
	}
	
	/// <summary>
	/// シーンをセットする
	/// </summary>
	/// <param name="newCtrl"></param>
	/// <param name="didSetScene"></param>
	/// <param name="isExecFade"></param>
    public void SetScene( MultiCtrlBase newCtrl, System.Action<MultiCtrlBase.EMultiScene> didSetScene, bool isExecFade) {

		_IsExecFade = isExecFade;
		SwitchScene(newCtrl, didSetScene);
    }

	/// <summary>
	/// シーンを切り替える
	/// </summary>
	/// <param name="newCtrl"></param>
	/// <param name="didSetScene"></param>
    private void SwitchScene( MultiCtrlBase newCtrl, System.Action<MultiCtrlBase.EMultiScene> didSetScene) {

		// The previous controller is disposed before the new one is set up, so two controllers are
		// never live at once.
		if (_NowCtrl != null){
			_NowCtrl.Dispose();
		}

		_NowCtrl = newCtrl;
		_NowCtrl.SetCamera(_SceneMainCamera, _SceneMainUICam);
		_NowCtrl.SetDelegate(didSetScene);


		// アセット解放して
		Resources.UnloadUnusedAssets();
		// GC.Collect(1) collects generations 0 and 1 only.
		System.GC.Collect(1);

		// 必要なアトラスをロードする
		if (_NowCtrl.AtlasName.Length > 0){
			_AtlasLoader.Load( _NowCtrl.AtlasName, OnEndInitScene );
		}
		else{
			OnEndInitScene( true );
		}
    }
	
	/// <summary>
	/// シーン遷移完了
	/// </summary>
	private void OnEndInitScene( bool isSuccessLoad ){
		if (isSuccessLoad == false){
			// On a failed load the new controller stays in place and no fade-in runs.
			AppMng.Inst.SetNextScene(AppMng.Inst.PreScene, 0.3f, 0.1f, 0.3f, null, false);
			return;
		}




		if(_IsExecFade){
			// FADE実行
			GraphicsMng.Inst.Fade.In(0.3f);
		}

	}

}
