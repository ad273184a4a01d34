/*
 * Pop-up item loaded from a prefab that raises DidPush when pushed. Static Open creates one
 * anchored to the given camera, and static Close disposes whichever instance it finds.
 */
using UnityEngine;
using System;

public class MUIBrunchItem : IEventUI, IDisposable
{
	public event Action DidPush;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}


	public static MUIBrunchItem Open( Camera anchorTarget )
	{
		GameObject iconObj = Instantiate( Resources.Load( "Scene/Mission/Effect/MUIBrunchItem" ) ) as GameObject;
		MUIBrunchItem instance = iconObj.AddComponent<MUIBrunchItem>();
		instance.Init( anchorTarget );
		return instance;
	}

	public static void Close()
	{
		MUIBrunchItem instance = GameObject.FindObjectOfType(typeof( MUIBrunchItem )) as MUIBrunchItem;
		if( instance == null )
		{
			// Calling Close when none is open does nothing.
			return;
		}
		instance.Dispose();
	}

	public void Dispose()
	{
		// Subscribers are dropped before destruction so no handler stays attached to this object.
		DidPush = null;
		Destroy( this.gameObject );
	}

	private void onPush()
	{
		//押された時に呼ばれる
		if(DidPush != null)
		{
			//親に押されたメッセージを飛ばす
			DidPush();
		}
	}
}
