/*
 * Spawns the hunt banner carousel from a scene asset, fills its model from the player's hunt
 * banner data and loads the images in two phases. Open returns null until the tutorial has ended.
 * Otherwise Init builds the model and hides the object when no banner survives validation. While
 * the model's download chain runs, isLoadBanner stays true, and WaitLoadBanner lets callers wait
 * on it. After that, a coroutine caches the textures and then asks the view to draw them, and
 * UpdateBanner repeats the same load after refreshing the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIHuntBanner: MonoBehaviour
{
	[SerializeField] private UIHuntBannerView _View;
	private UIHuntBannerModel _Model = new UIHuntBannerModel();

	/// <summary>
	/// Value copy of one server banner; an endDate of zero means the banner shows no end date.
	/// </summary>
	public struct Info
	{
		public int huntTemplateId;
		public string imageUrl;
		public ulong endDate;
		private Info(int huntId, string imgUrl, ulong displayEndDate)
		{
			huntTemplateId = huntId;
			imageUrl = imgUrl;
			endDate = displayEndDate;
		}

		public bool isDisplayEndDate { get { return endDate != 0;} }
		public static Info Generate( int huntId, string imgUrl, ulong displayEndDate )
		{
			return new Info( huntId, imgUrl, displayEndDate );
		}
		public static List<Info> Generate( ZALDENEX.Net.RocHuntBanner[] banners)
		{
			List<Info> retList = new List<Info>();
			foreach( ZALDENEX.Net.RocHuntBanner banner in banners )
			{
				retList.Add( Generate(banner.HuntId, banner.ImgUrl, banner.EndDate ) );
			}
			return retList;
		}

		public override string ToString()
		{
			return "(" + huntTemplateId + ", " + imageUrl + ")";
		}

	}

	public bool isLoadBanner{ get; private set; }

	public static UIHuntBanner Open( Action<int> didClick )
	{
		if (!GameMng.Inst.TutorialMng.IsEnd)
		{
			return null;
		}
		GameObject resource = MCSceneAssets.Load("HuntSelectV2/UIHuntFieldBanner");
		GameObject diorama = UnityEngine.Object.Instantiate(resource) as GameObject;
		UIHuntBanner campaign = diorama.GetComponent<UIHuntBanner>();
		campaign.Init( didClick );
		return campaign;
	}

	private void Init( Action<int> didClick )
	{
		_Model.Init();
		if( !_Model.isValid )
		{
			enabled = false;
			this.gameObject.SetActive( false );
			return;
		}

		_View.Init( _Model, didClick );
		isLoadBanner = true;
		// The flag is cleared before texture caching starts, so WaitLoadBanner callers resume when
		// downloads finish, not when textures are cached.
		_Model.LaodFromServer( () =>
		{
			isLoadBanner = false;
			StartCoroutine( _Model.CacheTexture( () => _View.SetBanner() ) );
		});
	}

	public void WaitLoadBanner( Action didEnd )
	{
		// An inactive object cannot run coroutines, so the callback is invoked at once instead of
		// waiting on the flag.
		if( !gameObject.activeInHierarchy )
		{
			if( didEnd != null )
			{
				didEnd();
			}
			return;
		}
		StartCoroutine( WaitLoad_FromServer( didEnd ) );
	}
	private IEnumerator WaitLoad_FromServer( Action didEnd )
	{
		while( isLoadBanner )
		{
			yield return 0;
		}
		if( didEnd != null )
		{
			didEnd();
		}
	}

	public void EnableTouch( bool enable )
	{
		_View.enabled = enable;
	}

	public void UpdateBanner()
	{
		_Model.UpdateList();
		enabled = _Model.isValid;
		gameObject.SetActive( _Model.isValid );
		if( !gameObject.activeInHierarchy )
		{
			return;
		}

		isLoadBanner = true;
		_Model.LaodFromServer( () =>
		{
			isLoadBanner = false;
			StartCoroutine( _Model.CacheTexture( () => _View.SetBanner() ) );
		});
	}

	private void Start()
	{
	
	}
	
	private void Update()
	{
	
	}
}
