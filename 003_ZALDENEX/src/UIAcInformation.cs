/*
 * Information screen built on a dummy prefab. Init sets up the label and button lookups, clears
 * the stored cursor and opens a web view; closing the view calls onProfile on the device. The
 * return hook is overridden to always pass false, so the info bar gets no return target from this
 * screen.
 */
using UnityEngine;


/// <summary>
/// インフォメーションビュー
/// </summary>
public class UIAcInformation : IUIAcDeviceContents {
	
	#region INITIALIZE METHODS
	/// <summary>
	/// インスタンス生成
	/// </summary>
	public static UIAcInformation Open (  )
	{
		//インスタンス生成
		GameObject objPrefab	= Instantiate ( MCSceneAssets.Load ( AccessDefine.PrefabRoot + "UIDummy" )) as GameObject;
		
		//コンポーネント指定
		UIAcInformation info 	= objPrefab.AddComponent <UIAcInformation>();
		
		//コンポーネント初期化
		info.Init ();
		
		return info;
	}
	
	private void Init(){
		//初期化
		InitInternalLabel(false);
		InitInternalButton(false);
		
		//---------------------------
		// 貯めたカーソル情報を初期化
		//---------------------------
		PSP2KeyInput.SetCurrentCursor (null);
		
		UIWebView web = UIWebView.Open ( WebViewDefine.URL.Ajito_Info , 
			//閉じた時はプロフィールを開く
		() =>
		{
			UIAcDevice device = (FindObjectOfType(typeof( UIAcDevice )) ) as UIAcDevice;
			device.onProfile ();	
		});
		
		web.transform.localScale = Vector3.one;
	}
	#endregion
	
	#region PRIVATE METHODS
	protected override void Btn_EntryReturn (bool isEntry = true)
	{
		//戻るイベントを登録しない
		base.Btn_EntryReturn (false);
	}
	
	#endregion
}
