/*
 * Shows a banner image in a UITexture. The texture stays hidden until the banner is first fetched
 * from the server and then loaded locally; if either step fails, it stays hidden. SetTexture
 * destroys any earlier texture before keeping the new one, and OnDestroy destroys whichever
 * texture is still held.
 */
using UnityEngine;

/// <summary>
/// オブジェクト.
/// </summary>
public class MultiHuntImageLoader : MCView
{
	#region Fields
	[SerializeField]
	private UITexture m_Texture;	// テクスチャ.
	private Texture2D m_tex2D;		// 取得したテクスチャ.
	#endregion

	#region Properties
	public UITexture Texture { get { return m_Texture; } }
	#endregion

	#region public.
	public void Init(string filepath)
	{
		// Hidden until a texture arrives; a null or empty path leaves it hidden.
		m_Texture.enabled = false;

		// ファイルパスが存在していなければ終了.
		if (filepath == null) return;
		if (filepath == string.Empty) return;

		View_NowLoading.SharedInstance.ForceVisibleOff();

		// 画像を取得.
		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromServer(
			BannerAssetManager.EBanner.eEventBillbord,
			(bool success) => {
				// The local load runs only after the server fetch has succeeded.
				if (!success) return;
				// 画像を取得したのでセットする.
				ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal<Texture2D>
					(BannerAssetManager.EBanner.eEventBillbord,
					 (bool success2, Texture2D arg2) => {
						if (!success2) return;
						SetTexture(arg2);
						},
						filepath);
				},
				filepath, true);

		View_NowLoading.SharedInstance.ForceVisibleOff();
	}
	#endregion

	#region private.
	private void SetTexture(Texture2D sourceTex)
	{
		// Without a target or a source, the current texture is kept as it is.
		if (m_Texture == null || sourceTex == null) return;

		// 前回破棄するテクスチャが存在していれば破棄.
		if (m_tex2D != null)
		{
			// Destroys the earlier texture so each new load replaces it instead of piling up.
			GameObject.Destroy(m_tex2D);
			m_tex2D = null;
		}

		// 取得したテクスチャをそのままセットする.
		m_tex2D = sourceTex;
		m_Texture.mainTexture = sourceTex;

		m_Texture.enabled = true;
	}
	#endregion

	#region override.
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// テクスチャを返す.
		if (m_tex2D != null)
		{
			// Destroys the texture this loader still holds when the view goes away.
			GameObject.Destroy(m_tex2D);
			m_tex2D = null;
		}
	}
	#endregion
}
