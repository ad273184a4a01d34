/*
 * Shows an event banner loaded from local storage on a UITexture, hiding the texture until a load
 * succeeds. The component keeps the last loaded Texture2D and destroys it when a new one replaces
 * it or when the component itself is destroyed.
 */
using UnityEngine;

public class UIPayEventSignBoard : MCView
{
	[SerializeField] UITexture m_Texture;

	Texture2D m_tex2D;

	
	public UITexture Texture {
		get {
			return m_Texture;
		}
	}
	
	
	public void Init( string filepath )
	{
		m_Texture.enabled = false;
		ZALDENEXApp.SharedInstance.BannerAsset.LoadFromLocal<Texture2D> (
			BannerAssetManager.EBanner.eEventBillbord, 
			(success, tex) => {
				// A failed load leaves the texture hidden.
				if(!success)return;
				
				SetTexture(tex);
			},
			filepath
			);

	}

	void SetTexture( Texture2D sourceTex )
	{
		if(m_Texture == null || sourceTex == null)
			return;
			
		if( m_tex2D!=null ) 
		{
			Destroy( m_tex2D );
			m_tex2D = null;
		}
		
		m_tex2D = sourceTex;
		m_Texture.mainTexture = sourceTex;
		m_Texture.enabled = true;
	}


	protected override void OnDestroy()
	{
		base.OnDestroy();
		
		if(m_tex2D!=null) 
		{
			Destroy(m_tex2D);
			m_tex2D = null;
		}
	}



}
