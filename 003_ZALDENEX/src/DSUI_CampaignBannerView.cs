using UnityEngine;

/// <summary>
/// No behaviour of its own; everything comes from IDSUI_BannerView.
/// </summary>
public sealed class DSUI_CampaignBannerView : IDSUI_BannerView
{
	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
