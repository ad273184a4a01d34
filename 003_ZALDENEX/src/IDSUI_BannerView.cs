using UnityEngine;

/// <summary>
/// The sprite and hide lists are set in the inspector and default to empty arrays, never null.
/// </summary>
public class IDSUI_BannerView : MonoBehaviour
{
	[SerializeField]private UISprite[]		_Sprites		= new UISprite[ 0 ];
	[SerializeField]private GameObject[]	_HideObjects	= new GameObject[ 0 ];

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
