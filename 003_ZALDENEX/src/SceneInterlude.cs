/*
 * Requests a change to the interlude scene as soon as this component starts, with the usual 0.3,
 * 0.1, 0.3 values.
 */
using UnityEngine;

public class SceneInterlude : MonoBehaviour
{
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	void Start ()
	{
		AppMng.Inst.SetNextScene( Define.EScene.eInterlude, 0.3f, 0.1f, 0.3f );
	}
	
	//------------------------------------------------------------------------------
	//------------------------------------------------------------------------------
	void Update ()
	{
	}
}
